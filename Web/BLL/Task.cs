/*
 * Task loads one of a user's tasks, reaches its project and that project's solution, renames
 * itself and adds dated comments. TaskManager adds, lists, renames and deletes tasks and reads a
 * task's comments ordered by comment id. Listing filters by solution and project, where 0 means no
 * filter.
 */
using System;
using System.Data;

namespace AppFreedom.BLL;

public class Task : Record
{
    /// <summary>
    /// Leaves Id at 0 and Name unset, without running any query.
    /// </summary>
    public Task()
    {
    }

    public Task(SessionManager sm) : this(sm.SelectedTaskId, Database.CurrentUserId)
    {
    }

    internal Task(int id, Guid userId) : base("Task", "tsk", id, userId)
    {
    }

    public Project Project
    {
        get { return new Project(Convert.ToInt32(Database.Scalar("SELECT tsk_ProjectId FROM Task WHERE tsk_Id = @p0", Id)), userId); }
    }

    public Solution Solution
    {
        // Reaches the solution through the task's project row.
        get { return new Solution(Convert.ToInt32(Database.Scalar("SELECT prj_SolutionId FROM Task JOIN Project ON prj_Id = tsk_ProjectId WHERE tsk_Id = @p0", Id)), userId); }
    }

    public void Update(string name)
    {
        TaskManager.UpdateTask(userId, Id, name);
        // Keeps Name in step with the row without reloading it.
        Name = name;
    }

    public void CommentAdd(string text)
    {
        // Empty text adds no row, which EditTaskPage's AssertAddsNothing check depends on.
        if (text.Length > 0)
            Database.Scalar("INSERT INTO Comment (cmt_TaskId, cmt_UserId, cmt_Text, cmt_Date) VALUES (@p0, @p1, @p2, @p3)", Id, userId, text, DateTime.Now);
    }
}

public static class TaskManager
{
    public static Task AddTask(string name, Guid userId)
    {
        return new Task(Convert.ToInt32(Database.Scalar("INSERT INTO Task (tsk_Name, tsk_UserId) VALUES (@p0, @p1); SELECT last_insert_rowid()", name, userId)), userId);
    }

    public static DataTable GetTasks(Guid UserID, int SolutionID, int ProjectID)
    {
        // The LEFT JOIN keeps tasks with no project when both filters are 0. A nonzero SolutionID
        // drops those tasks, because their prj_SolutionId is null.
        return Database.Fill(new DataTable(), "SELECT tsk_Id, tsk_Name FROM Task LEFT JOIN Project ON prj_Id = tsk_ProjectId WHERE tsk_UserId = @p0 AND (@p1 = 0 OR prj_SolutionId = @p1) AND (@p2 = 0 OR tsk_ProjectId = @p2)", UserID, SolutionID, ProjectID);
    }

    public static void UpdateTask(Guid UserId, int TaskID, string TaskName)
    {
        Database.Scalar("UPDATE Task SET tsk_Name = @p2 WHERE tsk_UserId = @p0 AND tsk_Id = @p1", UserId, TaskID, TaskName);
    }

    public static void DeleteTask(Guid UserID, int TaskID)
    {
        Database.Scalar("DELETE FROM Task WHERE tsk_UserId = @p0 AND tsk_Id = @p1", UserID, TaskID);
    }

    public static DataTable GetComments(int TaskID, Guid UserID)
    {
        return Database.Fill(new DataTable(), "SELECT cmt_Text, cmt_Date FROM Comment WHERE cmt_TaskId = @p0 AND cmt_UserId = @p1 ORDER BY cmt_Id", TaskID, UserID);
    }
}
