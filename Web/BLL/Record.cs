/*
 * Base for Project, Solution and Task: the constructor keeps the id and owner, then reads the
 * row's name from the given table, matching both.
 */
using System;

namespace AppFreedom.BLL;

public abstract class Record
{
    protected Guid userId;

    protected Record()
    {
    }

    protected Record(string table, string prefix, int id, Guid userId)
    {
        Id = id;
        this.userId = userId;
        Name = Convert.ToString(Database.Scalar($"SELECT {prefix}_Name FROM {table} WHERE {prefix}_Id = @p0 AND {prefix}_UserId = @p1", id, userId));
    }

    public int Id { get; private set; }

    public string Name { get; protected set; }
}
