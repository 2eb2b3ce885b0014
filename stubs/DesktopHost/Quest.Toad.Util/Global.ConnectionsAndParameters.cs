// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Quest.Toad.Db;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        private static readonly Regex bindVariable = new Regex(@"(?<![\w:]):([A-Za-z_]\w*)");

        /// <summary>The connections open in the desktop program.</summary>
        public static IList<Connection> Connections { get { return Quest.Toad.ConnectionManager.ConnectionFacade.OpenConnections; } }

        /// <summary>The open connections shown in the connection manager.</summary>
        public static IEnumerable<Connection> VisibleConnections
        {
            get { return Connections.Where(c => c.ConnectOptions == null || c.ConnectOptions.Visible).ToList(); }
        }

        /// <summary>Runs the function on the UI thread (directly when there is none or it is this one).</summary>
        public static T InvokeOrDirectly<T>(Func<T> function, object priority = null)
        {
            var form = MainForm as System.Windows.Forms.Control;
            if (form != null && form.IsHandleCreated && form.InvokeRequired) return (T)form.Invoke(function);
            return function();
        }

        /// <summary>The bind variables (:name) of a statement with the values given in advance (null where none is).</summary>
        public static StatementParameter[] StatementParameters(IConnection connection, string sql, PredefinedParameterCollection predefined)
        {
            var result = new List<StatementParameter>();
            foreach (Match m in bindVariable.Matches(sql ?? string.Empty))
            {
                string name = m.Groups[1].Value;
                if (result.Exists(p => p.ParameterName == name)) continue;
                IDataParameter given = predefined == null ? null : predefined[name];
                result.Add(new StatementParameter(name, given == null ? null : given.Value));
            }
            return result.ToArray();
        }

        /// <summary>The bind variables table (Name, DataTypeString, Value, Context) of parameters.</summary>
        public static DataTable ParametersToBindVariablesTable(IDataParameter[] parameters)
        {
            DataTable table = BindVariables.Filtered(null, parameters ?? new IDataParameter[0]);
            if (!table.Columns.Contains("Context")) table.Columns.Add("Context", typeof(object));
            return table;
        }

        /// <summary>Sets the parameter editor up as the bind-variable editor of statements.</summary>
        public static void FormatParametersControl(ParameterControl control)
        {
            control.DirectionVisible = false;
            control.EditableDirection = false;
        }

        /// <summary>Runs a program to its end with the given input; its output and error text come back. Returns its exit code.</summary>
        public static int RunProcessUntilExit(ProcessStartInfo startInfo, string stdIn, out string stdOut, out string stdErr)
        {
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardInput = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                if (!string.IsNullOrEmpty(stdIn)) process.StandardInput.Write(stdIn);
                process.StandardInput.Close();
                stdOut = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                stdErr = error.Result;
                return process.ExitCode;
            }
        }
    }
}
