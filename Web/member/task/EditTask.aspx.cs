/*
 * Edits the task whose id is in the session, or creates a new one when no positive id is set.
 * Page_Load rebuilds the session wrapper on every request, and fills the solution, project and
 * name on the first load only. Saving either updates the task or adds it, records its id in the
 * session and assigns it to the project. It then adds the comment and rebinds the comment grid,
 * whose data source reads the task and user ids from the same page state.
 */
using System;
using System.Web.Security;

using AppFreedom.BLL;

public class member_task_EditTask : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    
    protected global::System.Web.UI.WebControls.TextBox txtName;
    
    protected global::System.Web.UI.WebControls.Label labSolution;
    
    protected global::System.Web.UI.WebControls.Label labProject;
    
    protected global::System.Web.UI.WebControls.DropDownList drpAssignedTo;
    
    protected global::System.Web.UI.WebControls.DropDownList drpStatus;
    
    protected global::System.Web.UI.WebControls.TextBox txtComment;
    
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    protected global::System.Web.UI.WebControls.GridView grdComments;
    
    protected global::System.Web.UI.WebControls.ObjectDataSource CommentDataSource;
    
    private SessionManager sm;
    
    private Task mTask;
    
    private Solution mSolution;
    
    private Project mProject;
    
    /// <summary>
    /// Read from the membership provider's key each time the page object is built, so every request
    /// gets the current user.
    /// </summary>
    private Guid mUserId = (Guid)Membership.GetUser().ProviderUserKey;
    
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Fields don't survive a postback, so this runs on every request; the click and selecting
        // handlers depend on sm being set here first.
        sm = new SessionManager(Session);
        if (!this.IsPostBack)
        {
            if (sm.SelectedTaskId > 0)
            {
                this.Page.Title = "Edit Task";
                mTask = new Task(sm);
                mSolution = mTask.Solution;
                mProject = mTask.Project;
            }
            else
            {
                this.Page.Title = "New Task";
                mTask = new Task();
                mSolution = new Solution(sm);
                mProject = new Project(sm);
            }
            labSolution.Text = mSolution.Name;
            labProject.Text = mProject.Name;
            txtName.Text = mTask.Name;
        }
    }
    
    protected void btnSave_Click(object sender, System.EventArgs e)
    {
        if (sm.SelectedTaskId > 0)
        {
            // Rebuilt from the session because the mTask loaded on the first request is gone after
            // the postback.
            mTask = new Task(sm);
            mTask.Update(txtName.Text);
        }
        else
        {
            mTask = TaskManager.AddTask(txtName.Text, mUserId);
            // Storing the new id makes later saves update this task rather than add another, and
            // gives the comment query its TaskID.
            sm.SelectedTaskId = mTask.Id;
            mProject = new Project(sm);
            mProject.AssignTask(mTask.Id);
        }
        mTask.CommentAdd(txtComment.Text);
        // Rebinding makes the data source select again, which runs CommentDataSource_Selecting.
        this.grdComments.DataBind();
    }
    
    protected void CommentDataSource_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
    {
        try
        {
            e.InputParameters["TaskID"] = sm.SelectedTaskId;
            e.InputParameters["UserID"] = mUserId;
        }
        catch
        {
            // Any exception while filling the parameters cancels the select rather than letting it
            // propagate.
            e.Cancel = true;
        }
    }
}
