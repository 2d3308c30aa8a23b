/*
 * Exercises the account pages of the running site through Site. Each test makes its own WEBUSER
 * row with NewUser, signs in, opens a page and posts its form with Click. It then checks both the
 * returned HTML and, by direct SQL on the demo database, what was stored. NewUser copies the admin
 * row's PWD into the new row, and deletes any row with the same id first, so a rerun starts from a
 * fresh user. Tests run one at a time because Site.cs turns off parallelization.
 */
using Xunit;

public class AccountTests
{
    // a user of the test's own, password admin123
    static void NewUser(string id, string blok = "0") => Site.Sql($"DELETE FROM WEBUSER WHERE USERID = '{id}'; " +
        $"INSERT INTO WEBUSER SELECT '{id}', 'Uji', PWD, '1', '{blok}', 'ADMIN', NULL FROM WEBUSER WHERE USERID = 'admin'");

    /// <summary>
    /// Builds the form fields for clicking an ImageButton named button by sending its .x and .y
    /// coordinates, plus the given name/value pairs in turn, each name prefixed with ctl00$Main$.
    /// For example Click("ubtn_ok", "utxt_Userid", "t5blok") gives ctl00$Main$ubtn_ok.x=1,
    /// ctl00$Main$ubtn_ok.y=1 and ctl00$Main$utxt_Userid=t5blok.
    /// </summary>
    static Dictionary<string, string> Click(string button, params string[] kv)
    {
        var f = new Dictionary<string, string> { [$"ctl00$Main${button}.x"] = "1", [$"ctl00$Main${button}.y"] = "1" };
        // kv alternates names and values, so it needs an even length; with an odd one the last
        // kv[i + 1] is out of range.
        for (int i = 0; i < kv.Length; i += 2) f["ctl00$Main$" + kv[i]] = kv[i + 1];
        return f;
    }

    /// <summary>
    /// Fills the old password, the new one and its repeat on whatever page site is on, and clicks
    /// ubtn_ubah; it returns the same Site so callers read its Html.
    /// </summary>
    static Site Pwd(Site site, string old, string pwd, string ulang) =>
        site.Post(Click("ubtn_ubah", "utxt_Pwd", old, "utxt_NewPwd", pwd, "utxt_UlangPwd", ulang));

    [Fact]
    public void SetPasswordStoresTheNewOneForTheNextLogin()
    {
        NewUser("t5pwd");
        var site = new Site().Login("t5pwd", "admin123").Get("/pSistem/pSistem_SetPassword.aspx?menu=sistem");
        Assert.Contains("Update password berhasil!", Pwd(site, "admin123", "baru12345", "baru12345").Html);
        // A new Site has a new cookie container, so this login shares nothing with the session
        // that changed the password.
        Assert.Contains("User id atau password salah!", new Site().Login("t5pwd", "admin123").Html);
        // The home page after login shows the id and 'Uji', the second value NewUser inserts.
        Assert.Contains("t5pwd - Uji", new Site().Login("t5pwd", "baru12345").Html);
    }

    [Fact]
    public void SetPeriodeListsTheStagesAndStoresTheChosenOne()
    {
        NewUser("t5per");
        // The default admin sets the period of another user, t5per, by typing that user's id.
        var site = new Site().Login().Get("/pSistem/pSistem_SetPeriode.aspx?menu=sistem");
        Assert.Contains("DPA Perubahan", site.Html);
        Assert.Contains("Update periode berhasil", site.Post(Click("ubtn_ok", "utxt_Userid", "t5per", "uddl_Periode", "4")).Html);
        // Site.Sql returns the first column of each row, so [0] is KDTAHAP of the single t5per
        // row.
        Assert.Equal("4", Site.Sql("SELECT KDTAHAP FROM WEBUSER WHERE USERID = 't5per'")[0]);
    }

