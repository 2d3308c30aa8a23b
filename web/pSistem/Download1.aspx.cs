/*
 * Lists the files in ../Data/ in a paged grid, uploads into that folder through a modal popup, and
 * opens a clicked file in a new browser window. BindGrid rebuilds the rows on first load and on
 * paging. Deleting is handed to FileUtil.DeleteChecked, which gets the grid, the physical folder,
 * the error label and BindGrid as a callback. Rows are keyed by file name, so RowCommand can map a
 * clicked row back to its file.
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

using CoreNET.Common.BO;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Usadi.Valid49.BO;


	public partial class pSistem_Download1 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
	{
		#region LOGIC HERE

		#region THIS PAGE EVENT
		// operasi pada saat page diload
		protected void Page_Load (object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) {
				BindGrid ();

			}
		}

		#endregion

		#region THIS PAGE METHOD

		/// <summary>
		/// The list is rebuilt from the directory each time because the grid does not keep its data
		/// source across postbacks; Name is the key that RowCommand reads.
		/// </summary>
		private void BindGrid ()
		{
			ugrv_list.DataKeyNames = new string[] { "Name" };
			DirectoryInfo dif = new DirectoryInfo (  Server.MapPath ("../Data/"));
			List<FileInfo> l = new List<FileInfo> ();
			foreach (FileInfo f in dif.GetFiles ()) {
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
			// The folder is resolved with Server.MapPath so the helper gets a physical path, and
			// BindGrid is passed as the callback for refreshing the list.
			Usadi.Valid49.Util.FileUtil.DeleteChecked (ugrv_list, Server.MapPath ("../Data/"), ulbl_error, BindGrid);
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
			if (File1.PostedFile != null && File1.PostedFile.ContentLength > 0) {

				// Only the bare file name is kept, and the server-file check runs on that name
				// before anything is written.
				string fn = System.IO.Path.GetFileName (File1.PostedFile.FileName);
				string SaveLocation = Server.MapPath ("../Data/") + fn;
				if (Usadi.Valid49.Util.FileUtil.IsServerFile (fn)) {
					ulbl_error.Text = "file ini tidak bisa di simpan";
					return;
				}
				try {
					File1.PostedFile.SaveAs (SaveLocation);
					ulbl_error.Text = "File berhasil diupload!";
				} catch (Exception ex) {
					ulbl_error.Text = "Error :" + ex.Message;
				}

			} else

				ulbl_error.Text = "Pilih file yang akan diupload!";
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


				// The command argument is the row index on the current page; parse or index
				// failures end up in the catch and become a page message.
				string strFileName = "../Data/" + ugrv_list.DataKeys [int.Parse (e.CommandArgument.ToString ())].Values ["Name"];
				string winprint = "window.open('" + HttpUtility.JavaScriptStringEncode (strFileName) + "','_blank', 'menubar=0,status=0,scrollbars=0,resizeable=0,toolbar=0,width=1024,height=768')";

				this.Page.ClientScript.RegisterClientScriptBlock (sender.GetType (), "PopupReport",
					winprint, true);






			} catch (Exception ex) {
				CoreNET.Common.UI.UtilityUI.AddMessage (Page, ex);
			}

		}
		#endregion


		#endregion


    }
