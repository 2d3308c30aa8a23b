using System;
using System.IO;
using System.Web.UI.WebControls;

namespace Usadi.Valid49.Util
{
    public class FileUtil
    {
        // deletes the checked rows' files from folder (not MSG.txt), then rebinds
        public static void DeleteChecked(GridView grid, string folder, Label error, Action rebind)
        {
            foreach (GridViewRow row in grid.Rows)
            {
                string name = ((Label)row.FindControl("lblDocName")).Text;
                if (!((CheckBox)row.FindControl("chkDelete")).Checked)
                    continue;
                if (name == "MSG.txt")
                    error.Text = "file ini tidak bisa di hapus";
                else
                    File.Delete(folder + name);
            }
            rebind();
        }

        // a file the web server runs or reads as its settings (page, handler, service, web.config):
        // never stored in a folder it serves
        public static bool IsServerFile(string name)
        {
            return Array.IndexOf(new[] { ".aspx", ".ashx", ".asmx", ".asax", ".ascx", ".master", ".svc", ".rem", ".soap", ".config" },
                Path.GetExtension(name).ToLowerInvariant()) >= 0;
        }
    }
}
