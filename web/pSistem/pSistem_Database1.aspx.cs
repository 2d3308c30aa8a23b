/*
 * Runs one database maintenance action chosen by the mode query value. On first load it reads the
 * current database name from the DAO session and sets the button caption and visible inputs for
 * that mode. On click it copies the inputs into a DbControl and runs the stored procedure mapped
 * to that mode. The mode is read from the query at both steps.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using eko.FlexDataAccess;
using eko.FlexDataAccess.Persistent;

using CoreNET.Common.UI;
using CoreNET.Common.Base;

using CoreNET.Common.BO;

using Usadi.Valid49.BO;

public partial class pSistem_Database1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The connection is opened only to read its database name into utxt_olddb; if that
            // fails, the empty catch leaves the box unchanged, and DbControl later receives
            // whatever it holds.
            MyDaoManager.GetDao(typeof(IDbDao));

            try
            {
                MyDaoManager.GetDaoManager().GetDaoSession().OpenConnection();
                utxt_olddb.Text = MyDaoManager.GetDaoManager().GetDaoSession().Connection.Database;

                MyDaoManager.GetDaoManager().GetDaoSession().CloseConnection();
            }
            catch (Exception)
            {
            }

            if (Request["mode"] == "backup")
            {
                ubtn_exec.Text = "Back Up Database";
                // The file path is prefilled on drive D:, named from the current time as two-digit
                // day and month, four-digit year, an underscore, then 24-hour hour and minute.
                utxt_file.Text = @"D:\" +
                    DateTime.Now.ToString("ddMMyyyy_HHmm");

                utxt_newdb.Visible = false;
                ulbl_newdb.Visible = false;
            }
            else if (Request["mode"] == "restore")
            {
                ubtn_exec.Text = "Restore Database";
                utxt_newdb.Visible = true;
                ulbl_newdb.Visible = true;
            }
            else if (Request["mode"] == "createdb")
            {
                ubtn_exec.Text = "Create Empty Database";
                utxt_file.Text = @"D:\" +
                    DateTime.Now.ToString("ddMMyyyy_HHmm");

                utxt_newdb.Visible = true;
                ulbl_newdb.Visible = true;
            }
            else if (Request["mode"] == "clean1")
            {
                ubtn_exec.Text = "Clean Database";

                utxt_newdb.Visible = false;
                ulbl_newdb.Visible = false;
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                ulbl_olddb.Visible = false;
                utxt_olddb.Visible = false;
            }
            else if (Request["mode"] == "update1")
            {
                ubtn_exec.Text = "Update Database";

                utxt_newdb.Visible = false;
                ulbl_newdb.Visible = false;
                ulbl_file.Visible = false;
                utxt_file.Visible = false;
                ulbl_olddb.Visible = false;
                utxt_olddb.Visible = false;
            }
            else
            {
                // Any other mode becomes the caption itself; a request without mode gets an empty
                // caption.
                ubtn_exec.Text = Request["mode"];
            }
        }
    }

    /// <summary>
    /// Maps the mode to a procedure: backup and restore both run DBUtil with identical fields
    /// except Modeop; createdb runs DBUtil2, export DBUtil3, import DBUtil4, clean1 Clean1 and
    /// update1 Update1. Any other mode runs nothing and shows no message, yet still clears the
    /// error label. A failure puts the exception text in the label and adds it as a page message.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            DbControl dbControl = new DbControl();

            dbControl.Filename = utxt_file.Text;
            dbControl.Dbname = utxt_olddb.Text;
            dbControl.Newdbname = utxt_newdb.Text;
            dbControl.Modeop = Request["mode"];

            if (Request["mode"] == "backup" ||
                Request["mode"] == "restore" ||
                Request["mode"] == "createdb" ||
                Request["mode"] == "export" ||
                Request["mode"] == "import")
            {
                if (Request["mode"] == "backup")
                {
                    dbControl.ExecSP("DBUtil");
                    UtilityUI.AddMessage(Page, "Backup database berhasil!");
                }
                else
                     if (Request["mode"] == "restore")
                {
                    dbControl.ExecSP("DBUtil");
                    UtilityUI.AddMessage(Page, "Restore database berhasil!");
                }
                else
                     if (Request["mode"] == "createdb")
                {
                    dbControl.ExecSP("DBUtil2");
                    UtilityUI.AddMessage(Page, "Create database kosong berhasil!");
                }
                else
                     if (Request["mode"] == "export")
                {
                    dbControl.ExecSP("DBUtil3");
                    UtilityUI.AddMessage(Page, "Export data berhasil!");

                }
                else
                     if (Request["mode"] == "import")
                {
                    dbControl.ExecSP("DBUtil4");
                    UtilityUI.AddMessage(Page, "Import data berhasil!");
                }
            }
            else if (Request["mode"] == "clean1")
            {
                dbControl.ExecSP("Clean1");
                UtilityUI.AddMessage(Page, "Clean database berhasil!");

            }
            else if (Request["mode"] == "update1")
            {
                dbControl.ExecSP("Update1");
                UtilityUI.AddMessage(Page, "Update database berhasil!");

            }

            ulbl_error.Text = "";

        }
        catch (Exception ex)
        {
            ulbl_error.Text = UtilityUI.GetExceptionMessage(ex);

            UtilityUI.AddMessage(Page, ex);
        }
    }

}
