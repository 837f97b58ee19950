/*
 * Runs parameterised SQL for the business classes. Each Fill or Scalar call opens its own
 * connection from the "AppFreedom" connection string and provider, then closes it. The first open
 * in the application domain runs App_Data/schema.sql before anything else. Arguments bind in order
 * as @p0, @p1 and so on.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Web;
using System.Web.Security;

namespace AppFreedom.BLL;

internal static class Database
{
    /// <summary>
    /// Static, so the schema script runs once per application domain rather than once per
    /// connection.
    /// </summary>
    private static bool schemaMade;

    internal static Guid CurrentUserId
    {
        // The signed-in member's provider key, used as the owner id that the queries filter on.
        get { return (Guid)Membership.GetUser().ProviderUserKey; }
    }

    internal static T Fill<T>(T table, string sql, params object[] args) where T : DataTable
    {
        using (DbConnection connection = Open())
            table.Load(Command(connection, sql, args).ExecuteReader());
        return table;
    }

    internal static object Scalar(string sql, params object[] args)
    {
        using (DbConnection connection = Open())
            return Command(connection, sql, args).ExecuteScalar();
    }

    private static DbConnection Open()
    {
        ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["AppFreedom"];
        DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
        connection.ConnectionString = settings.ConnectionString;
        connection.Open();
        if (!schemaMade)
        {
            Command(connection, File.ReadAllText(HttpRuntime.AppDomainAppPath + "App_Data/schema.sql")).ExecuteNonQuery();
            schemaMade = true;
        }
        return connection;
    }

    private static DbCommand Command(DbConnection connection, string sql, params object[] args)
    {
        DbCommand command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < args.Length; i++)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + i;
            parameter.Value = args[i];
            command.Parameters.Add(parameter);
        }
        return command;
    }
}
