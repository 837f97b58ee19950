using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class Browser
{
    private const string Site = "http://127.0.0.1:8080/";
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

    public string Html { get; private set; }

    public string Url { get; private set; }

    public static Browser SignIn(string user, string password)
    {
        Browser browser = new Browser();
        browser.Open("Login.aspx");
        browser.Post("Login$UserName", user, "Login$Password", password, "Login$LoginButton", "Log In");
        return browser;
    }

    public static string NewName()
    {
        return "n" + Guid.NewGuid().ToString("N");
    }

    public void Open(string path)
    {
        Read(client.GetAsync(Site + path).Result);
    }

    public void Post(params string[] fields)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(Html, "<select name=\"(\\w+)\"(?:(?!</select>).)*?selected=\"selected\" value=\"(\\d+)\"", RegexOptions.Singleline))
            form[m.Groups[1].Value] = m.Groups[2].Value;
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        Read(client.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
    }

    public void Click(string row, string link, params string[] fields)
    {
        Match m = Regex.Match(Html, "<tr>(?:(?!</tr>).)*?" + row + "(?:(?!</tr>).)*?__doPostBack\\(&#39;([\\w$]+)&#39;,&#39;([\\w$]*)&#39;\\)\">" + link + "<", RegexOptions.Singleline);
        Assert.True(m.Success, link + " of " + row);
        Post(new[] { "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value }.Concat(fields).ToArray());
    }

    public void Choose(string list, string text)
    {
        Post("__EVENTTARGET", list, list, Regex.Match(Html, "value=\"(\\d+)\">" + text + "<").Groups[1].Value);
    }

    public void Rename(string name, string newName)
    {
        Click(name, "Edit");
        Click(name, "Update", Regex.Match(Html, "value=\"" + name + "\" name=\"([\\w$]+)\"").Groups[1].Value, newName);
    }

    private void Read(HttpResponseMessage response)
    {
        Html = response.Content.ReadAsStringAsync().Result;
        Url = response.RequestMessage.RequestUri.ToString();
    }
}
