// Jobs 13-17: the dashboards, on tests/data.sql (web: 1 Vendite, 2 Incassi the priority one; app: 3 App uno, 4 App due).
public class DashboardTests
{
    [Fact]
    public async Task Web_dashboard_opens_the_priority_one_or_the_given_one()
    {
        var b = new Browser();
        await b.Open("DesignerPage.aspx?idDip=5");
        // Without entry_point, the page redirects to the viewer for the priority web dashboard, id
        // 2, passing iddip and an empty idcentro.
        Assert.Equal("/ViewerPage.aspx?entry_point=2&iddip=5&idcentro=&visibile=1", b.Url.PathAndQuery);
        Assert.Contains("<h2>Incassi</h2>", b.Html);
        Assert.Equal(new[] { "Vendite", "Incassi" }, b.Options("elencod"));
        Assert.Contains("panel_configurazione", b.Html);
        await b.Open("DesignerPage.aspx?idDip=5&entry_point=1");
        // The list ends after iddip, so this document has no idcentro parameter, and filling it
        // adds none because only existing Parameter elements are set.
        Assert.Contains("<h2>Vendite</h2><dl><dt>dal</dt><dd></dd><dt>al</dt><dd></dd><dt>iddip</dt><dd>5</dd></dl>", b.Html);
        Assert.DoesNotContain("panel_configurazione", b.Html);
        await b.Open("DesignerPage.aspx?idDip=5&entry_point=99");
        // An id with no dashboard row must show the loading error instead of a dashboard.
        Assert.Contains("ERRORE DURANTE IL CARICAMENTO DELLA DASHBOARD", b.Html);
    }

    [Fact]
    public async Task Choosing_a_dashboard_opens_it()
    {
        var b = new Browser();
        await b.Open("DesignerPage.aspx?idDip=5");
        // Picking entry 1 posts the list's change, which must redirect to the viewer for that
        // dashboard.
        await b.Post(change: "elencod", set: ("elencod", "1"));
        Assert.Equal("/ViewerPage.aspx?entry_point=1&iddip=5&idcentro=&visibile=1", b.Url.PathAndQuery);
        Assert.Contains("<h2>Vendite</h2>", b.Html);
    }

    [Fact]
    public async Task Date_range_reopens_the_dashboard_for_it()
    {
        var b = new Browser();
        await b.Open("ViewerPage.aspx?entry_point=1&iddip=5&visibile=1");
        await b.Post(click: "bt_cerca", set: [("tdatada", "2026-01-01"), ("tdataa", "2026-01-31")]);
        // A date typed as yyyy-MM-dd must reach the document as yyyyMMdd, and clearing both dates
        // below resets the two parameters to empty.
        Assert.Contains("<dt>dal</dt><dd>20260101</dd><dt>al</dt><dd>20260131</dd>", b.Html);
        await b.Post(click: "bt_cerca", set: [("tdatada", ""), ("tdataa", "")]);
        Assert.Contains("<dt>dal</dt><dd></dd><dt>al</dt><dd></dd>", b.Html);
    }

    [Fact]
    public async Task App_dashboard_opens_the_first_and_searches_by_date()
    {
        var b = new Browser();
        await b.Open("DesignerPage_app.aspx?idDip=5");
        // The app designer opens the first app dashboard, 3, and unlike the web redirect, this one
        // carries no idcentro.
        Assert.Equal("/ViewerPageApp.aspx?entry_point=3&iddip=5&visibile=1", b.Url.PathAndQuery);
        Assert.Contains("<h2>App uno</h2>", b.Html);
        await b.Post(click: "bt_cerca", set: [("tdatada", "2026-02-01"), ("tdataa", "2026-02-28")]);
        // A date search redirects with dal and al in the query; StartsWith allows further
        // parameters after them.
        Assert.StartsWith("/ViewerPageApp.aspx?entry_point=3&iddip=5&idcentro=&visibile=1&dal=20260201&al=20260228", b.Url.PathAndQuery);
        Assert.Contains("<dt>dal</dt><dd>20260201</dd><dt>al</dt><dd>20260228", b.Html);
        await b.Post(click: "bt_cerca", set: [("tdatada", ""), ("tdataa", "")]);
        Assert.Contains("<dt>dal</dt><dd></dd><dt>al</dt><dd></dd>", b.Html);
        // Without idDip, the app designer reports missing parameters.
        Assert.Contains("PARAMETRI MANCANTI", await b.Open("DesignerPage_app.aspx?entry_point=3"));
    }

    [Fact]
    public async Task App_monitor_opens_the_first_or_the_given_dashboard()
    {
        var b = new Browser();
        await b.Open("DesignerPage-app-monitor.aspx?idDip=5");
        // The monitor page redirects like the app designer, to app dashboard 3.
        Assert.Equal("/ViewerPageApp.aspx?entry_point=3&iddip=5&visibile=1", b.Url.PathAndQuery);
        await b.Open("DesignerPage-app-monitor.aspx?idDip=5&entry_point=4");
        Assert.Contains("<h2>App due</h2>", b.Html);
    }
}
