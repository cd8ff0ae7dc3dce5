/*
 * A test helper that uses the site at SITE_URL, or a local default when it is unset. Each response
 * updates Html and Url, which Name, Post, Options and Rows then read with regular expressions.
 * Post rebuilds an ASP.NET postback from the current page, so tests set only the fields they
 * change. PageMethod calls a page's JSON method the way the autocomplete script does.
 */
using System.Net;
using System.Text.RegularExpressions;

// Drives the running site (SITE_URL) as a browser does: cookies kept, redirects followed, forms posted back.
public class Browser
{
    static readonly Uri site = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = site };
    public string Html = "";
    public Uri Url = site;

    public async Task<string> Open(string url) => await Read(await client.GetAsync(url));

    async Task<string> Read(HttpResponseMessage response)
    {
        // After redirects, RequestUri is that of the final request, so Url shows where a redirect
        // landed.
        Url = response.RequestMessage.RequestUri;
        Html = await response.Content.ReadAsStringAsync();
        // Html is stored before the check, so a failing status puts the page body into the
        // assertion message.
        Assert.True(response.IsSuccessStatusCode, Html);
        return Html;
    }

    // The full name of the control whose name ends with id.
    public string Name(string id) => Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    // Posts the page's form as it stands, with the given controls set; "click" names a button, "change" an AutoPostBack list.
    public async Task<string> Post(string click = null, string change = null, params (string id, string value)[] set)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string Attr(string a) => WebUtility.HtmlDecode(Regex.Match(input.Value, a + "=\"([^\"]*)\"").Groups[1].Value);
            string type = Attr("type");
            // Unchecked boxes and submit buttons are left out, as a browser sends neither unless
            // they are checked or clicked; a checked box posts "on".
            if (type == "hidden" || type == "text" || (type == "checkbox" && input.Value.Contains("checked")))
                fields[Attr("name")] = type == "checkbox" ? "on" : Attr("value");
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
        {
            // A list with no selected option posts its first option, as a browser does, and a list
            // with no options posts nothing.
            var option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            if (!option.Success) option = Regex.Match(select.Value, "<option value=\"([^\"]*)\"");
            if (option.Success) fields[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
        }
        foreach (var (id, value) in set)
            fields[Name(id)] = value;
        // Sending the button's name with any value makes ASP.NET treat it as the clicked button.
        if (click != null) fields[Name(click)] = "x";
        // Setting __EVENTTARGET to the list's name makes ASP.NET raise its change event, as the
        // AutoPostBack script does.
        if (change != null) fields["__EVENTTARGET"] = Name(change);
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
        // The action is resolved against the current Url, so a relative action still works after a
        // redirect.
        return await Read(await client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(fields)));
    }

    // The texts of a list's options.
    public string[] Options(string id) => Regex.Matches(Regex.Match(Html, "<select name=\"[^\"]*\\$" + id + "\".*?</select>", RegexOptions.Singleline).Value,
        "<option[^>]*>([^<]*)</option>").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();

    // The table rows, each as its cells' text.
    public string[][] Rows() => Regex.Matches(Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
        .Select(tr => Regex.Matches(tr.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
            .Select(td => WebUtility.HtmlDecode(Regex.Replace(td.Groups[1].Value, "<[^>]*>", "")).Trim()).ToArray())
        .Where(cells => cells.Length > 0).ToArray();

    public async Task<string[]> PageMethod(string page, string method, string prefix)
    {
        var response = await client.PostAsync(page + "/" + method, new StringContent("{\"prefixText\":\"" + prefix + "\",\"count\":10}", System.Text.Encoding.UTF8, "application/json"));
        // ASP.NET wraps the returned array in a d property, for example {"d":["TEL001"]}.
        var json = System.Text.Json.JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        return json.RootElement.GetProperty("d").EnumerateArray().Select(e => e.GetString()).ToArray();
    }
}
