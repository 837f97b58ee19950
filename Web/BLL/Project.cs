/*
 * Project loads one of a user's projects by id and can move a task into it. ProjectManager adds,
 * lists, renames and deletes projects. Reads, updates and deletes all match the owner's user id.
 */
using System;
using System.Data;

namespace AppFreedom.BLL;

public class Project : Record
{
    /// <summary>
    /// Loads the project selected in the session for the signed-in user.
    /// </summary>
    public Project(SessionManager sm) : this(sm.SelectedProjectId, Database.CurrentUserId)
    {
    }

    internal Project(int id, Guid userId) : base("Project", "prj", id, userId)
    {
    }

    public void AssignTask(int taskId)
    {
        Database.Scalar("UPDATE Task SET tsk_ProjectId = @p0 WHERE tsk_Id = @p1 AND tsk_UserId = @p2", Id, taskId, userId);
    }
}

public static class ProjectManager
{
    public static Project AddProject(string name, Guid userId)
    {
        // INSERT and SELECT last_insert_rowid() share one command on one connection, which that
        // function needs in order to return the new row's id.
        return new Project(Convert.ToInt32(Database.Scalar("INSERT INTO Project (prj_Name, prj_UserId) VALUES (@p0, @p1); SELECT last_insert_rowid()", name, userId)), userId);
    }

    public static DataTable GetProjects(Guid UserID, int SolutionID)
    {
        // A SolutionID of 0, which is what an unset session value reads as, lists all of the
        // user's projects.
        return Database.Fill(new DataTable(), "SELECT prj_Id, prj_Name FROM Project WHERE prj_UserId = @p0 AND (@p1 = 0 OR prj_SolutionId = @p1)", UserID, SolutionID);
    }

    public static void UpdateProject(Guid UserId, int ProjectID, string ProjectName)
    {
        Database.Scalar("UPDATE Project SET prj_Name = @p2 WHERE prj_UserId = @p0 AND prj_Id = @p1", UserId, ProjectID, ProjectName);
    }

    public static void DeleteProject(Guid UserID, int ProjectID)
    {
        Database.Scalar("DELETE FROM Project WHERE prj_UserId = @p0 AND prj_Id = @p1", UserID, ProjectID);
    }
}
