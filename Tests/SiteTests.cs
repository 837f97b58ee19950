/*
 * End-to-end tests drive the running site over HTTP as signed-in users. Browser keeps the last
 * response's Html and Url. Post copies that page's hidden "__" fields, overlays the given
 * name/value pairs and posts back to the same Url. Click, Choose and Rename find postback links,
 * list options and edit boxes in the Html, then call Post. Every step therefore depends on the
 * page loaded just before it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class SiteTests
{
    /// <summary>
    /// xUnit makes a new SiteTests for each test, so each test signs alice in afresh and starts on
    /// the page her sign-in lands on.
    /// </summary>
    private readonly Browser alice = Browser.SignIn("alice", "alice-pass");
    /// <summary>
    /// Each name is "n" plus 32 hex digits, so it is unique per run. It holds only letters and
    /// digits, so it can go into Browser's regexes without escaping.
    /// </summary>
    private readonly string solution = NewName(), otherSolution = NewName(), project = NewName(), otherProject = NewName(), task = NewName(), otherTask = NewName(), renamed = NewName(), comment = NewName(), otherComment = NewName();

    [Fact]
    public void SignIn()
    {
        // A wrong password leaves the login page showing its failure text, and without a sign-in a
        // member page redirects to Login.aspx.
        Browser browser = Browser.SignIn("alice", "wrong");
        Assert.Contains("not successful", browser.Html);
        browser.Open("member/solution/Default.aspx");
        Assert.Contains("/Login.aspx", browser.Url);
        Assert.EndsWith("solution/Default.aspx", alice.Url);
    }

    [Fact]
    public void SolutionsPage()
    {
        alice.Post("txtNewSolution", solution, "btnAddSolution", "");
        alice.Post("txtNewSolution", otherSolution, "btnAddSolution", "");
        AssertAddsNothing("txtNewSolution", "btnAddSolution");
        alice.Rename(solution, renamed);
        alice.Click(otherSolution, "Delete");
        Assert.DoesNotContain(otherSolution, alice.Html);
        Assert.DoesNotContain(renamed, Browser.SignIn("bob", "bob-pass").Html);
        alice.Click(renamed, "Projects");
        Assert.EndsWith("project/Default.aspx", alice.Url);
    }

    [Fact]
    public void ProjectsPage()
    {
        AddProject(otherSolution, otherProject);
        AddProject(solution, project);
        alice.Rename(project, renamed);
        AssertAddsNothing("txtNewProject", "btnAddProject");
        // Picking the other solution filters the list to that solution's projects, which hides the
        // renamed one; "#All Solutions" is the option text for no filter.
        alice.Choose("drpSolution", otherSolution);
        Assert.DoesNotContain(renamed, alice.Html);
        alice.Choose("drpSolution", "#All Solutions");
        Assert.Contains("disabled", alice.Html);
        alice.Click(renamed, "Delete");
        Assert.DoesNotContain(renamed, alice.Html);
        alice.Click(otherProject, "Tasks");
        Assert.EndsWith("task/Default.aspx", alice.Url);
    }

    [Fact]
    public void TasksPage()
    {
        AddProject(solution, project);
        alice.Click(project, "Tasks");
        AddTask(task, "");
        AddProject(otherSolution, otherProject);
        alice.Click(otherProject, "Tasks");
        Assert.Matches("selected\" value=\"\\d+\">" + otherProject, alice.Html);
        AddTask(otherTask, "");
        // The solution list still holds otherSolution, chosen inside AddProject, so listing all
        // projects still hides task, which belongs to solution.
        alice.Choose("drpProject", "#All Projects");
        Assert.Contains("disabled", alice.Html);
        Assert.DoesNotContain(task, alice.Html);
        alice.Choose("drpSolution", "#All Solutions");
        alice.Choose("drpProject", otherProject);
        Assert.DoesNotContain(task, alice.Html);
        alice.Rename(otherTask, renamed);
        alice.Click(renamed, "Delete");
        Assert.DoesNotContain(renamed, alice.Html);
        alice.Choose("drpProject", project);
        alice.Click(task, "Open");
        Assert.EndsWith("EditTask.aspx", alice.Url);
    }

    [Fact]
    public void EditTaskPage()
    {
        AddProject(solution, project);
        alice.Click(project, "Tasks");
        AddTask(task, comment);
        alice.Click(task, "Open");
        // (?s) lets .* cross line breaks, so the page only has to show the solution name somewhere
        // before the project name.
        Assert.Matches("(?s)>" + solution + "<.*>" + project + "<", alice.Html);
        alice.Post("txtName", renamed, "txtComment", otherComment, "btnSave", "");
        Assert.Matches("(?s)" + comment + "</td>.*" + otherComment + "</td>", alice.Html);
        AssertAddsNothing("txtComment", "btnSave");
    }

    private static string NewName()
    {
        return "n" + Guid.NewGuid().ToString("N");
    }

    private void AssertAddsNothing(string field, string button)
    {
        // Counts "<tr>" tags before and after posting an empty value with the button, so any row
        // the empty input created would raise the count.
        int rows = Regex.Matches(alice.Html, "<tr>").Count;
        alice.Post(field, "", button, "");
        Assert.Equal(rows, Regex.Matches(alice.Html, "<tr>").Count);
    }

    private void AddProject(string solution, string project)
    {
        alice.Open("member/solution/Default.aspx");
        alice.Post("txtNewSolution", solution, "btnAddSolution", "");
        alice.Click(solution, "Projects");
        alice.Post("txtNewProject", project, "btnAddProject", "");
    }

    private void AddTask(string task, string comment)
    {
        alice.Post("btnAddTask", "");
        alice.Post("txtName", task, "txtComment", comment, "btnSave", "");
        alice.Open("member/task/Default.aspx");
    }
}

public class Browser
{
    /// <summary>
    /// The default handler keeps cookies and follows redirects, so the sign-in cookie goes with
    /// later requests and Url ends on the landing page.
    /// </summary>
    private readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    public string Html { get; private set; }

    public string Url { get; private set; }

    public static Browser SignIn(string user, string password)
    {
        Browser browser = new Browser();
        browser.Open("Login.aspx");
        browser.Post("Login$UserName", user, "Login$Password", password, "Login$LoginButton", "");
        return browser;
    }

    public void Open(string path)
    {
        Read(client.GetAsync(path).Result);
    }

    public void Post(params string[] fields)
    {
        // Copies every input whose name starts with "__", such as __VIEWSTATE, which WebForms
        // postbacks need. Other inputs are not carried over, so callers pass them in fields, where
        // a pair also overrides a copied value.
        var form = Regex.Matches(Html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        Read(client.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
    }

    public void Click(string row, string link, params string[] fields)
    {
        // The lazy .*? runs from the row text to the nearest __doPostBack link with this link
        // text. Because . stops at line breaks, both must sit on one line. &#39; is the encoded
        // quote around the event target and argument.
        Match m = Regex.Match(Html, row + ".*?__doPostBack\\(&#39;([\\w$]+)&#39;,&#39;([\\w$]*)&#39;\\)\">" + link + "<");
        Assert.True(m.Success, link);
        Post(new[] { "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value }.Concat(fields).ToArray());
    }

    public void Choose(string list, string text)
    {
        // Takes the digits of the option with this text, so value="7">name< gives 7, and posts
        // that value under the list's name with the list as event target. If no option matches, an
        // empty value is sent.
        Post("__EVENTTARGET", list, list, Regex.Match(Html, "(\\d+)\">" + text + "<").Groups[1].Value);
    }

    public void Rename(string name, string newName)
    {
        Click(name, "Edit");
        // After Edit, the row shows a box whose value is name. newName is sent under that box's
        // name attribute while Update is clicked on the same row.
        Click(name, "Update", Regex.Match(Html, name + "\" name=\"([\\w$]+)").Groups[1].Value, newName);
    }

    private void Read(HttpResponseMessage response)
    {
        Html = response.Content.ReadAsStringAsync().Result;
        // The URI of the final request, after any redirect, is where the next Post goes.
        Url = response.RequestMessage.RequestUri.ToString();
    }
}
