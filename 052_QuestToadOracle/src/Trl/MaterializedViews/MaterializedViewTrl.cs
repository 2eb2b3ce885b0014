/*
 * Represents one materialized view in the object browser: it builds the child nodes shown under
 * it, supplies its DDL, produces its DROP statement and compiles selected views. GetTrls, Source
 * and the properties and column accessors all derive child locations by appending a fixed suffix
 * such as /COLUMNS or /SCRIPT to Location. CompileView is static and walks a set of nodes. For
 * each one it issues the compile statement Init registers, then reads ALL_ERRORS to report the
 * outcome.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Exceptions;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Oracle.Trl.DDLScript;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    public sealed class MaterializedViewTrl : ObjectTrl, ITrlDrop, ITrlSource, ITrlColumnList
    {
        public static readonly Sql CompileMViewSql = new Sql(typeof(MaterializedViewTrl), "Compile Materialized View", "Compile script for this materialized view");
        private static string CompileStatement = "ALTER MATERIALIZED VIEW {0} COMPILE";

        public static readonly Sql CheckCompileSql = new Sql(typeof(MaterializedViewTrl), "Check Compile Errors", "Check Compile Errors for this materialized views");
        private static string GetErrors =
            "SELECT line, position, text \n FROM SYS.ALL_ERRORS \n WHERE owner = :f1\n AND name = :f2\n ORDER BY sequence\n";

        public MaterializedViewTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            // Uses the schema and object name parsed from the location, for example "Materialized
            // view SCOTT.MV1".
            Description = Global.GetString("Materialized view {0}.{1}", Parser.Schema, Parser.DatabaseObject);
        }

        public static void Init()
        {
            // The compile statement is registered without a role tag. The error query is
            // registered for both DBA and NONDBA with the same text.
            CompileMViewSql.Add(CompileStatement, "Oracle", "8.1");

            CheckCompileSql.Add(GetErrors, "Oracle", "8.1", "DBA");
            CheckCompileSql.Add(GetErrors, "Oracle", "8.1", "NONDBA");
        }

        public override TrlCollection GetTrls()
        {
            // When IsAnalystsApp returns true there are six children. Otherwise partitions,
            // subpartitions, query and log info are added, for ten in all. Both lists put columns,
            // data, properties and indexes first and the script last.
            if (Toad.Map.MapValidation.IsAnalystsApp())
            {
                return new TrlCollection(
                    Oracle.Dov.ColumnViewControl.CreateTrl(Location + "/COLUMNS", Connection, Description),
                    Toad.Dov.TableDataViewControl.CreateTrl(Location + "/DATA", Connection, "Toad.chm", @"Database_Browser\Data.htm"),
                    new MaterializedViewInfoTrl(Location + "/PROPERTIES", Connection),
                    new Oracle.Trl.Indexes.ListTableIndexesTrl(Location + "/INDEX", Connection),
                    Tables.TableSynonymTrl.CreateTrl(Location + "/SYNONYMS", Connection, Description),
                    new DDLScriptTrl(Location + "/SCRIPT", Connection));
            }
            else
            {

                return new TrlCollection(
                    Oracle.Dov.ColumnViewControl.CreateTrl(Location + "/COLUMNS", Connection, Description),
                    Toad.Dov.TableDataViewControl.CreateTrl(Location + "/DATA", Connection, "Toad.chm", @"Database_Browser\Data.htm"),
                    new MaterializedViewInfoTrl(Location + "/PROPERTIES", Connection),
                    new Oracle.Trl.Indexes.ListTableIndexesTrl(Location + "/INDEX", Connection),
                    Oracle.Dov.TablePartitionViewControl.CreateTrl(Location + "/PARTITIONS", Connection, Description),
                    Oracle.Dov.TableSubPartitionViewControl.CreateTrl(Location + "/SUBPARTITIONS", Connection, Description),
                    Tables.TableSynonymTrl.CreateTrl(Location + "/SYNONYMS", Connection, Description),
                    new MaterializedViewQueryTrl(Location + "/QUERY", Connection),
                    new MaterializedViewLogFileTrl(Location + "/LOGINFO", Connection),
                    new DDLScriptTrl(Location + "/SCRIPT", Connection));
            }
        }

        public override int ImageIndex => 277;

        public string Source
        {
            get
            {
                // Each read builds a new DDLScriptTrl and returns its DDLScript. RecreateSource
                // returns the same text.
                DDLScriptTrl trl = new DDLScriptTrl(Location + "/SCRIPT", Connection);
                return trl.DDLScript;
            }
        }

        public string RecreateSource => Source;
        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(this);
            StringBuilder sb = new StringBuilder();
            // Quotes owner and name separately: schema SCOTT and view MV1 give DROP MATERIALIZED
            // VIEW "SCOTT"."MV1". The options argument is not used.
            sb.Append("DROP MATERIALIZED VIEW \"");
            sb.Append(parser.Schema);
            sb.Append("\".\"");
            sb.Append(parser.DatabaseObject);
            sb.Append("\"");
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public static void CompileView(object sender, ITrl[] trls)
        {
            Processing.Busy busy = new Toad.Processing.Busy();

            try
            {
                foreach (ITrl trl in trls)
                {
                    // Other node types and non-Oracle connections are skipped, so a mixed
                    // selection compiles only its Oracle materialized views.
                    if (trl is MaterializedViewTrl && trl.Connection.Type == "Oracle")
                    {
                        ((Connection)trl.Connection).Cancel();

                        StringBuilder sb = new StringBuilder();
                        string threwException = string.Empty;
                        // {0} in the compile statement takes the object name from
                        // TrlScheme.ObjectName, giving ALTER MATERIALIZED VIEW <name> COMPILE.
                        sb.AppendFormat(CompileMViewSql.String(trl.Connection), TrlScheme.ObjectName(trl));

                        try
                        {
                            try
                            {
                                ((Connection)trl.Connection).ExecuteWithoutTransaction(ConnectionType.Primary, sb.ToString());
                            }
                            catch (System.Reflection.TargetInvocationException exc)
                            {
                                // A TargetInvocationException that wraps an OracleException is
                                // unwrapped so the outer catch can record its message. Any other
                                // inner exception is rethrown and leaves the loop, and busy is
                                // still disposed in finally.
                                var innerException = exc.InnerException as Devart.Data.Oracle.OracleException;

                                if (innerException != null)
                                {
                                    throw innerException;
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                        catch (Devart.Data.Oracle.OracleException excSql)
                        {
                            // The failure is recorded here and not raised, so the error query
                            // still runs and the outcome is reported once below.
                            threwException = excSql.Message;
                        }

                        StringBuilder sbe = new StringBuilder();
                        TrlParser parser = new TrlParser(trl);
                        // GetErrors has no format placeholders, so Format returns it unchanged.
                        // Schema and name are passed as the extra Adapter arguments for :f1 and
                        // :f2.
                        sbe.Append(string.Format(CheckCompileSql.String(trl.Connection), parser.Schema, parser.DatabaseObject));

                        var fastTable = new FastData.FastTable();
                        var adapter = trl.Connection.Adapter(ConnectionType.Primary, sbe.ToString(), parser.Schema, parser.DatabaseObject);
                        adapter.Fill(fastTable);

                        StringBuilder stb = new StringBuilder();
                        // Rows in ALL_ERRORS take precedence: each adds a header and its TEXT, and
                        // all are raised as one DatabaseException. The success message appears
                        // only when there are no rows and nothing was thrown.
                        if (fastTable.Rows.Count > 0)
                        {
                            foreach (FastData.FastRow row in fastTable.Rows)
                            {
                                stb.AppendLine(Global.GetString("Error when compiling {0}.{1}", parser.Schema, parser.DatabaseObject));
                                stb.AppendLine(row["TEXT"].ToString());
                                stb.AppendLine();
                            }
                            NotificationManager.Exception(sender, new DatabaseException(stb.ToString(), trl.Connection));
                        }
                        else if (string.IsNullOrEmpty(threwException))
                        {
                            stb.AppendLine(Global.GetString("{0}.{1} compiled successfully.", parser.Schema, parser.DatabaseObject));
                            Toad.Gui.Confirmations.ConfirmationForm.Show
                                (
                                    Toad.Gui.Confirmations.Confirmations.OraclePackagedProcedureCompiled,
                                    Toad.Gui.Confirmations.ConfirmationButtons.Ok,
                                    Global.ApplicationTitle,
                                    stb.ToString()
                                );
                        }
                        else
                        {
                            stb.AppendLine(Global.GetString("Error when compiling {0}.{1}", parser.Schema, parser.DatabaseObject));
                            stb.AppendLine(threwException);
                            stb.AppendLine();
                            NotificationManager.Exception(sender, new DatabaseException(stb.ToString(), trl.Connection));
                        }
                        // Sent for every compiled node, whatever the outcome.
                        NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.Compile);
                    }
                }
            }
            finally
            {
                // Disposing ends the busy state even when an exception escapes the loop.
                busy.Dispose();
            }
        }

        /// <summary>
        /// Each read creates a new properties node at Location/PROPERTIES.
        /// </summary>
        public MaterializedViewInfoTrl MaterializedViewProperties => new MaterializedViewInfoTrl(Location + "/PROPERTIES", Connection);

        /// <summary>
        /// Returns the Column collection for this materialized view
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            // The cast throws InvalidCastException if CreateTrl returns something other than a
            // ShowListTrl.
            Toad.Trl.ShowListTrl trl = (Toad.Trl.ShowListTrl)Oracle.Dov.ColumnViewControl.CreateTrl(Location + "/COLUMNS", Connection, Description);
            return trl.GetTrls();
        }
    }
}
