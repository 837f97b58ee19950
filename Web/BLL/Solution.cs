/*
 * Solution loads one of a user's solutions by id and can move a project into it. SolutionManager
 * adds, lists, renames and deletes solutions, returning the list in the typed
 * ept_SolutionDataTable.
 */
using System;
using System.Data;

namespace AppFreedom.BLL;

public class eptSolution : DataSet
{
    /// <summary>
    /// The column names match those in the SELECT, so Load fills them by name.
    /// </summary>
    public class ept_SolutionDataTable : DataTable
    {
        public ept_SolutionDataTable()
        {
            Columns.Add("sln_Id", typeof(int));
            Columns.Add("sln_Name");
        }
    }
}

public class Solution : Record
{
    public Solution(SessionManager sm) : this(sm.SelectedSolutionId, Database.CurrentUserId)
    {
    }

    public Solution(int id, Guid userId) : base("Solution", "sln", id, userId)
    {
    }

    public void AssignProject(int projectId)
    {
        // Sets prj_SolutionId, the column GetProjects and GetTasks filter on, but only for a
        // project the same user owns.
        Database.Scalar("UPDATE Project SET prj_SolutionId = @p0 WHERE prj_Id = @p1 AND prj_UserId = @p2", Id, projectId, userId);
    }
}

public static class SolutionManager
{
    public static int AddSolution(string name, Guid userId)
    {
        // Returns the new id, read back with last_insert_rowid() in the same command.
        return Convert.ToInt32(Database.Scalar("INSERT INTO Solution (sln_Name, sln_UserId) VALUES (@p0, @p1); SELECT last_insert_rowid()", name, userId));
    }

    public static eptSolution.ept_SolutionDataTable GetSolutions(Guid UserId)
    {
        return Database.Fill(new eptSolution.ept_SolutionDataTable(), "SELECT sln_Id, sln_Name FROM Solution WHERE sln_UserId = @p0", UserId);
    }

    public static void UpdateSolution(Guid UserId, int SolutionId, string SolutionName)
    {
        Database.Scalar("UPDATE Solution SET sln_Name = @p2 WHERE sln_UserId = @p0 AND sln_Id = @p1", UserId, SolutionId, SolutionName);
    }

    public static void DeleteSolution(Guid UserId, int SolutionId)
    {
        Database.Scalar("DELETE FROM Solution WHERE sln_UserId = @p0 AND sln_Id = @p1", UserId, SolutionId);
    }
}