    [Fact]
    public void MoveStageStoresItAndHomeShowsIt()
    {
        NewUser("t5thp");
        var site = new Site().Login("t5thp", "admin123").Get("/pSistem/Konfigurasi.aspx?id=103&menu=sistem");
        site.Post(Click("ubtn_ok", "uddl_Tahap", "3"));
        // HttpClient follows the redirect, and Read takes Address from the final request, so this
        // path shows where the post landed.
        Assert.EndsWith("/Default.aspx", site.Address.AbsolutePath);
        Assert.Contains("ulbl_tahap\">DPA<", site.Html);
        Assert.Equal("3", Site.Sql("SELECT KDTAHAP FROM WEBUSER WHERE USERID = 't5thp'")[0]);

        // an admin past stage 1 may transfer: the stage before the chosen one is copied into it
        Site.Sql("UPDATE WEBUSER SET KDTAHAP = '2' WHERE USERID = 't5thp'");
        // A new login starts a session after the direct UPDATE of KDTAHAP to 2.
        site = new Site().Login("t5thp", "admin123").Get("/pSistem/Konfigurasi.aspx?id=103&menu=sistem");
        try
        {
            site.Post(Click("ubtn_ok", "uddl_Tahap", "2", "uchk_Transfer", "on"));
            // Each Sql call returns a one-element list holding a count, and Assert.Equal compares
            // the two lists element by element.
            Assert.Equal(Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '1'"), Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '2'"));
        }
        finally { Site.Sql("DELETE FROM RASKRTL WHERE KDTAHAP = '2'"); }
    }

    [Fact]
    public void ResetUserLetsABlockedUserLogIn()
    {
        // blok '1' fills the fifth inserted column, and the login page then answers with the
        // blocked message.
        NewUser("t5blok", "1");
        Assert.Contains("User anda diblokir", new Site().Login("t5blok", "admin123").Html);
        // The admin posts only the user id on the id=104 page; after that the same password logs
        // in.
        new Site().Login().Get("/pSistem/Konfigurasi.aspx?id=104&menu=sistem").Post(Click("ubtn_ok", "utxt_Userid", "t5blok"));
        Assert.Contains("t5blok - Uji", new Site().Login("t5blok", "admin123").Html);
    }

    [Fact]
    public void ResetPasswordStoresIt()
    {
        NewUser("t5rst");
        var site = new Site().Login().Get("/pSistem/Konfigurasi.aspx?id=105&menu=sistem");
        Assert.Contains("Reset Password berhasil!", site.Post(Click("ubtn_ok", "utxt_Userid", "t5rst", "utxt_NewPwd", "reset123", "utxt_UlangPwd", "reset123")).Html);
        Assert.Contains("t5rst - Uji", new Site().Login("t5rst", "reset123").Html);

        // a standard user may not reset another user's password
        site = new Site().Login("user1", "user123").Get("/pSistem/Konfigurasi.aspx?id=105&menu=sistem");
        // The refused reset by user1 must leave t5rst's password as reset123, which the next line
        // checks.
        Assert.Contains("tidak berhak mengubah user lain!", site.Post(Click("ubtn_ok", "utxt_Userid", "t5rst", "utxt_NewPwd", "lain1234", "utxt_UlangPwd", "lain1234")).Html);
        Assert.Contains("t5rst - Uji", new Site().Login("t5rst", "reset123").Html);
    }

    [Fact]
    public void AccountPagesRefuseBadInput()
    {
        NewUser("t5error");
        var site = new Site().Login("t5error", "admin123").Get("/pSistem/pSistem_SetPassword.aspx?menu=sistem");
        // Each Pwd call posts back the page the previous one returned, so the four refusals run in
        // turn on one page with admin123 still the valid old password.
        Assert.Contains("Password lama salah!", Pwd(site, "salah1", "baru12345", "baru12345").Html);
        Assert.Contains("harus 6-20 karakter!", Pwd(site, "admin123", "baru1", "baru1").Html);
        Assert.Contains("Confirm Password Salah!", Pwd(site, "admin123", "baru12345", "lain12345").Html);
        // T5ERROR differs from the user id t5error only in case, and is still refused.
        Assert.Contains("tidak boleh sama dengan User ID!", Pwd(site, "admin123", "T5ERROR", "T5ERROR").Html);

        // site.Get reuses the logged-in session to move to the next page.
        site.Get("/pSistem/pSistem_SetPeriode.aspx?menu=sistem");
        Assert.Contains("User id yang anda masukkan tidak terdefinisi!", site.Post(Click("ubtn_ok", "utxt_Userid", "tidakada")).Html);

        site.Get("/pSistem/Konfigurasi.aspx?id=105&menu=sistem");
        // A local function capturing site, so each Reset posts back the page left by the previous
        // call.
        Site Reset(string pwd, string ulang) => site.Post(Click("ubtn_ok", "utxt_Userid", "t5error", "utxt_NewPwd", pwd, "utxt_UlangPwd", ulang));
        Assert.Contains("harus 6-20 karakter!", Reset("abc", "abc").Html);
        Assert.Contains("Confirm Password Salah!", Reset("abcdef", "abcdeg").Html);
        Assert.Contains("tidak terdefinisi!", site.Post(Click("ubtn_ok", "utxt_Userid", "tidakada")).Html);

        // With PWD emptied, a wrong password gets the same message as any other bad login.
        Site.Sql("UPDATE WEBUSER SET PWD = '' WHERE USERID = 't5error'");
        Assert.Contains("User id atau password salah!", new Site().Login("t5error", "salah1").Html);
    }

    [Fact]
    public void LogListsTheSessionsCallsAndTheButtonClearsIt()
    {
        // Log page id 990 lists the calls made in the session, which include WebuserControl.Load.
        var site = new Site().Login().Get("/pSistem/Konfigurasi_Log.aspx?id=990&menu=sistem");
        Assert.Contains("WebuserControl.Load", site.Html);
        // Button1 is a plain button, so it is clicked by sending its name with its caption as
        // value.
        Assert.DoesNotContain("WebuserControl.Load", site.Post(new() { ["ctl00$Main$Button1"] = "Bersihkan" }).Html);
    }

    [Fact]
    public void LogListsTheMenuTreeWithTheMenuPrefix()
    {
        string log = "/pSistem/Konfigurasi_Log.aspx?id=991&menu=sistem";
        // The page is fetched twice in one session; the menu path comes back HTML-encoded, with
        // '>' as &gt;.
        Assert.Contains("sistem&gt;Sistem&gt;Ganti Password", new Site().Login().Get(log).Get(log).Html);
    }
}
