/*
 * Lists a member's tasks, filtered by solution and project drop-downs, and sends the user to
 * EditTask.aspx to add a task or open one. The chosen solution, project and task ids are kept in a
 * SessionManager built on each load, so the drop-downs can restore their choice after binding and
 * the edit page can read them. Each data source event passes in the current member's id, and
 * update and delete also rename the grid's column-named keys to the names the method expects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.Linq;

using AppFreedom.BLL;

public partial class member_task_Default : System.Web.UI.Page
{
    protected DropDownList drpSolution;
    protected DropDownList drpProject;
    protected Button btnAddTask;
    protected GridView grdTasks;

    /// <summary>
    /// Read once, when the page object is created, from the logged-in member's provider key, before
    /// any event handler runs.
    /// </summary>
    Guid UserId = (Guid)Membership.GetUser().ProviderUserKey;
    private SessionManager sm;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Built on every request because all later handlers read and write the selection through
        // sm, and they run after Load.
        this.sm = new SessionManager(this.Session);
        
    }
    protected void SolutionDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        e.InputParameters["UserID"] = UserId;
        
        
    }
    protected void drpSolution_DataBound(object sender, EventArgs e)
    {
        // Inserted after binding so a rebind doesn't drop it; its value 0 means no filter, which
        // the > 0 check below skips.
        drpSolution.Items.Insert(0, new ListItem("#All Solutions", "0"));

        if (sm.SelectedSolutionId > 0)
        {
            // Null when the stored id is no longer among the bound items, leaving the inserted
            // first item selected.
            ListItem selectedItem = drpSolution.Items.FindByValue(sm.SelectedSolutionId.ToString());
            if (selectedItem != null)
            {
                selectedItem.Selected = true;
            }
        }
        
    }
    protected void drpSolution_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Picking the "All" item stores 0, which later disables Add Task in btnAddTask_PreRender.
        sm.SelectedSolutionId = Convert.ToInt32(drpSolution.SelectedValue);
    }

    protected void ProjectDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        try
        {
            e.InputParameters["UserID"] = UserId;
        }
        catch { e.Cancel = true; }
        
        
    }
    protected void btnAddTask_Click(object sender, EventArgs e)
    {
        sm.SelectedSolutionId = Convert.ToInt32(drpSolution.SelectedValue);
        sm.SelectedProjectId = Convert.ToInt32(drpProject.SelectedValue);
        // Clears any task id left from an earlier OpenTask before the edit page is shown.
        sm.SelectedTaskId = -1;
        Response.Redirect("~/member/task/EditTask.aspx", false);
    }
    protected void TaskDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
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
    protected void drpProject_DataBound(object sender, EventArgs e)
    {
        drpProject.Items.Insert(0, new ListItem("#All Projects", "0"));

        if (sm.SelectedProjectId > 0)
        {
            ListItem selectedItem = drpProject.Items.FindByValue(sm.SelectedProjectId.ToString());
            if (selectedItem != null)
            {
                selectedItem.Selected = true;
            }
        }
    }
    protected void drpProject_SelectedIndexChanged(object sender, EventArgs e)
    {
        sm.SelectedProjectId = Convert.ToInt32(drpProject.SelectedValue);
    }
    protected void btnAddTask_PreRender(object sender, EventArgs e)
    {
        // Runs in PreRender, after SelectedIndexChanged in the same postback, so it sees the
        // project just chosen; only a specific project enables adding.
        if (sm.SelectedProjectId > 0)
        {
            btnAddTask.Enabled = true;

        }
        else
        {
            btnAddTask.Enabled = false;

        }
    }
    protected void TaskDataSource_Updating(object sender, ObjectDataSourceMethodEventArgs e)
    {
        //when updating the task, we must change the parameters because of conflict with the table name tskxxxx
        try
        {
            
            e.InputParameters["UserId"] = UserId;
            // Copied and then removed so the method gets only TaskID, for example tsk_Id 5 becomes
            // TaskID 5; any failure cancels the update.
            e.InputParameters["TaskID"] = e.InputParameters["tsk_Id"];
            e.InputParameters.Remove("tsk_Id");
            e.InputParameters["TaskName"] = e.InputParameters["tsk_Name"];
            e.InputParameters.Remove("tsk_Name");
        }
        catch
        {
            e.Cancel = true;
        }
    }
    protected void TaskDataSource_Deleting(object sender, ObjectDataSourceMethodEventArgs e)
    {
        try
        {
            
            e.InputParameters["UserID"] = UserId;
            e.InputParameters["TaskID"] = e.InputParameters["tsk_Id"];
            e.InputParameters.Remove("tsk_Id");

        }
        catch
        {
            e.Cancel = true;
        }
    }
    protected void grdTasks_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "OpenTask")
        {
            // CommandArgument carries the row's task id, which the edit page reads from the
            // session after the redirect.
            sm.SelectedTaskId = Convert.ToInt32(e.CommandArgument);
            Response.Redirect("~/member/task/EditTask.aspx",false);
        }
       
    }
}
