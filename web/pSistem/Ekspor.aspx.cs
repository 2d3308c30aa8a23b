/*
 * Sets itself up from the id request value. An id starting with
 * ConstantApp.PATH_APP_ID_SISTEM_EXPORTMASTER shows Panel1 and fills uddl_thang, and BindPilihData
 * sets the title, the uddl_data entry and the button text for known ids. The user picks a unit
 * through a client-side lookup that writes into three text boxes, then picks a year.
 * ubtn_exec_Click calls Transfer, which runs a stored procedure over a SQL connection built from
 * the session's server and database names. The output file name Transfer passes to that procedure
 * is rebuilt by ulink_download_Click to serve the file.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CoreNET.Common.UI;
using CoreNET.Common.Base;
using Usadi.Valid49.BO;

using System.Data.SqlClient;





    public partial class pSistem_Ekspor : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        #region LOGIC HERE

        #region THIS PAGE EVENT

        protected void Page_Load (object sender, System.EventArgs e)
        {

            InitJS ();
            // The three unit fields are set from the raw posted values on every request; on a
            // first request nothing is posted for them, so they end up empty.
            otxt_Unitkey.Text = Request [otxt_Unitkey.UniqueID];
            utxt_Kdunit.Text = Request [utxt_Kdunit.UniqueID];
            utxt_Nmunit.Text = Request [utxt_Nmunit.UniqueID];

            if (!Page.IsPostBack) {

                // A missing id makes StartsWith throw here, and a non-numeric id makes long.Parse
                // in BindPilihData throw. Only this branch fills uddl_thang, which Transfer reads
                // for @KDTAHUN.
                if (Request ["id"].StartsWith (ConstantApp.PATH_APP_ID_SISTEM_EXPORTMASTER)) {
                    Panel1.Visible = true;
                    Panel3.Visible = false;
                    BindThang ();
                }
 
                int year = System.DateTime.Now.Year;
                BindPilihData ();


                uddl_Thn.Items.Clear ();
                // Offers eleven years around the current one: for a current year Y the items run
                // from Y-5 to Y+5, and Y is preselected.
                for (int i = year - 5; i <= year + 5; i++) {
                    uddl_Thn.Items.Add (i.ToString ());
                }
                uddl_Thn.Text = year.ToString ();

                // Opens the DAO session's connection only to read its database name into
                // utxt_olddb, then closes it; any failure returns quietly and leaves the field as
                // it was.
                try {
                    MyDaoManager.GetDao (typeof (CoreNET.Common.BO.IDbDao));
                    MyDaoManager.GetDaoManager ().GetDaoSession ().OpenConnection ();
                    utxt_olddb.Text = MyDaoManager.GetDaoManager ().GetDaoSession ().Connection.Database;
                    MyDaoManager.GetDaoManager ().GetDaoSession ().CloseConnection ();

                } catch (Exception) {
                    return;
                }

            }
        }
        #endregion
        #region THIS PAGE METHOD
        private void BindThang ()
        {

            try {

                uddl_thang.Items.Clear ();

                TahunControl nm = new TahunControl ();
                // Each row from View("All") supplies Nmtahun as the shown text and Kdtahun as the
                // value; on an error a page message is added and the list stays empty after the
                // Clear.
                uddl_thang.DataSource = nm.View("All");
                uddl_thang.DataTextField = "Nmtahun";
                uddl_thang.DataValueField = "Kdtahun";
                uddl_thang.DataBind ();




            } catch (Exception ex) {
                CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
            }

        }
        private void BindPilihData ()
        {

            uddl_data.Items.Clear ();
            // Each known id sets the page title, and most also set the exec button text and a
            // single uddl_data entry; an id that matches no case leaves the title and button
            // unchanged and the data list empty.
            long IdLoad = long.Parse (Request ["id"]);

            switch (IdLoad) {

                #region Master
                case 301:
                    this.Title = "Database Baru";
                    break;
                case 302:
                    this.Title = "Backup Database";
                    break;
                case 303:
                    this.Title = "Restore";
                    break;
                case 304:
                    this.Title = "Clean Database";
                    break;

                // For ids whose button text becomes Kirim, ubtn_exec_Click shows the download link
                // panel; four of these five cases also hide the file label, the file box and the
                // Browse button.
                case 10103:
                    this.Title = "Kirim Data Setup";
                    ubtn_exec.Text = "Kirim";
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    Browse.Visible = false;
                    uddl_data.Items.Add ("Data Setup");
                    break;
                case 10104:
                    this.Title = "Terima Data Setup";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add ("Data Setup");
                    break;

                case 30104:
                    this.Title = "Kirim Data RKA";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add ("Data RKA");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    Browse.Visible = false;
                    break;
                case 30105:
                    this.Title = "Terima Data RKA";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add ("Data RKA");
                    break;
                case 30106:
                    this.Title = "Kirim Data DPA";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add ("Data DPA");
                    ulbl_file.Visible = false; utxt_file.Visible = false; Browse.Visible = false;
                    break;
                case 30107:
                    this.Title = "Terima Data DPA";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add ("Data DPA");
                    break;
                case 30108:
                    this.Title = "Kirim Data SPD";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add ("Data SPD");
                    ulbl_file.Visible = false;
                    utxt_file.Visible = false;
                    Browse.Visible = false;
                    break;
                case 40104:
                    this.Title = "Terima Data SPD";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add ("Data SPD");
                    break;
                case 40105:
                    this.Title = "Kirim Data SPM-SP2D";
                    ubtn_exec.Text = "Kirim";
                    uddl_data.Items.Add ("Data SPM-SP2D");
                    break;
                case 40106:
                    this.Title = "Terima Data SP2D";
                    ubtn_exec.Text = "Terima";
                    uddl_data.Items.Add ("Data SP2D");
                    break;

                #endregion
            }
        }
        private void InitJS ()
        {
            // The trailing return false keeps the Browse button from posting back after the window
            // opens.
            this.Browse.Attributes.Add ("onclick",
                "window.open('../pLookup/LookUpBakFile.aspx', 'Dialog', 'scrollbars=yes,resizable=no,width=600,height=400'); return false;");

            // The lookup gets the client names of the Kdunit, Nmunit and Unitkey boxes in that
            // order; whether the image button then posts back depends on what jsOpenLookUp3
            // returns.
            this.ubtn_Lookup.Attributes.Add ("OnClick", string.Format ("return jsOpenLookUp3" +
                "('../pLookup/LookUp.aspx?stmt=LookupDaftunit" +
                    "&RET_Kdunit=1&RET_Nmunit=2" +
                    "&PKRET_Unitkey=0" +
                    "','{0}','{1}','{2}')", utxt_Kdunit.UniqueID, utxt_Nmunit.UniqueID, otxt_Unitkey.UniqueID));

        }

        #endregion

        #region THIS PAGE EVENT

        protected void ubtn_Lookup_Click (object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only the Mode values exportskpkd and importskpkd fill a path, built from the strThn
            // app setting and the unit name; any other Mode changes nothing.
            if (Request ["Mode"] == "exportskpkd") {


                utxt_olddb.Text = @"D:\SIPKD_KIRIM\V@LID49V3_" + ConfigurationManager.AppSettings["strThn"] + "_" + utxt_Nmunit.Text.Trim();
            } else if (Request ["Mode"] == "importskpkd") {
                string Thn = ConfigurationManager.AppSettings["strThn"];
                utxt_file.Text = @"D:\SIPKD_TERIMA\V@LID49V3_" + Thn + "_RKA_" + utxt_Nmunit.Text;
            }
        }
        #endregion

        #region THIS PAGE EVENT
        private void Execute (string sql, Hashtable param)
        {
            SqlConnection cn = new SqlConnection ();
            SqlCommand cm = new SqlCommand ();
            string strcn;
            string _db = Session[ConstantApp.SESSION_DB].ToString (), _svr = Session[ConstantApp.SESSION_SERVER].ToString ();
            string _uid = CRConnectionInfo.GetUID (), _pwd = CRConnectionInfo.GetPWD ();
            try {

                strcn = "uid=" + _uid + ";pwd=" + _pwd + ";Data Source=" + _svr + ";Initial Catalog=" + _db + "";
                cn.ConnectionString = strcn;
                cm.Connection = cn;
                cn.Open ();

                cm.CommandType = CommandType.StoredProcedure;
                cm.CommandText = sql;
                foreach (object key in param.Keys) {
                    cm.Parameters.Add ("@" + key, SqlDbType.VarChar, 50).Value = param [key];
                }

                {
                    int count = 0;
                    IAsyncResult result = cm.BeginExecuteNonQuery ();
                    while (!result.IsCompleted) {
                        Console.WriteLine ("Waiting ({0})", count++);
                        // Wait for 1/10 second, so the counter 
                        // does not consume all available resources 
                        // on the main thread.
                        System.Threading.Thread.Sleep (100);
                    }
                    Console.WriteLine ("Command complete. Affected {0} rows.",
                        cm.EndExecuteNonQuery (result));
                }




            } catch (Exception ex) {
                CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
            } finally {
                cn.Close ();
            }








        }


        /// <summary>
        /// Builds a SQL-login connection string from the session server and database plus the
        /// CRConnectionInfo credentials; a missing session entry throws before the try, so nothing
        /// is opened or reported here.
        /// </summary>
        private void Transfer ()
        {
            SqlConnection cn = new SqlConnection ();
            SqlCommand cm = new SqlCommand ();
            string strcn;
            string _db = Session[ConstantApp.SESSION_DB].ToString (), _svr = Session[ConstantApp.SESSION_SERVER].ToString ();
            string _uid = CRConnectionInfo.GetUID (), _pwd = CRConnectionInfo.GetPWD ();
            string backupPath = Server.MapPath ("../Template/");
            string tempDBPath = Server.MapPath ("../Temp/");
            string _Thn = uddl_Thn.SelectedItem.Text;
            

            try {
                string Thn;
                strcn = "uid=" + _uid + ";pwd=" + _pwd + ";Data Source=" + _svr + ";Initial Catalog=" + _db + "";
                cn.ConnectionString = strcn;
                cm.Connection = cn;
                cn.Open ();
                cm.CommandType = CommandType.StoredProcedure;
                // Thn is the Kdtahun value picked in uddl_thang, sent as a two-character @KDTAHUN.
                Thn = uddl_thang.SelectedValue;
                
                cm.CommandText = "WSP_IMPORTKUA";
                cm.Parameters.Add ("@KDTAHUN", SqlDbType.Char, 2).Value = Thn;

                // Only the last CommandText takes effect, so WSP_EXPORTSKPKDMASTER is the
                // procedure that runs, and it receives every parameter added to the command,
                // @KDTAHUN included.
                cm.CommandText = "WSP_EXPORTSKPKDMASTER";
                cm.Parameters.Add ("@NMBACKUP", SqlDbType.VarChar, 300).Value = backupPath + "V@LID49V6_DM" ;
                cm.Parameters.Add ("@UNITKEY", SqlDbType.Char, 10).Value = otxt_Unitkey.Text;
                // The physical name is the Temp folder, the fixed prefix, the selected year and
                // the unit name: for year Y and unit ABC it ends in V@LID49V6_DMY_ABC.
                // ulink_download_Click rebuilds this name as a URL, trimming the unit name.
                cm.Parameters.Add ("@NMBACKUPDB", SqlDbType.VarChar, 300).Value = tempDBPath + "V@LID49V6_DM" + _Thn + "_" + utxt_Nmunit.Text;


                int count = 0;
                // Starts the command asynchronously but polls IsCompleted every 100 ms on the
                // request thread, so the request still waits for the procedure. EndExecuteNonQuery
                // then rethrows any SQL error and returns the affected-row count, which is only
                // written to the console.
                IAsyncResult result = cm.BeginExecuteNonQuery ();
                while (!result.IsCompleted) {
                    Console.WriteLine ("Waiting ({0})", count++);
                    // Wait for 1/10 second, so the counter 
                    // does not consume all available resources 
                    // on the main thread.
                    System.Threading.Thread.Sleep (100);
                }
                Console.WriteLine ("Command complete. Affected {0} rows.",
                    cm.EndExecuteNonQuery (result));
            } catch (Exception ex) {
                CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
                // The message is added and the exception rethrown so ubtn_exec_Click also sees the
                // failure; finally closes the connection in both cases.
                throw;
            } finally {
                cn.Close ();
            }

        }

        #endregion


        #region BUTTON DETAIL EVENT




        protected void ubtn_reset_Click (object sender, EventArgs e)
        {
            upnl_link.Visible = false;
        }
        protected void ulink_download_Click (object sender, EventArgs e)
        {
            try {
                 string _Thn = uddl_Thn.SelectedItem.Text  ;

                 // Rebuilds the relative URL of the file Transfer named through @NMBACKUPDB, from
                 // the same selected year and unit name.
                 string strFileName = @"../Temp/V@LID49V6_DM" + _Thn + "_" + utxt_Nmunit.Text.Trim();

                Response.Redirect (strFileName);

                this.Page.ClientScript.RegisterClientScriptBlock (sender.GetType (), "PopupReport",
                    strFileName, true);






            } catch (Exception ex) {
                CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
            }


        }

        protected void ubtn_exec_Click (object sender, EventArgs e)
        {
            // The text Kirim comes from BindPilihData. The link panel is shown before the transfer
            // runs, so it stays visible even if Transfer throws.
            if (ubtn_exec.Text.Equals ("Kirim")) {
                upnl_link.Visible = true;
            }

            try {
                
                Transfer ();
                
                CoreNET.Common.UI.UtilityUI.AddMessage (this.Page, "Kirim Data Master berhasil!");
                ulbl_error.Text = "";
            } catch (Exception ex) {
                // Transfer has already added its own page message before rethrowing, so a failure
                // shows in the label and twice as a page message.
                ulbl_error.Text = CoreNET.Common.UI.UtilityUI.GetExceptionMessage (ex);
                CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
            }

        }
        #endregion
        #endregion



    }
