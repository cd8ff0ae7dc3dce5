using System.Diagnostics;
using System.Text.RegularExpressions;

// Jobs 11-12: the token requests of the WS_INGLOT stand-in, on tests/data.sql (Mario, Luigi and Anna pending).
public class TokenTests
{
    [Theory]
    [InlineData("autorizzazione_token.aspx")]
    [InlineData("autorizzazione_token.aspx?operatore=")]
    public async Task Requests_without_operator_say_so(string url)
    {
        string html = await new Browser().Open(url);
        Assert.Contains("PARAMETRI MANCANTI", html);
        Assert.DoesNotContain("<table", html);
    }

    [Fact]
    public async Task Requests_lists_the_pending_ones()
    {
        var b = new Browser();
        await b.Open("autorizzazione_token.aspx?operatore=Paolo");
        // Request 3 must be listed with its fourth cell, the outcome, still empty while pending.
        Assert.Contains(new[] { "3", "Anna", "Token cassa 3", "", "" }, b.Rows());
    }

    [Fact]
    public async Task Accepting_and_refusing_record_the_operators_decision()
    {
        var b = new Browser();
        await b.Open("autorizzazione_token.aspx?operatore=Paolo");
        Assert.DoesNotContain("Esito registrato", b.Html);
        await b.Post(click: Button("Mario", "taccetta"));
        await b.Post(click: Button("Luigi", "trifiuta"));
        Assert.Contains("Esito registrato", b.Html);
        Assert.Equal("ACCETTATA", b.Rows().Single(r => r[1] == "Mario")[3]);
        Assert.Equal("RIFIUTATA", b.Rows().Single(r => r[1] == "Luigi")[3]);
        // Both buttons of a decided row are rendered disabled, while a pending row's buttons stay
        // enabled.
        Assert.Equal(2, Regex.Matches(Row("Luigi"), "disabled=\"disabled\"").Count);
        Assert.DoesNotContain("disabled", Row("Anna"));
        // mysql -N prints rows tab-separated with no header, so stato 1 and 2, each with the
        // operator, read as this text.
        Assert.Equal("1\tPaolo\n2\tPaolo\n", Mysql("SELECT stato, operatore FROM ws_inglot.richieste WHERE id IN (1, 2) ORDER BY id"));
        await b.Open("autorizzazione_token.aspx?operatore=Paolo");
        // Reopening the page lists only the request that is still pending.
        Assert.Equal(new[] { "Anna" }, b.Rows().Select(r => r[1]));

        string Row(string text) => Regex.Match(b.Html, "<tr>((?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
        // Finds the button in the row containing the text and keeps its name from rliste onward,
        // which Post matches as the name's suffix.
        string Button(string text, string id) => Regex.Match(Row(text), "name=\"[^\"]*\\$(rliste\\$ctl\\d+\\$" + id + ")\"").Groups[1].Value;
    }

    static string Mysql(string sql)
    {
        var mysql = Process.Start(new ProcessStartInfo("mysql", new[] { "-N", "-e", sql }) { RedirectStandardOutput = true });
        string output = mysql.StandardOutput.ReadToEnd();
        mysql.WaitForExit();
        return output;
    }
}
