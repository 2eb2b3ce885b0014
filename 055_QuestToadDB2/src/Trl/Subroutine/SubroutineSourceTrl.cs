/*
 * Fetches and shows the source text of one routine. The constructor picks a catalog query and its
 * parameters from the connection type; on z/OS it also uses the parsed object type, the server
 * version and the Extra values. Done folds a multi-row z/OS result into a single TEXT value. Show
 * hands this node to an ObjectScriptViewControl. Init must run first, since the constructor copies
 * the static Sql fields that Init fills.
 */
using System;
using System.Windows.Forms;
using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    public sealed class SubroutineSourceTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
    {
        private static Sql sqlSubroutineSource;
        static Sql sqlZOSFunctionSource;
        static Sql sqlZOSProcedureSource;
        static Sql sqlZOSNativeSQLProcedureSource;

        public static void Init()
        {
            // LUW has one query, keyed on schema and specific name. z/OS has separate queries for
            // functions, for procedures and, tagged with version 9.0, for native SQL procedures.
            sqlSubroutineSource = new Sql(typeof(SubroutineSourceTrl),
                "ShowSubroutineSource",
                "Show Subroutine Source",
                strSubroutineSource,
                "DB2", "8.1");

            sqlZOSFunctionSource = new Sql(typeof(SubroutineSourceTrl),
                "ShowFunctionSource",
                "Show Function Source",
                strFunctionSource_ZOS,
                "DB2ZOS", "8.1");
            sqlZOSProcedureSource = new Sql(typeof(SubroutineSourceTrl),
                "ShowProcedureSource",
                "Show Procedure Source",
                strProcedureSource_ZOS,
                "DB2ZOS", "8.1");
            sqlZOSNativeSQLProcedureSource = new Sql(typeof(SubroutineSourceTrl),
               "ShowNativeSQLProcedureSource",
               "Show Native SQL Procedure Source",
               strNativeSQLProcedureSource_ZOS,
               "DB2ZOS", "9.0");
        }

        public SubroutineSourceTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Name = DB2Captions.Script;

            if (conn.Type == "DB2")
            {
                Sql = sqlSubroutineSource;
                // The two values fill the schema and specific name placeholders of
                // strSubroutineSource, in that order.
                Parameters = new object[]
                 {
                Parser.Schema,
                Parser.DatabaseObject
                 };
            }
            else if (conn.Type == "DB2ZOS")
            {

                // Extra[0] holds the routine name, possibly followed by a parameter list in
                // parentheses, and nameLength marks where the name ends.
                var parameters = Parser.Extra[0];
                int nameLength = parameters.IndexOf('(');
                // Example: "MYPROC(INTEGER)" gives 6 and the name "MYPROC". With no '(' IndexOf
                // returns -1, and a leading '(' gives 0, so both cases fall back to the whole
                // string.
                if (nameLength <= 0)
                    nameLength = parameters.Length;
                string objectType = Parser.Type;
                switch (objectType)
                {
                    case "FUNCTION":
                        Sql = sqlZOSFunctionSource;
                        // The order follows the placeholders of strFunctionSource_ZOS: the name is
                        // echoed back as RoutineName, then Creator is matched to the schema and
                        // Name to DatabaseObject.
                        Parameters = new object[]
                        {
                    parameters.Substring(0, nameLength),
                    Parser.Schema,
                    Parser.DatabaseObject
                        };
                        break;
                    case "PROCEDURE":
                        // The native SQL query is used only on major version 9 or later and only
                        // when a non-empty Extra[1] is present, which is bound to the Version
                        // column. Otherwise the SysRoutines_SRC query is used.
                        if (Connection.Version.Major >= 9 && Parser.Extra != null && Parser.Extra.Length >= 2 &&
                           !string.IsNullOrEmpty(Parser.Extra[1]))
                        {
                            Sql = sqlZOSNativeSQLProcedureSource;
                            // DatabaseObject is echoed back as SpecificName, then schema, name and
                            // Extra[1] match Schema, Name and Version.
                            Parameters = new object[]
                            {
                            Parser.DatabaseObject,
                            Parser.Schema,
                            parameters.Substring(0, nameLength),
                            Parser.Extra[1]
                            };
                        }
                        else
                        {
                            Sql = sqlZOSProcedureSource;
                            // The first three values are the same as in the native case, matching
                            // the SpecificName echo, Schema and RoutineName in SysRoutines_SRC.
                            Parameters = new object[]
                            {
                             Parser.DatabaseObject,
                             Parser.Schema,
                             parameters.Substring(0, nameLength)
                            };
                        }

                        break;
                }
            }
        }

        private ObjectScriptViewControl newControl()
        {
            var control = new ObjectScriptViewControl(Connection);
            new SimpleExtensible(control, Connection);
            return control;
        }

        public override Control Show(Control previous)
        {
            // An existing ObjectScriptViewControl is reused. Anything else, including the null
            // passed from ITrlShow.Show, gets a new control.
            var control = previous as ObjectScriptViewControl;
            if (control == null)
            {
                control = newControl();
            }

            control.FilterPanelVisible = false;
            control.Trl = this;

            return control;
        }


        #region ITrlShow Members

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion

        protected override void Done(object sender, EventArgs args)
        {
            // z/OS queries can return the source in several rows ordered by Seqno, and these are
            // appended into row 0 so the view gets a single TEXT value.
            if (Connection.Type == "DB2ZOS" && FastTable.Rows.Count > 1)
            {
                FastRow firstRow = FastTable.Rows[0];
                string text = firstRow["TEXT"].ToString();
                // Row 1 is read and removed on each pass, so later rows shift down and are
                // appended in their original order. Example: "CREATE PROCEDURE P " and "BEGIN END"
                // become one row holding "CREATE PROCEDURE P BEGIN END". No separator is inserted
                // between the pieces.
                while (FastTable.Rows.Count > 1)
                {
                    firstRow = FastTable.Rows[1];
                    text += firstRow["TEXT"].ToString();
                    FastTable.Rows.RemoveAt(1);
                }
                firstRow = FastTable.Rows[0];
                firstRow["TEXT"] = text.Trim();
            }
            
            base.Done(sender, args);
        }
        private static string strSubroutineSource = "select RoutineSchema, RoutineName, SpecificName, Text from Syscat.Routines where RoutineSchema = ? and SpecificName = ? For fetch only with UR";
        private static string strFunctionSource_ZOS = "Select Creator as RoutineSchema, cast(? as varchar(128)) as RoutineName, Name as SpecificName, Text from Sysibm.Sysviews where Type = 'F' and Creator = ? and Name = ? order by Seqno for fetch only with UR";
        /// <summary>
        /// Only rows with BuildStatus C are read, in Seqno order. CreateStmt has one byte sequence
        /// replaced by another before it is returned as Text.
        /// </summary>
        private static string strProcedureSource_ZOS = "select Schema as RoutineSchema, RoutineName, cast(? as varchar(128)) as SpecificName, Sysibm.Replace( CreateStmt, X'15', X'0D25' ) as Text from Sysibm.SysRoutines_SRC where Schema = ? and RoutineName = ? and BuildStatus = 'C' order by Seqno for fetch only with UR";
        private static string strNativeSQLProcedureSource_ZOS = "select Schema as RoutineSchema, Name as RoutineName, cast(? as varchar(128)) as SpecificName, Text from Sysibm.Sysroutines where Schema = ? and Name = ? and Version = ? for fetch only with UR";

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "1010"; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion
    }
}
