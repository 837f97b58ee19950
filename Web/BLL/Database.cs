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
    private static bool schemaMade;

    internal static Guid CurrentUserId
    {
        get { return (Guid)Membership.GetUser().ProviderUserKey; }
    }

    internal static T Fill<T>(T table, string sql, params object[] args) where T : DataTable
    {
        return Run(command =>
        {
            using (DbDataReader reader = command.ExecuteReader())
                table.Load(reader);
            return table;
        }, sql, args);
    }

    internal static object Scalar(string sql, params object[] args)
    {
        return Run(command => command.ExecuteScalar(), sql, args);
    }

    private static T Run<T>(Func<DbCommand, T> action, string sql, object[] args)
    {
        ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["AppFreedom"];
        using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
        {
            connection.ConnectionString = settings.ConnectionString;
            connection.Open();
            DbCommand command = connection.CreateCommand();
            if (!schemaMade)
            {
                command.CommandText = File.ReadAllText(HttpRuntime.AppDomainAppPath + "App_Data/schema.sql");
                command.ExecuteNonQuery();
                schemaMade = true;
            }
            command.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = args[i];
                command.Parameters.Add(parameter);
            }
            return action(command);
        }
    }
}
