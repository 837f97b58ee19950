/*
 * Keeps the chosen solution, project and task ids in session state. Convert.ToInt32 turns a
 * never-set key's null into 0, which the list queries treat as no filter.
 */
using System;
using System.Web.SessionState;

namespace AppFreedom.BLL;

public class SessionManager(HttpSessionState session)
{
    public int SelectedSolutionId
    {
        get { return Convert.ToInt32(session["SelectedSolutionId"]); }
        set { session["SelectedSolutionId"] = value; }
    }

    public int SelectedProjectId
    {
        get { return Convert.ToInt32(session["SelectedProjectId"]); }
        set { session["SelectedProjectId"] = value; }
    }

    public int SelectedTaskId
    {
        get { return Convert.ToInt32(session["SelectedTaskId"]); }
        set { session["SelectedTaskId"] = value; }
    }
}
