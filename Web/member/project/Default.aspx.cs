/*
 * An ASP.NET page where the signed-in member lists, adds, edits and deletes projects, filtered by
 * a solution picked in a drop-down. The picked solution and project ids live in session through a
 * SessionManager built on each load, so the later event handlers read and write them. The data
 * source events add the member's user id and rename the grid's parameters before the data methods
 * run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using AppFreedom.BLL;

public partial class member_project_Default : System.Web.UI.Page
{
    protected DropDownList drpSolution;
    protected TextBox txtNewProject;
    protected Button btnAddProject;
    protected GridView grdProjects;

    /// <summary>
    /// A field initializer, so it runs when the page object is built and needs a current membership
    /// user.
    /// </summary>
    Guid UserId = (Guid)Membership.GetUser().ProviderUserKey;
    SessionManager sm;

    protected void Page_Load(object sender, EventArgs e)
    {
        sm = new SessionManager(Session);
    }

    protected void btnAddProject_Click(object sender, EventArgs e)
    {
        // A selected solution of 0 means "#All Solutions", so a project can only be added under a
        // specific solution.
        if (txtNewProject.Text.Length > 0 && sm.SelectedSolutionId > 0)
        {
            Project p = ProjectManager.AddProject(txtNewProject.Text, UserId);

            // The project is assigned and the grid rebound only when the add returned a positive
            // id.
            if (p.Id > 0)
            {
                Solution s = new Solution(sm.SelectedSolutionId, UserId);
                s.AssignProject(p.Id);
                txtNewProject.Text = "";
                grdProjects.DataBind();
            }
        }

    }

    protected void SolutionDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        e.InputParameters["UserID"] = UserId;
    }

    protected void drpSolution_DataBound(object sender, EventArgs e)
    {
        // The placeholder is inserted after binding so the rebind does not drop it, and its value
        // 0 means no filter.
        drpSolution.Items.Insert(0, new ListItem("#All Solutions", "0"));

        if (sm.SelectedSolutionId > 0)
        {
            ListItem selectedItem = drpSolution.Items.FindByValue(sm.SelectedSolutionId.ToString());
            // A solution in session that is no longer in the list leaves the default item
            // selected.
            if (selectedItem != null)
                selectedItem.Selected = true;
        }
    }
    protected void ProjectDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        try
        {
            e.InputParameters["UserID"] = UserId;
        }
        catch
        {
            e.Cancel = true;
        }
    }

    protected void drpSolution_SelectedIndexChanged(object sender, EventArgs e)
    {
        sm.SelectedSolutionId = Convert.ToInt32(drpSolution.SelectedValue);
    }
    protected void btnAddProject_PreRender(object sender, EventArgs e)
    {
        // PreRender runs after the click and change handlers, so the button follows the latest
        // selection.
        if (sm.SelectedSolutionId > 0)
            btnAddProject.Enabled = true;
        else
            btnAddProject.Enabled = false;
    }
    protected void ProjectDataSource_Deleting(object sender, ObjectDataSourceMethodEventArgs e)
    {
        try
        {
            e.InputParameters["UserID"] = UserId;
            // The grid sends the key as original_prj_Id; the key is renamed so the parameter names
            // match the data method.
            e.InputParameters["ProjectID"] = e.InputParameters["original_prj_Id"];
            e.InputParameters.Remove("original_prj_Id");
        }
        catch
        {
            e.Cancel = true;
        }
    }
    protected void ProjectDataSource_Updating(object sender, ObjectDataSourceMethodEventArgs e)
    {
        try
        {
            e.InputParameters["UserId"] = UserId;
            e.InputParameters["ProjectID"] = e.InputParameters["original_prj_Id"];
            e.InputParameters.Remove("original_prj_Id");
            e.InputParameters["ProjectName"] = e.InputParameters["prj_Name"];
            e.InputParameters.Remove("prj_Name");
        }
        catch
        {
            e.Cancel = true;
        }
    }
    protected void grdProjects_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "GoToTasks")
        {
            // The project id is saved in session before the redirect so the task page can read it.
            sm.SelectedProjectId = Convert.ToInt32(e.CommandArgument);
            Response.Redirect("~/member/task/Default.aspx", false);
        }
    }
}
