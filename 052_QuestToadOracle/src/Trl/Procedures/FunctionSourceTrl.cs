using System;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    /// <summary>
    /// TRL to show the code for a function
    /// </summary>
    public sealed class FunctionSourceTrl : ShowTrl, ITrlSource
    {
        private static readonly Sql listFunctionCode = new Sql(typeof(FunctionSourceTrl), "listFunctionCode",
                                                          "Show function code");

        /// <summary>
        /// :f3 binds the parser's Type, so one query serves whatever object type the path names.
        /// Ordering by LINE rebuilds the source in its original line order.
        /// </summary>
        private static string functionCode =
            @"SELECT   text ""Text"" FROM {0} WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = :f3 ORDER BY LINE";

        /// <summary>
        /// initialize the SQL for this Trl
        /// </summary>
        public static void Init()
        {
            listFunctionCode.Add(string.Format(functionCode, "SYS.DBA_SOURCE"), "Oracle", "8.1", "DBA");
            listFunctionCode.Add(string.Format(functionCode, "SYS.ALL_SOURCE"), "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Constructor for trl to show the code for a function
        /// </summary>
        /// <param name="trl">path for the trl object</param>
        /// <param name="conn">connection for the trl object</param>
        public FunctionSourceTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Global.GetString("Script");
            Description = Global.GetString("Function {0}", Name);
            Sql = listFunctionCode;
            Parameters = new[] { Parser.Schema, Parser.DatabaseObject, Parser.Type };
            QueryDone += CreateScriptTrlQueryDone;
            ShowCallback += BasicScriptControl.CreateControl;
            HelpFile = "TS90.chm";
            HelpTopic = "Script.htm";
        }

        /// <summary>
        /// Handler for QueryDone event
        /// </summary>
        private void CreateScriptTrlQueryDone(object sender, EventArgs e)
        {
            // Prepends CREATE OR REPLACE to the first source line only, turning the stored text
            // into a runnable script. With no rows there is no first line and the table is left
            // untouched.
            var sqlTrl = sender as BaseSqlTrl;
            if (sqlTrl != null && sqlTrl.FastTable.Rows.Count > 0)
            {
                string text = string.Format("CREATE OR REPLACE {0}", (sqlTrl.FastTable.Rows[0]["Text"]).ToString());
                sqlTrl.FastTable.Rows[0]["Text"] = text;
                // Commits the edit, so the rewritten text is not left as a pending change on the
                // row.
                sqlTrl.FastTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Overridden, so the DOV has access to the created table.
        /// </summary>
        /// <param name="sender">event's sender </param>
        /// <param name="args">event's args </param>
        protected override void Done(object sender, EventArgs args)
        {
            base.Done(sender, args);
        }

        /// <summary>
        /// Source Code
        /// </summary>
        public string Source
        {
            get { return BasicScriptControl.GetTextFromTrl(this); }
        }

        public string RecreateSource
        {
            get { return Source; }
        }
    }
}
