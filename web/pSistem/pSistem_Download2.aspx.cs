/*
 * Manages the files in ../Data/: it lists them in a paged grid keyed by file name, uploads new
 * ones from a modal popup, deletes checked rows through FileUtil.DeleteChecked and opens a chosen
 * file in a new window. The same relative folder string is mapped to a disk path for reading and
 * writing and is used unchanged as the browser URL. Each change re-reads the folder through
 * BindGrid.
 */
using System;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using eko.FlexDataAccess;
using eko.FlexDataAccess.Persistent;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Usadi.Valid49.Util;
using Usadi.Valid49.BO;


public partial class pSistem_Download2 : System.Web.UI.Page
{
    private string folder = "../Data/";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            // load di grid
            BindGrid();

        }


    }

    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(Page_Load);
    }


    /// <summary>
    /// The folder is re-read on every bind, so paging and refreshes show the disk contents at that
    /// moment; Name is the data key RowCommand reads back.
    /// </summary>
    private void BindGrid()
    {

        ugrv_list.DataKeyNames = new string[] { "Name" };

        DirectoryInfo dinfo = new DirectoryInfo(Server.MapPath(folder));

        List<FileInfo> objList = new List<FileInfo>();
        foreach (var info in dinfo.GetFiles())
        {
            objList.Add(info);

        }

        ugrv_list.DataSource = objList;
        ugrv_list.DataBind();
    }

    protected void ugrv_list_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // setting page # yg aktif

        ugrv_list.PageIndex = e.NewPageIndex;

        // re-bind
        BindGrid();
    }

    protected void ubtn_Add_Click(object sender, EventArgs args)
    {

        // show modal popup form

        MPP1.Show();
    }

    protected void ubtn_Delete_Click(object sender, EventArgs args)
    {
        // BindGrid is handed to FileUtil.DeleteChecked as its refresh step, along with the mapped
        // folder path and the error label.
        FileUtil.DeleteChecked(ugrv_list, Server.MapPath(folder), ulbl_error, BindGrid);
    }

    private void Submit1_ServerClick(object sender, EventArgs e)
    {
        // ubtn_Save_Click never reads its args parameter, so passing null is accepted.
        ubtn_Save_Click(sender, null);
    }


    protected void ubtn_Save_Click(object sender, EventArgs args)
    {
        if (File1.PostedFile != null && File1.PostedFile.ContentLength > 0)
        {
            String fileName = Path.GetFileName(File1.PostedFile.FileName);
            // Only the bare file name is kept; names flagged by FileUtil.IsServerFile are refused
            // with a message before anything is written, and SaveAs replaces an existing file of
            // the same name.
            string fileLoc = Server.MapPath(folder) + fileName;
            if (FileUtil.IsServerFile(fileName))
            {
                ulbl_error.Text = "file ini tidak bisa di simpan";
                return;
            }


            try
            {
                File1.PostedFile.SaveAs(fileLoc);

                ulbl_error.Text = "File berhasil diupload!";

                BindGrid();
            }
            catch (Exception exc)
            {
                ulbl_error.Text = "Error :" + exc.Message;
            }
        }
        else
            ulbl_error.Text = "Pilih file yang akan diupload!";


    }

    protected void ubtn_Cancel_Click(object sender, EventArgs args)
    {
        // close pop-up form

        MPP1.Hide();
    }

    public void ugrv_list_RowCommand(Object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // CommandArgument is the row's index among the grid's current rows and selects its
            // Name key; the resulting URL is encoded for a single-quoted JavaScript string before
            // it goes into window.open.
            string fileLocation = folder + ugrv_list.DataKeys[Int32.Parse(e.CommandArgument.ToString())].Values["Name"];

            string script = "window.open('" + HttpUtility.JavaScriptStringEncode(fileLocation) +
                                "','_blank', 'menubar=0,status=0,scrollbars=0,resizeable=0,toolbar=0,width=1024,height=768')";

            Page.ClientScript.RegisterClientScriptBlock(sender.GetType(), "PopupReport", script, true);
        }
        catch (Exception ex)
        {
            UtilityUI.AddMessage(this.Page, ex);

        }


    }
}
