/*
 * Represents one Oracle user-defined type as a schema object node. It lists five child views
 * (properties, synonyms, users, grants and DDL script) and supplies its source and drop statement.
 * Its static CompileType takes any set of nodes and acts only on UserDefinedTypeTrl nodes on
 * Oracle connections. For each one it runs ALTER TYPE ... COMPILE, reads the error view for the
 * type, and reports the errors, the Oracle exception message or success, then raises an updated
 * alert. Both texts it uses come from shared Sql entries that Init fills.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Devart.Data.Oracle;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Trl.Privileges;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class UserDefinedTypeTrl : ObjectTrl, ITrlDrop, ITrlSource
    {
        public static readonly Sql CompileUserTypeSql = new Sql(typeof(UserDefinedTypeTrl), "Compile User Defined Type", "Compile script for this user defined type");
        /// <summary>
        /// {0} is replaced by TrlScheme.ObjectName of the node in CompileType.
        /// </summary>
        private static string CompileStatement = @"ALTER TYPE {0} COMPILE";
        public static readonly Sql CheckCompileSql = new Sql(typeof(UserDefinedTypeTrl), "Check Compile Errors", "Check Compile Errors for this user defined type");
        /// <summary>
        /// Registered for both DBA and NONDBA with the same SYS.ALL_ERRORS text. :f1 and :f2 are
        /// bound to the schema and object name through the Adapter call in CompileType.
        /// </summary>
        private static string GetErrors = @"SELECT line, position, text 
 FROM SYS.ALL_ERRORS 
 WHERE owner = :f1
 AND name = :f2
 ORDER BY sequence
";

        public UserDefinedTypeTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Global.GetString("Type {0}", Name);
        }

        public static void Init()
        {
            CompileUserTypeSql.Add(CompileStatement, "Oracle", "8.1");

            CheckCompileSql.Add(GetErrors, "Oracle", "8.1", "DBA");
            CheckCompileSql.Add(GetErrors, "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Each child location is this location plus a fixed suffix: a type at L gets L/PROPERTIES,
        /// L/SYNONYMS, L/USED, L/GRANTS and L/SCRIPT. A new collection is built on every call.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return new TrlCollection(new ITrl[]
            {
                new UserDefinedTypeInfoTrl(Location + @"/PROPERTIES", Connection),
                new UserDefinedTypeSynonymsTrl(Location + @"/SYNONYMS", Connection),
                new UserDefinedTypeUsedTrl(Location + @"/USED", Connection),
                new GrantsListTrl(Location + @"/GRANTS", Connection),
                new Toad.Oracle.Trl.DDLScript.DDLScriptTrl(Location + @"/SCRIPT", Connection)
            });
        }

        #region ITrlType Members

        public override bool InSchema
        {
            get { return true; }
        }

        #endregion

        public override int ImageIndex
        {
            get
            {
                return (int)TrlImageListIndex.UserDefinedType;
            }
        }

        /// <summary>
        /// Builds a new DDLScriptTrl at the SCRIPT location on each read and returns its DDLScript,
        /// so every access goes through that node.
        /// </summary>
        public string Source
        {
            get
            {
                var trl = new Toad.Oracle.Trl.DDLScript.DDLScriptTrl(Location + "/SCRIPT", Connection);
                return trl.DDLScript;
            }
        }

        /// <summary>
        /// Returns the same text as Source; no separate recreate script is built.
        /// </summary>
        public string RecreateSource
        {
            get
            {
                return Source;
            }
        }

        #region ITrlDrop Members

        /// <summary>
        /// Puts the schema and name inside double quotes as they stand. Schema HR and name ADDR_T
        /// give DROP TYPE "HR"."ADDR_T".
        /// </summary>
        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(this);
            return string.Format(@"DROP TYPE ""{0}"".""{1}""", parser.Schema, parser.DatabaseObject);
        }

        /// <summary>
        /// Null here means no other nodes are dropped along with the type.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// The whole loop runs inside one Busy scope. Nodes of other classes, or on connections
        /// whose Type is not "Oracle", are skipped without any report.
        /// </summary>
        public static void CompileType(object sender, ITrl[] trls)
        {
            using (Busy busy = new Busy())
            {
                foreach (ITrl trl in trls)
                {
                    if (trl is UserDefinedTypeTrl && (trl.Connection.Type == "Oracle"))
                    {
                        ((Connection)trl.Connection).Cancel();

                        // Get Compile Script and compile
                        StringBuilder sb = new StringBuilder();
                        String errMsg = string.Empty;
                        // The compile text is looked up for this connection, and its {0} takes the
                        // object name that TrlScheme gives for the node.
                        sb.AppendFormat(CompileUserTypeSql.String(trl.Connection, false), TrlScheme.ObjectName(trl));

                        try
                        {
                            // A TargetInvocationException wrapping an OracleException is unwrapped
                            // so the outer catch can record its message. Any other wrapped
                            // exception is rethrown and ends CompileType for all remaining nodes.
                            try
                            {
                                ((Connection)trl.Connection).ExecuteWithoutTransaction(ConnectionType.Metadata, sb.ToString());
                            }
                            catch (TargetInvocationException tie)
                            {
                                OracleException innerOe = tie.InnerException as OracleException;
                                if (innerOe != null)
                                {
                                    throw innerOe;
                                }
                                throw;
                            }
                        }
                        catch (OracleException oe)
                        {
                            // An Oracle failure does not stop the loop. Its message is kept and
                            // reported below only if the error view returns no rows.
                            errMsg = oe.Message;
                        }

                        // See if any errors were found, if so display them
                        sb = new StringBuilder();
                        TrlParser parser = new TrlParser(trl);
                        // The schema and name reach the query as :f1 and :f2 through the Adapter
                        // call on the next lines.
                        sb.Append(String.Format(CheckCompileSql.String(trl.Connection, false), parser.Schema, parser.DatabaseObject));
                        FastTable resList = new FastTable();
                        IFastDataAdapter adapter = trl.Connection.Adapter(ConnectionType.Metadata, sb.ToString(), parser.Schema, parser.DatabaseObject);
                        adapter.Fill(resList);

                        sb = new StringBuilder();
                        // Rows from the error view take precedence over errMsg. Each row adds a
                        // header line, its TEXT and a blank line, and all rows go out in one
                        // DatabaseException, so two rows give two such blocks in a single
                        // notification.
                        if (resList.Rows.Count > 0)
                        {
                            foreach (FastRow row in resList.Rows)
                            {
                                sb.AppendLine(Global.GetString("Error when compiling {0}.{1}", DoeUtils.QuoteSql(parser.Schema), DoeUtils.QuoteSql(parser.DatabaseObject)));
                                sb.AppendLine(row["TEXT"].ToString());
                                sb.AppendLine();
                            }
                            NotificationManager.Exception(sender, new DatabaseException(sb.ToString(), trl.Connection));
                        }
                        else
                        {
                            // Success is shown only when the error view returned no rows and the
                            // ALTER raised no Oracle error.
                            if (String.IsNullOrEmpty(errMsg))
                            {
                                sb.AppendLine(Global.GetString("{0}.{1} compiled successfully.", DoeUtils.QuoteSql(parser.Schema), DoeUtils.QuoteSql(parser.DatabaseObject)));

                                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.OkOnly,
                                                                                                    Quest.Toad.Gui.Confirmations.ConfirmationButtons.Yes,
                                                                                                    Global.ApplicationTitle,
                                                                                                    sb.ToString());
                            }
                            else
                            {
                                sb.AppendLine(Global.GetString("Error when compiling {0}.{1}", DoeUtils.QuoteSql(parser.Schema), DoeUtils.QuoteSql(parser.DatabaseObject)));
                                sb.AppendLine(errMsg);
                                sb.AppendLine();
                                NotificationManager.Exception(sender, new DatabaseException(sb.ToString(), trl.Connection));
                            }
                        }

                        // Raised for every node that reached this point, whether compilation
                        // failed or succeeded.
                        NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.Updated, null);
                    }
                }
            }
        }
    }
}
