// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;

namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>Runs one statement with positional parameter values; the error it raised is in the result (not thrown).</summary>
        public CommandResult ExecuteStatement(string statement, params object[] parameters)
        {
            try
            {
                using (IDbCommand cmd = Connection.CreateCommand(DbConnection, statement, parameters))
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    var result = new CommandResult(statement, reader.RecordsAffected, null);
                    result.Connection = Connection;
                    if (reader.FieldCount > 0)
                    {
                        var table = new Quest.FastData.FastTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                            table.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
                        while (reader.Read())
                        {
                            var values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            for (int i = 0; i < values.Length; i++) if (values[i] is DBNull) values[i] = null;
                            table.AddRowAccepted(values);
                        }
                        result.Result = table;
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                var result = new CommandResult(statement, -1, ex);
                result.Connection = Connection;
                return result;
            }
        }
    }
}
