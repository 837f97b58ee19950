/*
 * Lists, adds, renames and deletes the signed-in member's solutions, and opens a chosen solution's
 * projects. UserId comes from the membership user when the page is built, and each data-source
 * event adds it to the call's parameters. Page_Load must create the session wrapper before a row
 * command stores the chosen solution.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using AppFreedom.BLL;

public partial class member_solution_Default : System.Web.UI.Page
{
    protected TextBox txtNewSolution;
    protected Button btnAddSolution;
    protected GridView grdSolutions;
    protected ObjectDataSource SolutionDataSource;

    private SessionManager sm;

    /// <summary>
    /// Read when the page object is built, so the page needs a signed-in member.
    /// </summary>
    Guid UserId = (Guid)Membership.GetUser().ProviderUserKey;
    eptSolution.ept_SolutionDataTable dt = new eptSolution.ept_SolutionDataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        this.sm = new SessionManager(this.Session);
    }

    protected void btnAddSolution_Click(object sender, EventArgs e)
    {
        // Empty text skips the call, and a non-positive result keeps the typed text without
        // rebinding.
        if (this.txtNewSolution.Text.Length > 0 && SolutionManager.AddSolution(this.txtNewSolution.Text, UserId) > 0)
        {
            this.txtNewSolution.Text = "";
            this.grdSolutions.DataBind();
        }
    }

    protected void SolutionDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        e.InputParameters["UserId"] = UserId;
    }

    protected void SolutionDataSource_Deleting(object sender, ObjectDataSourceMethodEventArgs e)
    {
        try
        {
            e.InputParameters["UserId"] = UserId;
            // Renames the grid key sln_Id to SolutionId; any exception cancels the operation.
            e.InputParameters["SolutionId"] = e.InputParameters["sln_Id"];
            e.InputParameters.Remove("sln_Id");
        }
        catch
        {
            e.Cancel = true;
        }
    }

    protected void SolutionDataSource_Updating(object sender, ObjectDataSourceMethodEventArgs e)
    {
        try
        {
            e.InputParameters["UserId"] = UserId;
            e.InputParameters["SolutionId"] = e.InputParameters["sln_Id"];
            e.InputParameters.Remove("sln_Id");
            // Likewise, sln_Name becomes SolutionName.
            e.InputParameters["SolutionName"] = e.InputParameters["sln_Name"];
            e.InputParameters.Remove("sln_Name");
        }
        catch
        {
            e.Cancel = true;
        }
    }

    protected void grdSolutions_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "GoToProjects")
        {
            this.sm.SelectedSolutionId = Convert.ToInt32(e.CommandArgument);
            // Passing false lets the current response finish instead of ending it.
            Response.Redirect("~/member/project/Default.aspx", false);
        }
    }
}
