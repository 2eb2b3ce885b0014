// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>Raised for each statement a background run has executed.</summary>
        public event ScriptEngineEventHandler CommandExecuted;

        /// <summary>Whether the user cancelled the run.</summary>
        public bool IsCancelled { get; private set; }

        /// <summary>Stops a background run after the statement it is executing.</summary>
        public void Cancel()
        {
            IsCancelled = true;
        }

        /// <summary>
        /// Runs the script with parameters: a statement with '?' markers gets the parameters bound in
        /// order; output parameters come back in the result's OutputParameters.
        /// </summary>
        public CommandResultCollection ExecuteScript(string script, params IDataParameter[] parameters)
        {
            var results = new CommandResultCollection();
            foreach (string statement in Split(script))
            {
                if (IsCancelled) break;
                CommandResult result = RunStatement(statement, parameters);
                results.Add(result);
                if (result.Exception != null && StopOnError) break;
            }
            return results;
        }

        /// <summary>
        /// Runs the script on a worker thread; CommandExecuted is raised for each statement and
        /// ExecutionFinished at the end, both on the caller's synchronization context (the UI thread).
        /// </summary>
        public void BackgroundExecuteScript(string script, object[] parameters)
        {
            IDataParameter[] dataParameters = parameters == null ? new IDataParameter[0] : parameters.OfType<IDataParameter>().ToArray();
            SynchronizationContext context = SynchronizationContext.Current;
            Action<Action> post = a => { if (context != null) context.Post(_ => a(), null); else a(); };
            IsCancelled = false;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Exception error = null;
                try
                {
                    foreach (string statement in Split(script))
                    {
                        if (IsCancelled) break;
                        CommandResult result = RunStatement(statement, dataParameters);
                        post(() => CommandExecuted?.Invoke(this, new ScriptEngineEventArgs(result)));
                        if (result.Exception != null && StopOnError) { error = result.Exception; break; }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                post(() => OnExecutionFinished(error));
            });
        }

        private CommandResult RunStatement(string statement, IDataParameter[] parameters)
        {
            try
            {
                using (IDbCommand cmd = DbConnection.CreateCommand())
                {
                    cmd.CommandText = statement;
                    var bound = new List<IDataParameter>();
                    if (parameters != null && statement.IndexOf('?') >= 0)
                    {
                        foreach (IDataParameter p in parameters)
                        {
                            cmd.Parameters.Add(p);
                            bound.Add(p);
                        }
                    }
                    CommandResult result;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        result = new CommandResult(statement, reader.RecordsAffected, null) { Command = statement };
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
                    }
                    cmd.Parameters.Clear();
                    IDataParameter[] outputs = bound.Where(p => p.Direction != ParameterDirection.Input).ToArray();
                    if (outputs.Length > 0) result.OutputParameters = outputs;
                    return result;
                }
            }
            catch (Exception ex)
            {
                return new CommandResult(statement, -1, ex) { Command = statement };
            }
        }
    }
}
