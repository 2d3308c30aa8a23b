/*
 * Lists the files in the application's ../Data/ folder in a paged grid and lets the user upload,
 * open or delete them. BindGrid is the only place the grid gets its rows, and it is rerun after
 * paging, uploading and deleting because the grid does not keep its data source between requests.
 * Each row is keyed by file name: RowCommand turns that name into a popup URL, and the delete
 * handler passes it to DeleteFile. Uploading happens inside a modal popup shown and hidden through
 * MPP1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.IO;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Drawing;



    public partial class pSistem_Download : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        #region LOGIC HERE

        #region THIS PAGE EVENT
        // operasi pada saat page diload
        protected void Page_Load (object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack) {
                // Only an id of exactly "912" hides the upload panel; any other or missing id
                // leaves it visible.
                if (Request.Params ["id"] == "912")
                    pnlUpload.Visible = false;
                BindGrid ();

            }
        }

        #endregion

        #region THIS PAGE METHOD

        private void BindGrid ()
        {
            // Keying rows by Name lets RowCommand read a row's file name back from DataKeys on
            // postback.
            ugrv_list.DataKeyNames = new string[] { "Name" };
            DirectoryInfo dif = new DirectoryInfo (Server.MapPath ("../Data/"));
            List<FileInfo> l = new List<FileInfo> ();
            // Only files directly in the folder are listed, not those in subfolders; an empty
            // folder binds an empty grid.
            foreach (FileInfo f in dif.GetFiles()) {
                l.Add (f);
            }
            ugrv_list.DataSource = l;
            ugrv_list.DataBind ();

        }
        #endregion


        #region GRID LIST EVENT

        // operasi pada saat paging di grid list
        protected void ugrv_list_PageIndexChanging (object sender, GridViewPageEventArgs e)
        {
            // The new index has to be set before rebinding so that DataBind renders the requested
            // page.
            ugrv_list.PageIndex = e.NewPageIndex;
            BindGrid ();
        }


        #endregion

        #region BUTTON FILTER EVENT
        // operasi pada saat add di grid list
        protected void ubtn_Add_Click (object sender, EventArgs args)
        {
            MPP1.Show ();
        }

        #endregion
        #region BUTTON DETAIL EVENT


        protected void ubtn_Delete_Click (object sender, EventArgs args)
        {
            // The file name comes from the lblDocName label in cell 0 and the checkbox from cell
            // 2, so these positions must match the grid's column layout.
            foreach (GridViewRow row in ugrv_list.Rows) {
                Label lbl = (Label)row.Cells [0].FindControl ("lblDocName");
                CheckBox chk = (CheckBox)row.Cells [2].FindControl ("chkDelete");

                if (chk.Checked) {

                    DeleteFile (lbl.Text);
                    BindGrid ();
                }
            }




        }

        #region UPLOAD
        private void Submit1_ServerClick (object sender, System.EventArgs e)
        {
            ubtn_Save_Click (sender, null);

        }
        #endregion


        // operasi pada saat save di form details
        protected void ubtn_Save_Click (object sender, EventArgs args)
        {
            // A missing upload or a zero-length file is treated as no file chosen and gets the
            // prompt in the else branch.
            if (File1.PostedFile != null && File1.PostedFile.ContentLength > 0) {
                // Refuses MSG.txt in any letter case, the same name DeleteFile will not remove,
                // and any name FileUtil.IsServerFile flags; that helper receives the name as
                // posted.
                if (string.Equals (System.IO.Path.GetFileName (File1.PostedFile.FileName), "MSG.txt", StringComparison.OrdinalIgnoreCase)
                    || Usadi.Valid49.Util.FileUtil.IsServerFile (File1.PostedFile.FileName)) {
                    ulbl_error.Text = "file ini tidak bisa di simpan";

                } else {

                    // GetFileName drops any client-side directory in the posted name, so the file
                    // lands directly in ../Data/.
                    string fn = System.IO.Path.GetFileName (File1.PostedFile.FileName);
                    string svloc = Server.MapPath ("../Data/") + fn;
                    try {
                        File1.PostedFile.SaveAs (svloc);
                        ulbl_error.Text = "File berhasil diupload!";
                    } catch (Exception ex) {
                        ulbl_error.Text = "Error :" + ex.Message;
                    }
                }


            } else

                ulbl_error.Text = "Pilih file yang akan diupload!";
            BindGrid ();
        }
        // operasi pada saat cancel di form details

        protected void ubtn_Cancel_Click (object sender, EventArgs args)
        {
            MPP1.Hide ();

        }

        #endregion


        #region OPERASI BUTTON DETAIL


        public void ugrv_list_RowCommand (object sender, GridViewCommandEventArgs e)
        {

            try {


                // CommandArgument is the row index on the current grid page, which is how DataKeys
                // is indexed; a non-numeric or out-of-range value throws and is reported by the
                // catch.
                string strFileName = "../Data/" + ugrv_list.DataKeys [int.Parse (e.CommandArgument.ToString ())].Values ["Name"];
                // JavaScriptStringEncode escapes quotes and backslashes, so a file name cannot
                // close the script's string literal early.
                string winprint = "window.open('" + HttpUtility.JavaScriptStringEncode (strFileName) + "','_blank', 'menubar=0,status=0,scrollbars=0,resizeable=0,toolbar=0,width=1024,height=768')";

                this.Page.ClientScript.RegisterClientScriptBlock (sender.GetType (), "PopupReport",
                    winprint, true);






            } catch (Exception ex) {
                CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
            }

        }
        #endregion
        protected void chkSelect_CheckedChanged (object sender, EventArgs e)
        {
            // The header checkbox in cell 2 sets every row's chkDelete box and its highlight, so
            // ubtn_Delete_Click then finds all rows checked or none.
            CheckBox ChkBoxHeader = (CheckBox)ugrv_list.HeaderRow.Cells [2].FindControl ("chkSelect");

            if (ChkBoxHeader.Checked) {
                foreach (GridViewRow row in ugrv_list.Rows) {

                    row.BackColor = Color.FromName ("#D1DDF1");
                    row.Font.Bold = true;
                    CheckBox ChkBoxRows = (CheckBox)row.Cells [2].FindControl ("chkDelete");
                    ChkBoxRows.Checked = true;
                }

            } else {
                foreach (GridViewRow row in ugrv_list.Rows) {

                    row.BackColor = Color.FromName ("#ffffff");
                    row.Font.Bold = false;
                    CheckBox ChkBoxRows = (CheckBox)row.Cells [2].FindControl ("chkDelete");
                    ChkBoxRows.Checked = false;

                }

            }


        }


        public void DeleteFile (string filename)
        {
            if (filename == "MSG.txt") {
                ulbl_error.Text = "file ini tidak bisa di hapus";
                return;
            }


            string SaveLocation = Server.MapPath ("../Data/");

            String path = SaveLocation + filename;
            // File.Delete does not throw when the file is already gone.
            System.IO.File.Delete (path);


        }


        #endregion
    }
