/*
 * Builds T-SQL scripts that run stored procedures and user-defined functions, and routes them to
 * an editor, a file or the clipboard. RunObject takes the parameters gathered by the run dialog
 * and normalises boolean values. ExecuteProcedureInSqlEditor then wraps the call text in a USE and
 * GO batch, captures the procedure's return value and output parameters in a trailing SELECT, and
 * opens and executes the script. GenerateExecuteStatement instead reads each object's parameter
 * metadata and writes DECLARE, SET and EXEC or SELECT statements for the user to fill in. The
 * three output methods share it, and ExecStmtOutputHandler picks among them from the last output
 * setting. Both paths optionally pass the text through the SQL formatter.
 */
namespace Quest.Toad.SqlServer.ActionHandler.Procedures
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    using Quest.FastData;
    using Quest.Toad.ActionManagement;
    using Quest.Toad.Cache;
    using Quest.Toad.CodeInsight;
    using Quest.Toad.DatabaseBrowser;
    using Quest.Toad.Db;
    using Quest.Toad.Debugger;
    using Quest.Toad.Editor;
    using Quest.Toad.Formatting;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    using Quest.Toad.SqlServer.Trl.Tables;
    using Quest.Toad.SqlServer.Doe.Collections.ColumnCollectionTypes;
    using Quest.Toad.SqlServer.Common;
    using Quest.Toad.SqlServer.Doe.Base;
    using Quest.Toad.SqlServer.Doe.Utils;
    using Quest.Toad.SqlServer.Doe.Common.DataTypes;
    using Quest.Toad.SqlServer.Doe.Common.Enums;
    using Quest.Toad.SqlServer.Trl.StoredProcs;
    using Quest.Toad.SqlServer.Trl.Udfs;

    public sealed class ExecuteProcedure
    {
        public static void RunObject(object sender, ITrl[] trls)
        {
            // When RunStart returns null, nothing is converted or executed.
            DebugStart start = DebugStartControl.RunStart(trls);
            if (start != null)
            {
                // Handle converting boolean to bit.
                if (start.Parameters != null)
                {
                    foreach (IDataParameter parameter in start.Parameters)
                    {
                        if (parameter.DbType == DbType.Boolean)
                        {
                            if (parameter.Value != null)
                            {
                                int val = 0;
                                bool boolVal = false;
                                // Integer text is tried first, so "1" becomes int 1 and "True"
                                // becomes bool true; text matching neither, such as "yes", is left
                                // as it was.
                                if (Int32.TryParse(parameter.Value.ToString(), out val))
                                {
                                    parameter.Value = val;
                                }
                                else if (Boolean.TryParse(parameter.Value.ToString(), out boolVal))
                                {
                                    parameter.Value = boolVal;
                                }
                            }
                        }
                    }
                }

                // The parameter values converted above flow into the script through the DebugStart
                // object.
                ExecuteProcedureInSqlEditor(trls, start);
            }
        }


        public static void ExecuteProcedureInSqlEditor(ITrl[] trls, object startObject)
        {
            DebugStart start = startObject as DebugStart;
            if (start != null)
            {
                var sb = new StringBuilder();
                ArrayList outParameters = new ArrayList();

                sb.Append(String.Format("-- Execute {0}", start.CodeTrl.Description));
                sb.Append(Environment.NewLine).Append(Environment.NewLine);

                // The parser's Schema value is placed in USE as the database name, with closing
                // brackets doubled to escape them inside the bracketed identifier, so a]b becomes
                // [a]]b]; a null value gives USE [].
                sb.Append(String.Format("USE [{0}];", (start.CodeTrl.Parser.Schema ?? String.Empty).Replace("]", "]]"))).Append(Environment.NewLine);
                // GO puts the database switch in its own batch ahead of the DECLARE and EXEC text.
                sb.Append("GO").Append(Environment.NewLine).Append(Environment.NewLine);

                if (start.Parameters != null && start.Parameters.Length > 0)
                {
                    // Only SqlParameter instances with Output or InputOutput direction are kept
                    // for the result SELECT; parameters of other types are skipped.
                    foreach (IDataParameter parameter in start.Parameters)
                    {
                        SqlParameter sqlParameter = parameter as SqlParameter;
                        if (sqlParameter != null)
                        {
                            if (sqlParameter.Direction == ParameterDirection.Output
                                || sqlParameter.Direction == ParameterDirection.InputOutput)
                            {
                                outParameters.Add(sqlParameter);
                            }
                        }
                    }
                }

                bool returnValue;
                // Also reports whether a @return_value variable was declared, so the final SELECT
                // can include it.
                string execStmt = GetProcedureExecStatement(start, out returnValue);
                sb.Append(execStmt).Append(Environment.NewLine).Append(Environment.NewLine);

                string selectValuesForOut = GetResultSelectStatement(outParameters, returnValue);
                sb.Append(selectValuesForOut).Append(Environment.NewLine);
                sb.Append("GO");

                string sql = sb.ToString();
                // Formatting runs on the full script, comments and GO lines included, with the
                // parser of the procedure's connection.
                if (BrowserSettings.Instance.AutoFormatGeneratedSQL)
                {
                    sql = SqlFormatter.FormatText(((Connection)start.CodeTrl.Connection).Parser, sql);
                }

                // The script is opened and run at once, so the trailing SELECT shows the return
                // and output values among the results.
                EditorForm edit = ScriptUtils.OpenScriptInEditor(sql, start.CodeTrl);
                edit.ExecuteSqlScript();
            }
        }


        private static string GetProcedureExecStatement(DebugStart start, out bool returnValue)
        {
            // Only stored procedures get return-value capture, and only when the trimmed code
            // starts with "EXEC " or has a line starting with "EXEC " (case-sensitive). For
            // example, "EXEC x.p @a" becomes "DECLARE @return_value int;\n\nEXEC  @return_value =
            // x.p @a" because the insert lands at offset 0 + 5. Functions and text without such an
            // EXEC come back trimmed but otherwise unchanged, with returnValue false.
            string execStmt = start.Code.Trim();

            returnValue = false;
            if (start.CodeTrl.Parser.Type == "STOREDPROC")
            {
                int execPos = -1;
                string execCmdUsed = "EXEC ";
                if (execStmt.StartsWith(execCmdUsed))
                {
                    execPos = 0;
                }
                else
                {
                    // Searching with the leading newline matches EXEC only at the start of a line;
                    // the insert offset still falls right after the space because the length
                    // includes the newline.
                    execCmdUsed = "\nEXEC ";
                    execPos = execStmt.IndexOf(execCmdUsed);
                }

                if (execPos >= 0)
                {
                    execStmt = execStmt.Insert(execPos + execCmdUsed.Length, " @return_value = ");
                    returnValue = true;
                    execStmt = "DECLARE @return_value int;\n\n" + execStmt;
                }
            }

            return execStmt;
        }


        private static string GetResultSelectStatement(ArrayList outParameters, bool returnValue)
        {
            string selectValues = string.Empty;
            StringBuilder sb = new StringBuilder();

            bool firstRow = true;
            if (outParameters.Count > 0)
            {
                foreach (SqlParameter outParam in outParameters)
                {
                    if (!firstRow)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(String.Format("{0} as N'{0}'", outParam.ParameterName));

                    firstRow = false;
                }
            }

            if (returnValue)
            {
                // Both conditions mean an output column has already been written; only then does a
                // comma go in front of the return-value column.
                if (sb.Length > 0 && !firstRow)
                {
                    sb.Append(", ");
                }

                sb.Append("@return_value as N'@Return Value'");
            }

            if (sb.Length > 0)
            {
                selectValues = String.Format("SELECT {0};\n", sb.ToString());
            }

            return selectValues;
        }
        
        
        public static void GenerateExecuteStatementToEditor(object sender, ITrl[] trls)
        {
            string scriptText = GenerateExecuteStatement(trls);

            EditorForm edit = Global.MainForm.ActiveDocument as EditorForm;

            // The active document is reused only if it is an editor on the first object's
            // connection and not a database script; otherwise SelectEditor supplies one, and when
            // it returns null nothing is inserted.
            if (edit == null || edit.Connection != trls[0].Connection || edit.DatabaseScript)
            {
                edit = Quest.Toad.Doe.Base.SelectEditorForm.SelectEditor(trls[0].Connection, false);
            }

            if (edit != null)
            {
                Global.MainForm.ActiveDocument = edit;

                edit.Editor.SuspendLayout();

                // The caret offset is saved and restored, so the script is appended at the end of
                // the document while the cursor stays where the user left it.
                int curOffset = edit.Editor.Caret.Offset;

                edit.Editor.Document.AppendText(scriptText);
                edit.Editor.Caret.Offset = curOffset;

                edit.Editor.ResumeLayout();
            }
        }


        public static void GenerateExecuteStatementToFile(object sender, ITrl[] trls)
        {
            string scriptText = GenerateExecuteStatement(trls);

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "sql";
            saveFileDialog1.Filter = "SQL scripts (*.sql)|*.sql|txt files (*.txt)|*.txt|All files (*.*)|*.*";

            DialogResult result = saveFileDialog1.ShowDialog();

            // The file is written only when the user confirms with OK; File.CreateText overwrites
            // any existing file of that name, and WriteLine adds a trailing newline.
            if (result == DialogResult.OK)
            {
                StreamWriter textWriter = File.CreateText(saveFileDialog1.FileName);

                if (textWriter != null)
                {
                    textWriter.WriteLine(scriptText);
                    textWriter.Close();
                }
            }
            saveFileDialog1.Dispose();
        }


        public static void GenerateExecuteStatementToClipboard(object sender, ITrl[] trls)
        {
            string scriptText = GenerateExecuteStatement(trls);

            ConfirmationForm.Show(Confirmations.Clipboard, Global.GetString("Confirmation"), Global.GetString("Script copied to clipboard"));
            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(scriptText, true);
        }
        


        public static void ExecStmtOutputHandler(object sender, ITrl[] trls)
        {
            string scriptOutput = Global.Settings.LastScriptOutput;

            // A setting that matches none of the three cases, including null, makes the handler do
            // nothing.
            switch (scriptOutput)
            {
                case "editor": 
                    GenerateExecuteStatementToEditor(sender, trls);
                    break;
                case "clipboard": 
                    GenerateExecuteStatementToClipboard(sender, trls);
                    break;
                case "file": 
                    GenerateExecuteStatementToFile(sender, trls);
                    break;
            }
        }
        
        
        /// <summary>
        /// Each object in trls adds its own block ending in GO, and objects that are neither
        /// STOREDPROC nor UDF add nothing. parameterText is cleared for each object, while the two
        /// flags are declared fresh inside the loop.
        /// </summary>
        private static string GenerateExecuteStatement(ITrl[] trls)
        {
            StringBuilder resultText = new StringBuilder();
            StringBuilder parameterText = new StringBuilder();
            string answerMsg = Global.GetString("TODO: Set parameter values here");

            foreach (ITrl trl in trls)
            {
                parameterText.Length = 0;

                bool someParams = false;
                bool firstParameter = true;

                if (trl.Parser.Type == "STOREDPROC")
                {
                    resultText.Append(String.Format("-- Execute Procedure {0}\n", TrlScheme.ObjectName(trl)));

                    // Parameter metadata comes from the object's location with /PARAMS appended:
                    // the table rows supply Name, ExtendedType and IsOutput for the DECLARE lines
                    // and the argument list, and the child trls supply default values and comments
                    // for the SET lines.
                    StoredProcParametersTrl parms = new StoredProcParametersTrl( trl.Location + "/PARAMS", trl.Connection);
                    FastTable parmsTable = parms.FastTable;
                    IConnection con = parms.Connection;
                    SSSqlPlatforms version = Utils.GetPlatform(con);
                    ScriptOptions options = ScriptOptions.GetScriptOptionsForRecreateSource(con);

                    ScriptUtils.GetScriptChangeDB(trl.Parser.Schema, resultText, options);

                    // Declare the return value variable
                    string datatypeScriptString = DataType.DataTypeStandardList[EnumDataTypeStandard.int_].ScriptString;
                    // @return_value is declared with the standard int type string before any
                    // parameter variable, because the EXEC below always assigns to it.
                    ScriptUtils.GetScriptDeclareVariable(resultText.AppendLine(), options, version, "@return_value", datatypeScriptString, null);

                    // Declare the variables in the procedure parameter
                    foreach (FastRow dr in parmsTable.Rows)
                    {
                        ScriptUtils.GetScriptDeclareVariable(resultText.AppendLine(), options, version, ((object)dr["Name"]).ToString(), ((object)dr["ExtendedType"]).ToString(), null);

                        // Names are joined into the EXEC argument list with comma separators; for
                        // @a and an output @b this gives "@a, @b OUTPUT".
                        if (firstParameter)
                        {
                            firstParameter = false;
                        }
                        else
                        {
                            parameterText.Append(", ");
                        }
                        parameterText.Append(((object)dr["Name"]).ToString());
                        if ((bool)dr["IsOutput"])
                        {
                            parameterText.Append(" OUTPUT");
                        }

                        someParams = true;
                    }

                    // Set the variable values of the procedure paramters
                    if (someParams)
                    {
                        resultText.Append("\n\n-- ").Append(answerMsg);
                        resultText.AppendLine();
                        foreach (ITrl trlChildren in parms.GetTrls())
                        {
                            string newName = trlChildren.Name;

                            string defaultValue = LanguageDialect.GetColumnDefaultValue(trlChildren, null);
                            if (trlChildren is ITrlDatatypeTemplatable && !String.IsNullOrEmpty(((ITrlDatatypeTemplatable)trlChildren).ValueTemplate))
                            {
                                defaultValue = ((ITrlDatatypeTemplatable)trlChildren).ValueTemplate;
                            }

                            if (trlChildren is ITrlComment && !String.IsNullOrEmpty(((ITrlComment)trlChildren).Comment))
                            {
                                resultText.AppendFormat("SET {0} = {1}; /* {2} */\n", newName, defaultValue, ((ITrlComment)trlChildren).Comment);
                            }
                            else
                            {
                                resultText.AppendFormat("SET {0} = {1};\n", newName, defaultValue);
                            }
                        }
                    }

                    // Generate the execute statement
                    resultText.AppendFormat("\nEXEC {2} = {0} {1};\n", String.Format("{0}.{1}", trl.Parser.Extra[1], trl.Parser.DatabaseObject), parameterText.ToString(), "@return_value");
                    resultText.AppendFormat("\nSELECT 'Return Value' = {0};\n", "@return_value");
                    resultText.Append("GO");
                    resultText.Append(Environment.NewLine).Append(Environment.NewLine);
                }
                else if (trl.Parser.Type == "UDF")
                {
                    resultText.Append(String.Format("-- Execute Function {0}\n", TrlScheme.ObjectName(trl)));

                    UdfParametersTrl parms = new UdfParametersTrl(trl.Location + "/PARAMS", trl.Connection);
                    var parmsTable = parms.FastTable;

                    IConnection con = parms.Connection;
                    SSSqlPlatforms version = Utils.GetPlatform(con);
                    ScriptOptions options = ScriptOptions.GetScriptOptionsForRecreateSource(con);

                    ScriptUtils.GetScriptChangeDB(trl.Parser.Schema, resultText, options);

                    // Declare the variables in the procedure parameter
                    foreach (FastRow dr in parmsTable.Rows)
                    {
                        // Unlike procedures, UDF rows with an empty name are skipped here and in
                        // the SET loop, so they add neither a DECLARE line nor an argument, and no
                        // @return_value is declared for functions.
                        if (!String.IsNullOrEmpty(((object)dr["Name"]).ToString()))
                        {
                            ScriptUtils.GetScriptDeclareVariable(resultText.AppendLine(), options, version, ((object)dr["Name"]).ToString(), ((object)dr["ExtendedType"]).ToString(), null);

                            if (firstParameter)
                            {
                                firstParameter = false;
                            }
                            else
                            {
                                parameterText.Append(", ");
                            }
                            parameterText.Append(((object)dr["Name"]).ToString());
                            if ((bool)dr["IsOutput"])
                            {
                                parameterText.Append(" OUTPUT");
                            }

                            someParams = true;
                        }
                    }

                    // Set the variable values of the procedure paramters
                    if (someParams)
                    {
                        resultText.Append("\n\n-- ").Append(answerMsg);
                        resultText.AppendLine();
                        foreach (ITrl trlChildren in parms.GetTrls())
                        {
                            if (!String.IsNullOrEmpty(trlChildren.Name))
                            {
                                string newName = trlChildren.Name;

                                string defaultValue = LanguageDialect.GetColumnDefaultValue(trlChildren, null);
                                if (trlChildren is ITrlDatatypeTemplatable && !String.IsNullOrEmpty(((ITrlDatatypeTemplatable)trlChildren).ValueTemplate))
                                {
                                    defaultValue = ((ITrlDatatypeTemplatable)trlChildren).ValueTemplate;
                                }

                                if (trlChildren is ITrlComment && !String.IsNullOrEmpty(((ITrlComment)trlChildren).Comment))
                                {
                                    resultText.AppendFormat("SET {0} = {1}; /* {2} */\n", newName, defaultValue, ((ITrlComment)trlChildren).Comment);
                                }
                                else
                                {
                                    resultText.AppendFormat("SET {0} = {1};\n", newName, defaultValue);
                                }
                            }
                        }
                    }

                    UdfTrl udf = trl as UdfTrl;
                    // Non-scalar UDFs are queried with SELECT * FROM. Scalar ones, and any trl
                    // that is not a UdfTrl, are called in a plain SELECT list.
                    if (udf != null && !udf.IsScalar)
                    {
                        // Generate the table-valued function execute statement
                        resultText.AppendFormat("\nSELECT * FROM {0} ({1});\n", String.Format("{0}.{1}", trl.Parser.Extra[1], trl.Parser.DatabaseObject), parameterText.ToString());
                    }
                    else
                    {
                        // Generate the function execute statement
                        resultText.AppendFormat("\nSELECT {0} ({1});\n", String.Format("{0}.{1}", trl.Parser.Extra[1], trl.Parser.DatabaseObject), parameterText.ToString());
                    }

                    resultText.Append("GO");
                    resultText.Append(Environment.NewLine).Append(Environment.NewLine);
                }
            }

            if (BrowserSettings.Instance.AutoFormatGeneratedSQL)
            {
                // Formatting uses the parser of the first object's connection for the combined
                // text of all objects.
                return SqlFormatter.FormatText(((Connection)trls[0].Connection).Parser, resultText.ToString());
            }
            else
            {
                return resultText.ToString();
            }
        }

    }
}
