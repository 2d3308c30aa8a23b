/*
 * Checks the login page, the redirect to login from a protected page, and the error page's choice
 * of message, using Site for requests and SQL on WEBSET and ERRORLOG.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void WrongPasswordIsRefusedAndRightOneOpensTheMenu()
    {
        var site = new Site().Login("admin", "salah");
        Assert.Contains("User id atau password salah!", site.Html);
        // A refused login shows no menu, so the reset entry is absent.
        Assert.DoesNotContain("Reset Password", site.Html);

        // Login on the same Site loads Default.aspx again and signs in.
        site.Login();
        Assert.Contains("admin - Administrator", site.Html);
        Assert.Contains("Rancangan RKA", site.Html);
        Assert.Contains("Konfigurasi.aspx?id=105", site.Html);
    }

    [Fact]
    public void PageWithoutLoginGoesToLogin()
    {
        var site = new Site().Get("/pSistem/Konfigurasi_Log.aspx?id=990");
        Assert.EndsWith("/Default.aspx", site.Address.AbsolutePath);
        Assert.Contains("utxt_Pwd", site.Html);
    }

    [Fact]
    public void ErrorPageShowsMsgElseWebsetMessageElseDefaultAndRecordsTheError()
    {
        Assert.Contains("Halo", new Site().Get("/pSistem/DefaultError.aspx?msg=Halo").Html);
        // The msg value comes back HTML-encoded, '<' as &lt;.
        Assert.Contains("1 &lt; 2", new Site().Get("/pSistem/DefaultError.aspx?msg=1%20%3C%202").Html);

        Site.Sql("DELETE FROM WEBSET WHERE KDSET = 'Message'");
        // Counts ERRORLOG rows first, since this visit of the error page must add exactly one.
        int errors = Site.Sql("SELECT * FROM ERRORLOG").Count;
        // With no WEBSET Message row the page shows its default text.
        Assert.Contains("server down", new Site().Get("/pSistem/DefaultError.aspx").Html);
        Assert.Equal(errors + 1, Site.Sql("SELECT * FROM ERRORLOG").Count);

        Site.Sql("INSERT INTO WEBSET VALUES ('Message', 'Server sedang dirawat')");
        try { Assert.Contains("Server sedang dirawat", new Site().Get("/pSistem/DefaultError.aspx").Html); }
        finally { Site.Sql("DELETE FROM WEBSET WHERE KDSET = 'Message'"); }
    }
}
