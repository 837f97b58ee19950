using System.Text.RegularExpressions;
using Xunit;

public class SiteTests
{
    private static int Rows(Browser browser)
    {
        return Regex.Matches(browser.Html, "<tr>").Count;
    }

    [Fact]
    public void SignInRefusesWrongPasswordAndGuardsMemberPages()
    {
        Browser browser = Browser.SignIn("alice", "wrong");
        Assert.Contains("Your login attempt was not successful.", browser.Html);
        browser.Open("member/solution/Default.aspx");
        Assert.Contains("/Login.aspx", browser.Url);
        Assert.EndsWith("/member/solution/Default.aspx", Browser.SignIn("alice", "alice-pass").Url);
    }

    [Fact]
    public void SolutionsAreAddedRenamedDeletedAndOpenedByTheirOwnerOnly()
    {
        Browser alice = Browser.SignIn("alice", "alice-pass");
        string first = Browser.NewName(), second = Browser.NewName(), renamed = Browser.NewName();
        alice.Post("txtNewSolution", first, "btnAddSolution", "Add Solution");
        alice.Post("txtNewSolution", second, "btnAddSolution", "Add Solution");
        int rows = Rows(alice);
        alice.Post("txtNewSolution", "", "btnAddSolution", "Add Solution");
        Assert.Equal(rows, Rows(alice));
        alice.Rename(first, renamed);
        Assert.DoesNotContain(first, alice.Html);
        alice.Click(second, "Delete");
        Assert.DoesNotContain(second, alice.Html);
        Assert.Contains(renamed, alice.Html);
        Assert.DoesNotContain(renamed, Browser.SignIn("bob", "bob-pass").Html);
        alice.Click(renamed, "Projects");
        Assert.EndsWith("/member/project/Default.aspx", alice.Url);
    }

    [Fact]
    public void ProjectsAreListedByTheirSolutionAddedRenamedDeletedAndOpened()
    {
        Browser alice = Browser.SignIn("alice", "alice-pass");
        string one = Browser.NewName(), other = Browser.NewName(), project = Browser.NewName(), renamed = Browser.NewName();
        alice.Post("txtNewSolution", one, "btnAddSolution", "Add Solution");
        alice.Post("txtNewSolution", other, "btnAddSolution", "Add Solution");
        alice.Click(one, "Projects");
        alice.Post("txtNewProject", project, "btnAddProject", "Add Project");
        Assert.Contains(project, alice.Html);
        alice.Choose("drpSolution", other);
        Assert.DoesNotContain(project, alice.Html);
        alice.Choose("drpSolution", "#All Solutions");
        Assert.Contains(project, alice.Html);
        Assert.Contains("disabled", alice.Html);
        alice.Choose("drpSolution", one);
        int rows = Rows(alice);
        alice.Post("txtNewProject", "", "btnAddProject", "Add Project");
        Assert.Equal(rows, Rows(alice));
        alice.Rename(project, renamed);
        Assert.DoesNotContain(project, alice.Html);
        alice.Click(renamed, "Tasks");
        Assert.EndsWith("/member/task/Default.aspx", alice.Url);
        alice.Open("member/project/Default.aspx");
        alice.Click(renamed, "Delete");
        Assert.DoesNotContain(renamed, alice.Html);
    }
}
