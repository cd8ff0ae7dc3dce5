/*
 * Tests the warehouse search pages through Browser against the fixed data named below. Parallel
 * runs are turned off for the whole assembly, because all test classes share one site and one
 * database, and the token tests change rows that other requests read.
 */
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs 1-10: the warehouse search, on tests/data.sql (operator 1: Roma and Milano; operator 2: Roma).
public class RicercaTests
{
    [Fact]
    public async Task Home_lists_the_operators_stores_and_the_groups()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        // An operator with several stores gets a leading empty option, which searches across all
        // of them; operator 2, with one store, gets no blank.
        Assert.Equal(new[] { "", "Milano", "Roma" }, b.Options("pdv"));
        Assert.Equal(new[] { "", "Accessori", "Telefoni" }, b.Options("dcategoria"));
        await b.Open("home.aspx?idoperatore=2");
        Assert.Equal(new[] { "Roma" }, b.Options("pdv"));
    }

    [Theory]
    [InlineData("home.aspx")]
    [InlineData("home.aspx?idoperatore=")]
    public async Task Home_without_operator_says_so(string url)
    {
        Assert.Contains("OPERATORE MANCANTE", await new Browser().Open(url));
    }

    [Fact]
    public async Task Choosing_a_group_lists_its_subgroups()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        // Changing the group posts its id, 1, and must refill the subgroup list with that group's
        // subgroups after a blank.
        await b.Post(change: "dcategoria", set: ("dcategoria", "1"));
        Assert.Equal(new[] { "", "Cellulari", "Smartphone" }, b.Options("dsottogruppo"));
    }

    [Fact]
    public async Task Suggestions_offer_the_codes_and_descriptions_that_contain_the_text()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        // Suggestions are the codes and descriptions that contain the typed text, sorted.
        Assert.Equal(new[] { "TEL001", "TEL002", "TEL009" }, await b.PageMethod("home.aspx", "GetEan", "TEL"));
        Assert.Equal(new[] { "Cover Alfa", "Telefono Alfa" }, await b.PageMethod("home.aspx", "GetDesc", "Alfa"));
    }

    [Fact]
    public async Task Search_needs_a_criterion_and_passes_the_chosen_ones()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        Assert.DoesNotContain("palert", b.Html);
        await b.Post(click: "tcerca");
        // Searching with no criterion must show the palert box instead of searching.
        Assert.Contains("palert", b.Html);
        await b.Post(change: "dcategoria", set: ("dcategoria", "1"));
        await b.Post(click: "tcerca", set: [("pdv", "Roma"), ("dsottogruppo", "2"), ("chk_disponibili", "on")]);
        // The redirect carries the group and subgroup names rather than their ids, so subgroup 2
        // becomes Cellulari; the checked box becomes disponibili=1.
        Assert.Equal("/ricerca_magazzino.aspx?idoperatore=1&pdv=Roma&codice=&desc=&gruppo=Telefoni&sottogruppo=Cellulari&disponibili=1",
            b.Url.PathAndQuery);
    }

    [Fact]
    public async Task One_stores_stock_with_price_cost_and_quantity()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        await b.Post(click: "tcerca", set: [("pdv", "Roma"), ("descrizione", "Telefono")]);
        // With one store chosen, each row shows code, description, price, last cost and quantity,
        // with prices to two decimals and a euro sign; with disponibili=0, zero stock still
        // appears.
        Assert.Equal(new[] { new[] { "TEL001", "Telefono Alfa", "199.90€", "120.00€", "3" }, new[] { "TEL002", "Telefono Beta", "99.00€", "60.00€", "0" } }, b.Rows());
        Assert.Contains("Risultati ricerca: </b>2", b.Html);
        // Switching to disponibili=1 drops TEL002, whose quantity is 0.
        await b.Open(b.Url.PathAndQuery.Replace("disponibili=0", "disponibili=1"));
        Assert.Equal(new[] { "TEL001" }, b.Rows().Select(r => r[0]));
    }

    [Fact]
    public async Task All_stores_stock_sums_the_operators_stores()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        await b.Post(click: "tcerca", set: ("descrizione", "Alfa"));
        // With no store chosen, quantities are summed over the operator's stores and price and
        // cost are blank; TEL001 shows 5, from 2 in Milano plus 3 in Roma.
        Assert.Equal(new[] { new[] { "COV001", "Cover Alfa", "", "", "5" }, new[] { "TEL001", "Telefono Alfa", "", "", "5" } }, b.Rows());
        await b.Open("ricerca_magazzino.aspx?idoperatore=1&pdv=&codice=&desc=Telefono&gruppo=&sottogruppo=&disponibili=1");
        Assert.Equal(new[] { "TEL001" }, b.Rows().Select(r => r[0]));
        // A code that matches nothing must show the no-results message.
        await b.Open("ricerca_magazzino.aspx?idoperatore=1&pdv=&codice=NESSUNO&desc=&gruppo=&sottogruppo=&disponibili=0");
        Assert.Contains("Nessun articolo trovato", b.Html);
    }

    [Fact]
    public async Task Per_store_table_opens_and_closes_and_back_returns_home()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        await b.Post(click: "tcerca", set: ("codice_ean", "TEL001"));
        await b.Post(click: "tespandi");
        Assert.Contains("<th scope=\"col\">Milano</th><th scope=\"col\">Roma</th>", b.Html);
        // Expanding adds one column per store, named in the header, holding that store's own
        // quantity.
        Assert.Equal(new[] { new[] { "TEL001", "Telefono Alfa", "2", "3" } }, b.Rows());
        await b.Post(click: "tnascondi");
        Assert.DoesNotContain("scope=\"col\"", b.Html);
        // Closing returns to the summed table, whose fifth cell is the total, 5.
        Assert.Equal("5", b.Rows().Single()[4]);
        await b.Post(click: "tcancella");
        // tcancella returns home and keeps the operator.
        Assert.Equal("/home.aspx?idoperatore=1", b.Url.PathAndQuery);
        await b.Open("ricerca_magazzino.aspx?idoperatore=1&pdv=&codice=TEL001&desc=&gruppo=&sottogruppo=&disponibili=0");
        Assert.Equal("5", b.Rows().Single()[4]);
    }

    [Fact]
    public async Task Article_availability_lists_every_enabled_store()
    {
        var b = new Browser();
        await b.Open("home.aspx?idoperatore=1");
        await b.Post(click: "tcerca", set: ("codice_ean", "TEL001"));
        string link = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(b.Html, "href='(visualizza[^']*)'").Groups[1].Value);
        // The link passes code and description in the query, with the space encoded as +.
        Assert.Equal("visualizza_disponibilita_centri.aspx?codice=TEL001&descrizione=Telefono+Alfa", link);
        await b.Open(link);
        // Each enabled store is listed with its own quantity, price and cost.
        Assert.Equal(new[] { new[] { "Milano", "2", "189.90€", "118.00€" }, new[] { "Roma", "3", "199.90€", "120.00€" } }, b.Rows());
    }
}
