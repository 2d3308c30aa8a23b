/*
 * Helpers for the data-transfer page and for user checks. SetCaption sets the page's texts and
 * which inputs show, according to a numeric menu id. ExecTransfer runs the chosen WSP_ procedure
 * on its own connection, passing the page's values as parameters, and leaves the download path in
 * the session. GetMessage gives the success text for a mode.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using eko.FlexDataAccess;
using Usadi.Valid49.BO;

namespace Usadi.Valid49.Util
{
    public class Utility49
    {
        // the session's user is of the standard (non-admin) group
        public static bool IsStandarGroup(HttpContext ctx)
        {
            WebuserControl user = (WebuserControl)ctx.Session["DataUser"];
            // Groupid is trimmed but compared case-sensitively, so " STANDAR" counts and "standar"
            // does not. No user in the session gives false.
            return user != null && (user.Groupid ?? "").Trim() == "STANDAR";
        }
    }

    public class DbUtil
    {
        public static void SetCaption(long id, Page page, DropDownList data, Panel pnlFormat, DropDownList format,
            Label lblFile, HtmlInputFile file, Button exec, Label note)
        {
            // per id: title, button caption, note; 30140.. are the "Tarik Data ..." entries
            string[] c = id switch
            {
                30110 => new[] { "Kirim Data RKA", "Kirim", "Data RKA unit pada tahapan ini ditulis ke file untuk diunduh." },
                30120 => new[] { "Terima Data RKA", "Terima", "Data RKA dibaca dari file kiriman unit." },
                30130 => new[] { "Import CSV", "Import", "Baris pertama file (judul kolom) dilewati." },
                30210 => new[] { "Backup Database", "Backup", "Database aktif dibackup ke file [database]_DM.bak." },
                30220 => new[] { "Restore Database", "Restore", "File [database]_DM.bak dipulihkan sebagai database [database]_DM." },
                _ => new[] { "Tarik Data " + Tarik[id - 30140], "Tarik Data " + Tarik[id - 30140], "Data disalin dari database sumber." }
            };
            page.Title = c[0];
            exec.Text = c[1];
            note.Text = c[2];
            pnlFormat.Visible = id == 30130;
            lblFile.Text = id == 30130 ? "File CSV" : "File data";
            // Only ids 30120 and 30130 show the file input and its label.
            lblFile.Visible = file.Visible = id == 30120 || id == 30130;
            if (id == 30130)
            {
                data.Items.Add("KEGUNIT");
                data.Items.Add("RASKRTL");
                format.Items.Add("Koma (,)");
                format.Items.Add("Titik koma (;)");
                // the lists are refilled on every load: keep the posted choice
                foreach (DropDownList l in new[] { data, format })
                    if (page.Request[l.UniqueID] != null) l.SelectedValue = page.Request[l.UniqueID];
            }
        }

        /// <summary>
        /// Indexed by id minus 30140: 30140 gives "RKA JKN" and 30151 gives the last entry. Any
        /// other id not handled by the switch, such as 30100 or 30152, makes SetCaption throw
        /// IndexOutOfRangeException.
        /// </summary>
        static readonly string[] Tarik = { "RKA JKN", "SPJ JKN", "GAJI", "Realisasi BLUD", "RBA BLUD", "BAST", "Penyusutan",
            "BAST Persediaan", "Persediaan", "Piutang", "Penyisihan", "KUA/PPAS" };

        // runs the mode's procedure WSP_<mode> with the entries of par as its parameters (@KEY);
        // a send mode's procedure writes the file named by FILEFINAL, which the download link serves
        public static void ExecTransfer(HttpContext ctx, string mode, Hashtable par)
        {
            // Example: mode "kirim", TAHUN "T" and NMUNIT " Unit A " give "V@LID49V6_kirim_T_Unit
            // A". A missing NMUNIT leaves the name ending in "_".
            string file = "V@LID49V6_" + mode + "_" + par["TAHUN"] + "_" + ((string)par["NMUNIT"] ?? "").Trim();
            // This is set before the loop below, so FILEFINAL reaches the procedure as @FILEFINAL
            // along with every other entry.
            par["FILEFINAL"] = par["PATHFINAL"] + file;
            ctx.Session["url"] = "../Temp/" + file;
            // A connection of its own, not the request's DaoSession, so the transfer runs apart
            // from any connection a PersistentObject call holds open.
            using (SqlConnection cn = new SqlConnection(DaoSession.ConnectionString))
            using (SqlCommand cm = new SqlCommand("WSP_" + mode, cn))
            {
                cm.CommandType = CommandType.StoredProcedure;
                // 0 means no time limit, so a long transfer waits until the procedure finishes.
                cm.CommandTimeout = 0;
                foreach (DictionaryEntry e in par)
                {
                    // a calendar with no date chosen gives DateTime.MinValue: no date
                    object v = e.Value is DateTime d && d == DateTime.MinValue ? null : e.Value;
                    cm.Parameters.AddWithValue("@" + e.Key, v ?? DBNull.Value);
                }
                cn.Open();
                cm.ExecuteNonQuery();
            }
        }

        // kind 1: the text shown when the mode's transfer succeeded
        public static string GetMessage(int kind, string mode, string kode)
        {
            return mode switch
            {
                "kirim" => "Data berhasil dikirim, silakan unduh filenya.",
                "terima" => "Data berhasil diterima.",
                "importcsv" => "Data CSV berhasil diimport.",
                "backupdm" => "Backup database berhasil.",
                "restoredm" => "Restore database berhasil.",
                _ => "Tarik data " + kode + " berhasil."
            };
        }
    }
}
