/*
 * Runs DB2 and DSN commands and DB2 utility statements for a connection, and adapts SQL text and
 * result columns for DB2. ExecDB2Cmd and ExecDSNCmd pass the cleaned command text to a stored SQL
 * statement and read return and reason codes from the first result table. They append a status row
 * and, on failure, throw a DatabaseException built by the matching Generate...Exception helper.
 * ExecUtility either holds template text for each physical connection or calls a utility procedure
 * with a new or reused utility ID, honouring a one-shot restart choice. Dictionaries keyed by
 * IDbConnection carry state between calls, each guarded by locking the dictionary itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Editor;
using Quest.Toad.DB2.Types;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Parser;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using IBM.Data.DB2;
using IBM.Data.DB2Types;

namespace Quest.Toad.DB2
{
    public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection
    {
        /// <summary>
        /// Chunk type for which ExecUtility holds the statement as template text for the next
        /// utility run instead of executing it.
        /// </summary>
        private const ChunkTypes UtilityTemplateChunkType = (ChunkTypes)510;
        /// <summary>
        /// Chunk type for which a utility return code of 4 makes InspectZOSUtilityResult scan the
        /// output rows for message IDs listed in ZOSCheckDataErrors.
        /// </summary>
        private const ChunkTypes CheckDataChunkType = (ChunkTypes)486;
        /// <summary>
        /// PrepareSqlText keeps comments for any of these four chunk types, even when comment
        /// removal is switched on in the settings.
        /// </summary>
        private const ChunkTypes PreserveCommentsChunkType1 = (ChunkTypes)57;
        private const ChunkTypes PreserveCommentsChunkType2 = (ChunkTypes)14;
        private const ChunkTypes PreserveCommentsChunkType3 = (ChunkTypes)50;
        private const ChunkTypes PreserveCommentsChunkType4 = (ChunkTypes)8;
        /// <summary>
        /// For these three chunk types on a DB2 connection, PrepareSqlText replaces %DATA_PATH%
        /// with the configured utility data directory.
        /// </summary>
        private const ChunkTypes DataPathChunkType1 = (ChunkTypes)576;
        private const ChunkTypes DataPathChunkType2 = (ChunkTypes)553;
        private const ChunkTypes DataPathChunkType3 = (ChunkTypes)597;
        /// <summary>
        /// Chunk type that PrepareSqlText never wraps in an ADMIN_CMD call, even if it appears in
        /// the admin chunk lists.
        /// </summary>
        private const ChunkTypes NoAdminCmdChunkType = (ChunkTypes)33;
        /// <summary>
        /// Flags passed to IParserChunk.ParseInfo when PrepareSqlText rebuilds SQL from the TOKEN
        /// value attributes in the returned XML.
        /// </summary>
        private const ParseInfoFlag TokenValueParseInfo = (ParseInfoFlag)50331680;

        /// <summary>
        /// Runs a DB2 command through the statement held in db2CmdSql, binding the flattened
        /// command text as its single parameter. Return code 0 means success, 1 to 7 means warning,
        /// and anything below 0 or at least 8 means failure. A warning is thrown as an
        /// InformationException after the result is stored. Example: RETCODE 4 adds the warning
        /// status row and then throws the warning; RETCODE 12 throws a DatabaseException that
        /// carries the output text.
        /// </summary>
        private void ExecDB2Cmd(SpecialExecuteContext context)
        {
            string cmdStatement = this.db2CmdSql.String(this, false);
            // With no command statement available, the method returns before marking the context
            // handled and leaves its result untouched.
            if (string.IsNullOrEmpty(cmdStatement))
            {
                return;
            }
            // The context is marked handled before the AllowProcessing check, so a suppressed run
            // still counts as processed, with an empty string as its result.
            context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
            if (!context.AllowProcessing)
            {
                context.Result = string.Empty;
                return;
            }
            // Blanks next to tabs, line breaks and commas are removed first, and then those
            // characters become spaces. Example: "A ,\nB" becomes "A,\nB" and then "A, B". A
            // "\r\n" pair turns into two spaces.
            string cleanedSql = this.StripBlanksAround("\t", context.Sql);
            cleanedSql = this.StripBlanksAround("\r", cleanedSql);
            cleanedSql = this.StripBlanksAround("\n", cleanedSql);
            cleanedSql = this.StripBlanksAround(",", cleanedSql);
            cleanedSql = cleanedSql.Replace('\t', ' ');
            cleanedSql = cleanedSql.Replace('\r', ' ');
            cleanedSql = cleanedSql.Replace('\n', ' ');
            object[] parameter = new object[]
            {
                cleanedSql
            };
            ToadDataAdapter toadDataAdapter = this.Adapter(context.DbConnection, cmdStatement, parameter);
            List<FastTable> resultTables = toadDataAdapter.Fill();
            // Only the first table is inspected. A missing table, or a table with no rows, is
            // treated as a failure with no output.
            if (resultTables != null && resultTables.Count > 0 && resultTables[0].Rows.Count > 0)
            {
                int returnCode = 0;
                int reasonCode = 0;
                FastTable fastTable = resultTables[0];
                int retCodeIndex = fastTable.Columns.IndexOf("RETCODE");
                int reasCodeIndex = fastTable.Columns.IndexOf("REASCODE");
                int textLineIndex = fastTable.Columns.IndexOf("TEXTLIN");
                // When the cell is not an integer, TryParse sets the code to 0. Each code column
                // is hidden from display once it has been read.
                if (retCodeIndex >= 0)
                {
                    int.TryParse(fastTable.Rows[0][retCodeIndex].ToString(), out returnCode);
                    FastUtil.HideColumn(fastTable, "RETCODE");
                }
                if (reasCodeIndex >= 0)
                {
                    int.TryParse(fastTable.Rows[0][reasCodeIndex].ToString(), out reasonCode);
                    FastUtil.HideColumn(fastTable, "REASCODE");
                }
                // -999 is below zero, so a table lacking either the RETCODE or the TEXTLIN column
                // always ends in the failure branch further down.
                if (retCodeIndex < 0 || textLineIndex < 0)
                {
                    returnCode = -999;
                }
                if (textLineIndex >= 0)
                {
                    // The Monospace flag and the renamed caption apply only when the TEXTLIN
                    // output column is present.
                    fastTable.ExtendedProperties["Monospace"] = true;
                    FastUtil.RenameCaption(fastTable, "TEXTLIN", Global.GetString("DB2 Command Output"));
                    string statusMessage = string.Empty;
                    if (returnCode == 0)
                    {
                        statusMessage = Global.GetString("Statement processed successfully.");
                    }
                    else if (returnCode > 0 && returnCode < 8)
                    {
                        statusMessage = Global.GetString("Statement processed with warnings.");
                    }
                    else
                    {
                        statusMessage = Global.GetString("Statement processed with errors.");
                    }
                    // Two rows are appended: a blank spacer and the status message, each with
                    // zeros in the first two columns. Their text sits in the third position, which
                    // GenerateZOSDB2CmdException reads as fastRow[2].
                    fastTable.AddRowAccepted(new object[]
                    {
                        0,
                        0,
                        string.Empty
                    });
                    fastTable.AddRowAccepted(new object[]
                    {
                        0,
                        0,
                        statusMessage
                    });
                }
                // The result is stored before any exception is thrown, so the caller still holds
                // the output tables after a failure or a warning.
                context.Result = resultTables;
                // GenerateZOSDB2CmdException always throws, so the return after it is never
                // reached.
                if (returnCode < 0 || returnCode >= 8)
                {
                    this.GenerateZOSDB2CmdException(context.Sql, returnCode, reasonCode, fastTable);
                    return;
                }
                if (returnCode > 0)
                {
                    throw new InformationException(SystemIcons.Warning, this.GenerateZOSDB2CmdWarning(context.Sql, returnCode, reasonCode));
                }
            }
            else
            {
                // With no rows returned, the exception text reports that no command output was
                // returned, instead of showing codes.
                this.GenerateZOSDB2CmdException(context.Sql, 0, 0, null);
            }
        }

        /// <summary>
        /// Removes every space directly before or after targetString. It first replaces " "+target
        /// with target, then target+" " with target, and repeats each replacement until no match is
        /// left, so runs of blanks collapse completely. Example: "a  ,  b" with "," becomes "a,  b"
        /// after the first loop and "a,b" after the second.
        /// </summary>
        private string StripBlanksAround(string targetString, string inString)
        {
            string strippedText = inString;
            string match = " " + targetString;
            while (strippedText.Contains(match))
            {
                strippedText = strippedText.Replace(match, targetString);
            }
            match = targetString + " ";
            while (strippedText.Contains(match))
            {
                strippedText = strippedText.Replace(match, targetString);
            }
            return strippedText;
        }

        private void GenerateZOSDB2CmdException(string strCmd, int iRc, int iReasonCode, FastTable result)
        {
            // The command is cut to 35 characters plus "...", or else ends with "."; for example,
            // a 50-character command shows its first 35 characters.
            string errorText = Global.GetString("DB2 command failure: {0}", new object[]
            {
                (strCmd.Length > 35) ? (strCmd.Substring(0, 35) + "...") : (strCmd + ".")
            });
            // Flattening line breaks keeps the command summary on the first line of the message.
            // It runs before the code line and the output lines are appended.
            errorText = errorText.Replace('\t', ' ');
            errorText = errorText.Replace('\r', ' ');
            errorText = errorText.Replace('\n', ' ');
            if (result == null)
            {
                errorText = errorText + Environment.NewLine + Global.GetString("No command output returned.") + Environment.NewLine;
            }
            else
            {
                // The reason code is printed as eight hex digits, so reason 15 appears as
                // X'0000000F'.
                errorText = errorText + Environment.NewLine + Global.GetString("Return code = {0}, Reason code = X'{1:X8}'", new object[]
                {
                    iRc,
                    iReasonCode
                }) + Environment.NewLine;
                // Output text comes from column index 2, which ExecDB2Cmd fills with TEXTLIN and
                // its status rows. Tables with fewer columns contribute only the code line.
                if (result.Columns.Count >= 3)
                {
                    foreach (FastRow fastRow in result.Rows)
                    {
                        errorText = errorText + fastRow[2] + Environment.NewLine;
                    }
                }
            }
            DB2ZOSDB2CmdException innerException = new DB2ZOSDB2CmdException(errorText, this);
            // Always throws: the DB2ZOSDB2CmdException holding the text is wrapped as the inner
            // exception of a DatabaseException.
            throw new DatabaseException(DB2Captions.DB2DatabaseError, this, innerException);
        }

        /// <summary>
        /// Builds the same header and code line as the failure message, but with a warning caption
        /// and without the output rows. ExecDB2Cmd wraps the returned text in an
        /// InformationException.
        /// </summary>
        private string GenerateZOSDB2CmdWarning(string strCmd, int iRc, int iReasonCode)
        {
            string warningText = Global.GetString("DB2 command warning: {0}", new object[]
            {
                (strCmd.Length > 35) ? (strCmd.Substring(0, 35) + "...") : (strCmd + ".")
            });
            warningText = warningText.Replace('\t', ' ');
            warningText = warningText.Replace('\r', ' ');
            warningText = warningText.Replace('\n', ' ');
            return warningText + Environment.NewLine + Global.GetString("Return code = {0}, Reason code = X'{1:X8}'", new object[]
            {
                iRc,
                iReasonCode
            }) + Environment.NewLine;
        }

        /// <summary>
        /// Runs a DSN command through the db2DSNSql statement after ReformatDSNCmd rewrites the
        /// text. Every row is scanned. The last row whose REASCDE parses sets reasonLevel, and each
        /// row overwrites returnCode with its RETCDE, or 0 when the RETCDE does not parse. Both
        /// codes start at 8, so output without a parsable REASCDE counts as an error. Level 8, or
        /// level 4 together with a QSPD001E line, throws through GenerateZOSDSNCmdException.
        /// </summary>
        private void ExecDSNCmd(SpecialExecuteContext context)
        {
            context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
            if (!context.AllowProcessing)
            {
                context.Result = string.Empty;
                return;
            }
            object[] parameter = new object[]
            {
                DB2ToadConnectionUtils.ReformatDSNCmd(context.Sql)
            };
            string dsnSql = this.db2DSNSql.String(this, false);
            ToadDataAdapter toadDataAdapter = this.Adapter(context.DbConnection, dsnSql, parameter);
            List<FastTable> resultTables = toadDataAdapter.Fill();
            if (resultTables != null && resultTables.Count > 0 && resultTables[0].Rows.Count > 0)
            {
                int returnCode = 8;
                int reasonLevel = 8;
                bool hasQspdError = false;
                FastTable fastTable = resultTables[0];
                if (fastTable.Columns.IndexOf("LINENUM") >= 0)
                {
                    FastUtil.HideColumn(fastTable, "LINENUM");
                }
                int retCodeIndex = fastTable.Columns.IndexOf("RETCDE");
                int reasCodeIndex = fastTable.Columns.IndexOf("REASCDE");
                // Codes are read only when REASCDE exists. Without that column, reasonLevel stays
                // 8 and an error is raised, even if RETCDE is present.
                if (reasCodeIndex >= 0)
                {
                    using (IEnumerator<FastRow> enumerator = fastTable.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            FastRow fastRow = enumerator.Current;
                            int rawReasonCode;
                            // Raw reason codes map to levels: 0 gives 0, 4 gives 4, and any other
                            // integer gives 8, so a raw 12 becomes level 8.
                            if (int.TryParse(fastRow[reasCodeIndex].ToString(), out rawReasonCode))
                            {
                                reasonLevel = 0;
                                if (rawReasonCode != 0)
                                {
                                    if (rawReasonCode == 4)
                                    {
                                        reasonLevel = 4;
                                    }
                                    else
                                    {
                                        reasonLevel = 8;
                                    }
                                }
                            }
                            if (retCodeIndex >= 0)
                            {
                                int.TryParse(fastRow[retCodeIndex].ToString(), out returnCode);
                            }
                        }
                    }
                    FastUtil.HideColumn(fastTable, "REASCDE");
                    if (retCodeIndex >= 0)
                    {
                        FastUtil.HideColumn(fastTable, "RETCDE");
                    }
                }
                if (fastTable.Columns.IndexOf("OUTPUTLINE") >= 0)
                {
                    fastTable.ExtendedProperties["Monospace"] = true;
                    FastUtil.RenameCaption(fastTable, "OUTPUTLINE", Global.GetString("DSN Command Output"));
                    string statusMessage;
                    switch (reasonLevel)
                    {
                        case 0:
                            statusMessage = Global.GetString("Statement processed successfully.");
                            break;
                        case 4:
                            statusMessage = Global.GetString("Statement processed with warnings.");
                            break;
                        default:
                            statusMessage = Global.GetString("Statement processed with errors.");
                            break;
                    }
                    using (IEnumerator<FastRow> enumerator2 = fastTable.Rows.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            FastRow outputRow = enumerator2.Current;
                            // A QSPD001E message anywhere in the output, matched after
                            // upper-casing, later turns a level-4 result into an error.
                            if (outputRow["OUTPUTLINE"].ToString().ToUpper().Contains("QSPD001E"))
                            {
                                hasQspdError = true;
                            }
                        }
                    }
                    // Four values are supplied with the text in fourth place, which matches the
                    // column GenerateZOSDSNCmdException reads as fastRow[3]. The first column
                    // receives 99998 and 99999 for the spacer row and the status row.
                    fastTable.AddRowAccepted(new object[]
                    {
                        99998,
                        0,
                        0,
                        string.Empty
                    });
                    fastTable.AddRowAccepted(new object[]
                    {
                        99999,
                        0,
                        0,
                        statusMessage
                    });
                }
                context.Result = resultTables;
                // Example: level 4 without QSPD001E returns normally with the warning status row,
                // while level 4 with QSPD001E throws.
                if (reasonLevel >= 8 || (reasonLevel == 4 && hasQspdError))
                {
                    this.GenerateZOSDSNCmdException(context.Sql, returnCode, reasonLevel, fastTable);
                    return;
                }
                return;
            }
            else
            {
                this.GenerateZOSDSNCmdException(context.Sql, 0, 0, null);
            }
        }

        /// <summary>
        /// A DSN path that calls SYSPROC.ADMIN_COMMAND_DSN directly, sending the command with line
        /// breaks turned into spaces. The second field of each returned row becomes one line of a
        /// plain-text result, and rows with only one field are skipped. A non-empty errmsg throws a
        /// DatabaseException, in which case no result is stored.
        /// </summary>
        private void ExecDSNCmd_AdminCommandDSN(SpecialExecuteContext context)
        {
            context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
            if (!context.AllowProcessing)
            {
                context.Result = string.Empty;
                return;
            }
            // The cast requires the context connection to be a DB2Connection; any other type
            // throws InvalidCastException.
            DB2Connection db2Connection = (DB2Connection)context.DbConnection;
            DB2Command db2Command = db2Connection.CreateCommand();
            db2Command.CommandType = CommandType.StoredProcedure;
            db2Command.CommandText = "SYSPROC.ADMIN_COMMAND_DSN";
            string subCommand = context.Sql.Replace("\n", " ").Replace("\r", " ");
            db2Command.Parameters.Add("subcmd", DB2Type.VarChar, 32705);
            db2Command.Parameters["subcmd"].Value = subCommand;
            db2Command.Parameters.Add("errmsg", DB2Type.VarChar, 1332);
            db2Command.Parameters["errmsg"].Direction = ParameterDirection.Output;
            DB2DataReader db2DataReader = db2Command.ExecuteReader();
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(2048);
            while (db2DataReader.Read())
            {
                if (db2DataReader.FieldCount > 1)
                {
                    stringBuilder.AppendLine(db2DataReader[1].ToString());
                }
            }
            // The errmsg output parameter is read only after the reader is closed, because ADO.NET
            // providers fill output parameters of a reader-based call at that point.
            db2DataReader.Close();
            string errorMessage = db2Command.Parameters["errmsg"].Value as string;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                DB2ZOSDSNCmdException innerException = new DB2ZOSDSNCmdException(errorMessage, this);
                throw new DatabaseException(DB2Captions.DB2DatabaseError, this, innerException);
            }
            context.Result = stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the same message shape as a DB2 command failure, but with a DSN caption and the
        /// reason printed in decimal. Output text is taken from column index 3 when the table has
        /// at least four columns. ExecDSNCmd passes its reason level (0, 4 or 8) as iReasonCode,
        /// not the raw reason code. The method always throws a DatabaseException wrapping a
        /// DB2ZOSDSNCmdException.
        /// </summary>
        private void GenerateZOSDSNCmdException(string strCmd, int iRc, int iReasonCode, FastTable result)
        {
            string errorText = Global.GetString("DSN command failure: {0}", new object[]
            {
                (strCmd.Length > 35) ? (strCmd.Substring(0, 35) + "...") : (strCmd + ".")
            });
            errorText = errorText.Replace('\t', ' ');
            errorText = errorText.Replace('\r', ' ');
            errorText = errorText.Replace('\n', ' ');
            if (result == null)
            {
                errorText = errorText + Environment.NewLine + Global.GetString("No command output returned.") + Environment.NewLine;
            }
            else
            {
                errorText = errorText + Environment.NewLine + Global.GetString("Return code = {0}, Reason code = {1}", new object[]
                {
                    iRc,
                    iReasonCode
                }) + Environment.NewLine;
                if (result.Columns.Count >= 4)
                {
                    foreach (FastRow fastRow in result.Rows)
                    {
                        errorText = errorText + fastRow[3] + Environment.NewLine;
                    }
                }
            }
            DB2ZOSDSNCmdException innerException = new DB2ZOSDSNCmdException(errorText, this);
            throw new DatabaseException(DB2Captions.DB2DatabaseError, this, innerException);
        }

        /// <summary>
        /// Runs or holds a utility statement. The first character is upper-cased, and
        /// ReformatUtilCmd rewrites the text. Text longer than 32760 characters only shows a
        /// dismissible warning, and processing continues. A template chunk is appended to the text
        /// held for the connection. Any other chunk consumes that held text and any pending restart
        /// choice, then calls the utility procedure. A return code of 8 or more, or no result
        /// tables, throws; a return code of 4 is inspected further.
        /// </summary>
        private void ExecUtility(SpecialExecuteContext context)
        {
            context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Handled;
            if (!context.AllowProcessing)
            {
                context.Result = string.Empty;
                return;
            }
            string utilityStatement = context.Sql.Substring(0, 1).ToUpperInvariant() + context.Sql.Substring(1);
            utilityStatement = DB2ToadConnectionUtils.ReformatUtilCmd(utilityStatement);
            if (utilityStatement.Length > 32760)
            {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.DB2ConfirmationLongUtilStatement, ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle, DB2ToadConnection.ZOSUtility_StatementTooLongMsg, null, null, "Don't show this message again.");
            }
            if (context.Chunk.ChunkType != UtilityTemplateChunkType)
            {
                int returnCode = -1;
                IDbConnection dbConnection = context.DbConnection;
                ScriptUtilRestartTypeEnum scriptUtilRestartTypeEnum = ScriptUtilRestartTypeEnum.No;
                // The restart choice is one-shot: it is removed as it is read, so only the next
                // utility run on this connection restarts.
                lock (this.connectionUtilityRestart)
                {
                    if (this.connectionUtilityRestart.ContainsKey(dbConnection))
                    {
                        scriptUtilRestartTypeEnum = this.connectionUtilityRestart[dbConnection];
                        this.connectionUtilityRestart.Remove(dbConnection);
                    }
                }
                string utilityId = string.Empty;
                // A restart needs the ID of the earlier run. When no ID is stored, the request
                // falls back to a fresh run.
                if (scriptUtilRestartTypeEnum != ScriptUtilRestartTypeEnum.No)
                {
                    lock (this.connectionUtilityIDs)
                    {
                        if (this.connectionUtilityIDs.ContainsKey(dbConnection))
                        {
                            utilityId = this.connectionUtilityIDs[dbConnection];
                        }
                        else
                        {
                            scriptUtilRestartTypeEnum = ScriptUtilRestartTypeEnum.No;
                        }
                    }
                }
                // TerminateRerun stops the previous utility with a -TERM UTILITY command and rolls
                // the connection back. It then continues as a fresh run with a new ID.
                if (scriptUtilRestartTypeEnum == ScriptUtilRestartTypeEnum.TerminateRerun)
                {
                    this.TerminateUtility(context, dbConnection, utilityId);
                    base.RollbackConnection(dbConnection);
                    scriptUtilRestartTypeEnum = ScriptUtilRestartTypeEnum.No;
                }
                // Current sends CURRENT and Phase sends PHASE, both reusing the stored ID. Any
                // other case sends NO with a new ID: an 8-character prefix plus a random number
                // from 0 to 99999998. That is at most 16 characters, which fits the 16-character
                // @UTILITY_ID parameter.
                string restartMode = "NO";
                if (scriptUtilRestartTypeEnum == ScriptUtilRestartTypeEnum.Current)
                {
                    restartMode = "CURRENT";
                }
                else if (scriptUtilRestartTypeEnum == ScriptUtilRestartTypeEnum.Phase)
                {
                    restartMode = "PHASE";
                }
                else
                {
                    utilityId = "TOADDB2#" + this.utilRandom.Next(0, 99999999).ToString();
                }
                // At version 11 and below, the call always uses SYSPROC.DSNUTILU with a VarChar
                // statement parameter.
                string callSql = "CALL \"SYSPROC\".\"DSNUTILU\"(@UTILITY_ID, @RESTART, @UTSTMT, @RETCODE)";
                bool useClob = false;
                // Above version 11 the procedure name comes from settings in schema.name form, and
                // embedded quotes are doubled for the quoted identifiers. A name without a dot
                // would make procNameParts[1] throw.
                if (this.db2Version.Major > 11)
                {
                    string[] procNameParts = DB2Settings.Instance.ZOSSettings.UtilityExecutionSettings.UtilityExecutionProcName.Split(new char[]
                    {
                        '.'
                    });
                    callSql = string.Format("CALL \"{0}\".\"{1}\"(@UTILITY_ID, @RESTART, @UTSTMT, @RETCODE)", procNameParts[0].Replace("\"", "\"\""), procNameParts[1].Replace("\"", "\"\""));
                    // Only a procedure named DSNUTILV (compared after upper-casing) takes the
                    // statement as a 2G CLOB; every other name gets a VarChar of 32704.
                    useClob = procNameParts[1].ToUpper().Equals("DSNUTILV");
                }
                ToadDataAdapter toadDataAdapter = this.Adapter(dbConnection, callSql, null);
                // The parameters are cleared and rebuilt in a fixed order. The return code is
                // later read back by index 3, so @RETCODE must remain the fourth parameter.
                toadDataAdapter.DbDataAdapter.SelectCommand.Parameters.Clear();
                IDataParameter dataParameter = this.CreateParameter("VarChar", "16");
                dataParameter.ParameterName = "@UTILITY_ID";
                dataParameter.Value = utilityId;
                toadDataAdapter.DbDataAdapter.SelectCommand.Parameters.Add(dataParameter);
                dataParameter = this.CreateParameter("VarChar", "8");
                dataParameter.ParameterName = "@RESTART";
                dataParameter.Value = restartMode;
                toadDataAdapter.DbDataAdapter.SelectCommand.Parameters.Add(dataParameter);
                if (useClob)
                {
                    dataParameter = this.CreateParameter("Clob", "2G");
                }
                else
                {
                    dataParameter = this.CreateParameter("VarChar", "32704");
                }
                dataParameter.ParameterName = "@UTSTMT";
                // Held template text is consumed here. It is prepended to the statement and
                // removed, so it applies to this one run only.
                lock (this.connectionTemplates)
                {
                    if (this.connectionTemplates.ContainsKey(dbConnection))
                    {
                        utilityStatement = this.connectionTemplates[dbConnection] + utilityStatement;
                        this.connectionTemplates.Remove(dbConnection);
                    }
                }
                dataParameter.Value = utilityStatement;
                toadDataAdapter.DbDataAdapter.SelectCommand.Parameters.Add(dataParameter);
                dataParameter = this.CreateParameter("Integer", null);
                dataParameter.Direction = ParameterDirection.Output;
                dataParameter.ParameterName = "@RETCODE";
                toadDataAdapter.DbDataAdapter.SelectCommand.Parameters.Add(dataParameter);
                // The ID is stored before the call. If Fill throws, the entry survives, so a later
                // restart or termination on this connection can still find the ID.
                lock (this.connectionUtilityIDs)
                {
                    if (this.connectionUtilityIDs.ContainsKey(dbConnection))
                    {
                        this.connectionUtilityIDs[dbConnection] = utilityId;
                    }
                    else
                    {
                        this.connectionUtilityIDs.Add(dbConnection, utilityId);
                    }
                }
                List<FastTable> resultTables = toadDataAdapter.Fill();
                foreach (FastTable fastTable in resultTables)
                {
                    fastTable.ExtendedProperties["Monospace"] = true;
                }
                // The procedure's output return code is read by position from the command's
                // parameter collection after Fill completes.
                returnCode = (int)((IDataParameter)((IList)toadDataAdapter.DbDataAdapter.SelectCommand.Parameters)[3]).Value;
                context.Result = resultTables;
                // Example: return code 4 on a check-data chunk may still throw if a listed message
                // ID appears. A return code of 0, or 4 on any other chunk, returns with the tables
                // as the result.
                if (resultTables == null || resultTables.Count <= 0)
                {
                    this.GenerateZOSUtilityException(context.Sql, 0, null);
                }
                else if (returnCode >= 8)
                {
                    this.GenerateZOSUtilityException(context.Sql, returnCode, resultTables[0]);
                }
                else if (returnCode == 4)
                {
                    this.InspectZOSUtilityResult(context, returnCode);
                }
                // After a run that ends without an exception, the stored ID is dropped, so a later
                // restart request for this connection falls back to a fresh run.
                lock (this.connectionUtilityIDs)
                {
                    this.connectionUtilityIDs.Remove(dbConnection);
                    return;
                }
            }
            // Template path: the statement is appended to any text already held for the
            // connection, and the result tells the user the text is held. The next non-template
            // utility run on the same connection prefixes this text to its statement.
            string heldTemplates = string.Empty;
            lock (this.connectionTemplates)
            {
                if (this.connectionTemplates.ContainsKey(context.DbConnection))
                {
                    heldTemplates = this.connectionTemplates[context.DbConnection];
                    this.connectionTemplates.Remove(context.DbConnection);
                }
                heldTemplates += utilityStatement;
                this.connectionTemplates.Add(context.DbConnection, heldTemplates);
                context.Result = Global.GetString("Utility template command held for processing.");
            }
        }

        /// <summary>
        /// Issues -TERM UTILITY(id) through ExecDB2Cmd on the given connection, with processing
        /// allowed. When that call throws DB2ZOSDB2CmdException, the termination output is copied
        /// into the caller's context before the exception is rethrown. Any exception from the call
        /// ends ExecUtility before the utility procedure runs.
        /// </summary>
        private void TerminateUtility(SpecialExecuteContext context, IDbConnection dbConnection, string utilityID)
        {
            SpecialExecuteContext specialExecuteContext = new SpecialExecuteContext(this);
            specialExecuteContext.DbConnection = dbConnection;
            specialExecuteContext.AllowProcessing = true;
            specialExecuteContext.SetSql("-TERM UTILITY(" + utilityID + ")");
            try
            {
                this.ExecDB2Cmd(specialExecuteContext);
            }
            catch (DB2ZOSDB2CmdException ex)
            {
                context.Result = specialExecuteContext.Result;
                throw ex;
            }
        }

        /// <summary>
        /// Runs only for check-data chunks whose result is a table list. For each row, the text in
        /// the second column loses its first character. The word up to the first space is then
        /// looked up in ZOSCheckDataErrors, and a match throws through GenerateZOSUtilityException
        /// with that table. Example: " ABC123 more" becomes "ABC123 more", and the ID looked up is
        /// "ABC123".
        /// </summary>
        private void InspectZOSUtilityResult(SpecialExecuteContext context, int iRc)
        {
            if (context.Chunk.ChunkType == CheckDataChunkType && context.Result is List<FastTable>)
            {
                foreach (FastTable fastTable in (List<FastTable>)context.Result)
                {
                    using (IEnumerator<FastRow> enumerator = fastTable.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            FastRow fastRow = enumerator.Current;
                            string messageText = fastRow[1].ToString();
                            if (messageText.Length > 0)
                            {
                                messageText = messageText.Substring(1);
                                int messageIdLength = messageText.IndexOf(' ');
                                if (messageIdLength < 0)
                                {
                                    messageIdLength = messageText.Length;
                                }
                                if (DB2ToadConnection.ZOSCheckDataErrors.Contains(messageText.Substring(0, messageIdLength)))
                                {
                                    this.GenerateZOSUtilityException(context.Sql, iRc, fastTable);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same header form with a Utility caption and only the return code. When the
        /// table has at least two columns, the text in the second column of every row follows.
        /// Always throws a DatabaseException wrapping a DB2ZOSUtilityException.
        /// </summary>
        private void GenerateZOSUtilityException(string strCmd, int iRc, FastTable result)
        {
            string errorText = Global.GetString("Utility command failure: {0}", new object[]
            {
                (strCmd.Length > 35) ? (strCmd.Substring(0, 35) + "...") : (strCmd + ".")
            });
            errorText = errorText.Replace('\t', ' ');
            errorText = errorText.Replace('\r', ' ');
            errorText = errorText.Replace('\n', ' ');
            if (result == null)
            {
                errorText = errorText + Environment.NewLine + Global.GetString("No command output returned.") + Environment.NewLine;
            }
            else
            {
                errorText = errorText + Environment.NewLine + Global.GetString("Return code = {0}", new object[]
                {
                    iRc
                }) + Environment.NewLine;
                if (result.Columns.Count >= 2)
                {
                    foreach (FastRow fastRow in result.Rows)
                    {
                        errorText = errorText + fastRow[1] + Environment.NewLine;
                    }
                }
            }
            DB2ZOSUtilityException innerException = new DB2ZOSUtilityException(errorText, this);
            throw new DatabaseException(DB2Captions.DB2DatabaseError, this, innerException);
        }

        /// <summary>
        /// Starts or restarts exception queueing for a connection. An existing queue is replaced by
        /// an empty list, which discards anything still pending. A null connection is ignored.
        /// </summary>
        public override void EnableAdvancedErrorHandling(IDbConnection dbConnection)
        {
            if (dbConnection == null)
            {
                return;
            }
            lock (this.connectionAdvancedErrors)
            {
                if (this.connectionAdvancedErrors.ContainsKey(dbConnection))
                {
                    this.connectionAdvancedErrors[dbConnection] = new List<Exception>();
                }
                else
                {
                    this.connectionAdvancedErrors.Add(dbConnection, new List<Exception>());
                }
            }
        }

        /// <summary>
        /// Stops queueing for the connection. From then on, QueueException drops exceptions for it,
        /// because the connection no longer has an entry.
        /// </summary>
        public override void DisableAdvancedErrorHandling(IDbConnection dbConnection)
        {
            if (dbConnection == null)
            {
                return;
            }
            lock (this.connectionAdvancedErrors)
            {
                if (this.connectionAdvancedErrors.ContainsKey(dbConnection))
                {
                    this.connectionAdvancedErrors.Remove(dbConnection);
                }
            }
        }

        /// <summary>
        /// Hands over the pending exceptions and swaps in a fresh list under the same lock, so each
        /// queued exception is returned only once. A null connection, an unknown connection, or an
        /// empty queue gives null rather than an empty list.
        /// </summary>
        public override List<Exception> GetQueuedExceptions(IDbConnection dbConnection, CommandResult result)
        {
            List<Exception> queuedExceptions;
            lock (this.connectionAdvancedErrors)
            {
                if (dbConnection == null)
                {
                    queuedExceptions = null;
                }
                else if (!this.connectionAdvancedErrors.ContainsKey(dbConnection) || this.connectionAdvancedErrors[dbConnection].Count == 0)
                {
                    queuedExceptions = null;
                }
                else
                {
                    List<Exception> pendingExceptions = this.connectionAdvancedErrors[dbConnection];
                    this.connectionAdvancedErrors[dbConnection] = new List<Exception>();
                    queuedExceptions = pendingExceptions;
                }
            }
            return queuedExceptions;
        }

        /// <summary>
        /// Adds the exception only while queueing is enabled for that connection; otherwise the
        /// exception is dropped without notice. The method is static, so the owning connection
        /// object is passed in explicitly.
        /// </summary>
        private static void QueueException(DB2ToadConnection conn, IDbConnection dbConnection, Exception exc)
        {
            lock (conn.connectionAdvancedErrors)
            {
                if (conn.connectionAdvancedErrors.ContainsKey(dbConnection))
                {
                    conn.connectionAdvancedErrors[dbConnection].Add(exc);
                }
            }
        }

        /// <summary>
        /// When comment removal is on and the chunk is not a preserve type, the text is rebuilt
        /// from parser tokens joined by single spaces, and chunks that cannot be parsed are copied
        /// as they are. The DB2-only branches below start again from sql, not from the rebuilt
        /// text. Whichever of them applies replaces the earlier result, and the ADMIN_CMD wrapping,
        /// coming last, wins.
        /// </summary>
        public override string PrepareSqlText(string sql, ChunkTypes chunkType)
        {
            string preparedSql = sql;
            if (DB2Settings.Instance.RemoveSQLComments && chunkType != PreserveCommentsChunkType1 && chunkType != PreserveCommentsChunkType2 && chunkType != PreserveCommentsChunkType3 && chunkType != PreserveCommentsChunkType4)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                foreach (IParserChunk parserChunk in this.Parser.Chunks(sql))
                {
                    if (parserChunk.CanBeParsed)
                    {
                        System.Xml.XmlDocument xmlDocument = parserChunk.ParseInfo(TokenValueParseInfo);
                        foreach (System.Xml.XmlElement xmlElement in xmlDocument.SelectNodes("/PARSEINFO/CHUNK/TOKEN"))
                        {
                            string tokenValue = xmlElement.GetAttribute("value");
                            stringBuilder.Append(tokenValue + " ");
                        }
                    }
                    else
                    {
                        stringBuilder.Append(parserChunk.Text);
                    }
                    // Each chunk is disposed after its tokens or text have been copied.
                    parserChunk.Dispose();
                }
                // TrimEnd with an empty array trims trailing whitespace, which removes the blank
                // added after the last token.
                preparedSql = stringBuilder.ToString().TrimEnd(new char[0]);
            }
            if (this.Type == "DB2")
            {
                if (chunkType == DataPathChunkType1 || chunkType == DataPathChunkType2 || chunkType == DataPathChunkType3)
                {
                    preparedSql = sql.Replace("%DATA_PATH%", ((DB2Settings)ModuleSettings.GetInstance(typeof(DB2Settings))).LUWSettings.GeneralUtilSettings.DataDirectory);
                }
                DatabaseVersion databaseVersion = this.DatabaseVersion();
                // The admin lists are searched with BinarySearch, so listAdminChunksV8 and
                // listAdminChunksV9 must stay sorted. Version 8 uses the V8 list and later
                // versions the V9 list, while versions below 8 are never wrapped. ADMIN_CMD
                // support is also required, and the database must not be implicitly Unicode.
                if (chunkType != NoAdminCmdChunkType && ((databaseVersion.Major == 8 && DB2ToadConnection.listAdminChunksV8.BinarySearch(chunkType) >= 0) || (databaseVersion.Major > 8 && DB2ToadConnection.listAdminChunksV9.BinarySearch(chunkType) >= 0)) && this.IsDB2AdminCmdSupported() && !this.DBIsImplicitUnicode())
                {
                    // Single quotes are doubled inside the literal: EXPORT TO 'f' becomes CALL
                    // SYSPROC.ADMIN_CMD('EXPORT TO ''f''').
                    preparedSql = "CALL SYSPROC.ADMIN_CMD('" + sql.Replace("'", "''") + "')";
                }
            }
            return preparedSql;
        }

        /// <summary>
        /// Sets the schema on the server connection, then remembers it for ConnectionSchema unless
        /// the name is DEFAULT in any case. After DEFAULT, any schema remembered earlier stays in
        /// the map.
        /// </summary>
        public override void ChangeSchema(IDbConnection conn, string schema)
        {
            this.SetCurrentSchema(conn, schema);
            if (string.Compare(schema, "DEFAULT", true) != 0)
            {
                lock (this.connectionSchemas)
                {
                    this.connectionSchemas[conn] = schema;
                }
            }
        }

        /// <summary>
        /// Returns the schema remembered for the connection, or DefaultSchema when none was set or
        /// after CloseConnection removed the entry.
        /// </summary>
        public string ConnectionSchema(IDbConnection conn)
        {
            lock (this.connectionSchemas)
            {
                if (this.connectionSchemas.ContainsKey(conn))
                {
                    return this.connectionSchemas[conn];
                }
                return this.DefaultSchema;
            }
        }

        /// <summary>
        /// Builds a column from the reader's schema row and stores an upper-cased copy of the
        /// native type name. Date and time types, decimal, decfloat and rowid get DB2-specific
        /// value types. Matching uses the type name exactly as the reader returns it. LOB columns
        /// are excluded from the adapter when LOB reading is off, and XML and date/time columns get
        /// marker properties.
        /// </summary>
        protected override FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex, FastReadOptions options)
        {
            FastColumn fastColumn = new FastColumn((string)schemaRow["ColumnName"], (Type)schemaRow["DataType"]);
            fastColumn.ReadOnly = (bool)schemaRow["IsReadOnly"];
            string nativeDataType = reader.GetDataTypeName(columnIndex).ToUpperInvariant();
            fastColumn.ExtendedProperties["NativeDataType"] = nativeDataType;
            string dataTypeName = reader.GetDataTypeName(columnIndex);
            if (dataTypeName != null)
            {
                switch (dataTypeName)
                {
                    case "DECIMAL":
                        fastColumn.DataType = typeof(DB2ToadDecimal);
                        break;
                    case "DECFLOAT":
                        fastColumn.DataType = typeof(DB2ToadDecimalFloat);
                        break;
                    case "ROWID":
                        fastColumn.DataType = typeof(DB2RowId);
                        break;
                    case "BLOB":
                    case "CLOB":
                    case "DBCLOB":
                        if (!options.ReadLobs)
                        {
                            fastColumn.ExcludeAdapter = ExcludeAdapterStates.Excluded;
                        }
                        break;
                    case "TIMESTAMP":
                    case "TIMESTAMP WITH TIME ZONE":
                        fastColumn.DataType = typeof(DB2ToadTimeStamp);
                        fastColumn.ExtendedProperties.Add("IsTimestamp", true);
                        break;
                    case "DATE":
                        fastColumn.DataType = typeof(DB2ToadDate);
                        fastColumn.ExtendedProperties.Add("IsDate", true);
                        break;
                    case "TIME":
                        fastColumn.DataType = typeof(DB2ToadTime);
                        fastColumn.ExtendedProperties.Add("IsTime", true);
                        break;
                    case "XML":
                        fastColumn.ExtendedProperties.Add("XML", true);
                        break;
                }
            }
            return fastColumn;
        }

        /// <summary>
        /// For a server whose ServerType is not exactly "DB2", runs SET CURRENT LOCK TIMEOUT WAIT 1
        /// inside the connection's current transaction while holding the connection's sync lock. A
        /// DB2Exception raised here is swallowed, so setup continues without the timeout.
        /// </summary>
        protected override void SetupForegroundConnection(IDbConnection connection)
        {
            try
            {
                lock (this.SyncObject(connection))
                {
                    DB2Connection db2Connection = (DB2Connection)connection;
                    if (db2Connection.ServerType != "DB2")
                    {
                        using (DB2Command db2Command = new DB2Command("SET CURRENT LOCK TIMEOUT WAIT 1", db2Connection))
                        {
                            db2Command.Transaction = (base.Transaction(db2Connection) as DB2Transaction);
                            db2Command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (DB2Exception)
            {
            }
        }

        /// <summary>
        /// Returns true for every column, so no column is skipped at this level.
        /// </summary>
        protected override bool ReadDataColumn(FastColumn column, FastReadOptions options)
        {
            return true;
        }

        /// <summary>
        /// Terminates the command-line sessions for this database and user before the base close
        /// runs.
        /// </summary>
        public override void ForceClose()
        {
            CommandExec.TerminateCLPConnections(this.Database, this.User);
            base.ForceClose();
        }

        /// <summary>
        /// The base close runs first. The connection's schema and ID entries are then removed under
        /// their own locks.
        /// </summary>
        protected override void CloseConnection(IDbConnection connection, EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.Default)
        {
            base.CloseConnection(connection, enumDbConnectionCloseBehaviour);
            lock (this.connectionSchemas)
            {
                this.connectionSchemas.Remove(connection);
            }
            lock (this.connectionID)
            {
                this.connectionID.Remove(connection);
            }
        }

        /// <summary>
        /// Returns "?" when ClientIs81() holds. Otherwise the parameter name uses a one-based
        /// number, so index 0 becomes ParameterMarker + "Parameter1".
        /// </summary>
        public override string UnnamedBinding(int index)
        {
            if (ClientIs81())
            {
                return "?";
            }
            index++;
            return this.ParameterMarker + "Parameter" + index.ToString();
        }
    }
}
