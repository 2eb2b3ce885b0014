/*
 * Builds a SQL script that runs one selected SAP HANA procedure or function, opens it in a new
 * editor bound to that object's connection, and executes it at once. Both handlers first write a
 * block comment listing the parameters, then the call itself: a CALL, a SELECT from a result view
 * WITH PARAMETERS, or a SELECT of a function. Input values come from StatementParameters. It keeps
 * only Input and InputOutput parameters and shows a modal bind-variables dialog for them.
 * Cancelling that dialog throws, so no editor is opened. Values are written into the text as
 * literals, and Output parameters become "?" markers.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Sap.Data.Hana;

namespace Quest.Toad.SAPHana.Actions
{
    /// <summary>
    /// Action class for the Execute procedure.
    /// </summary>
    public sealed class ExecuteAction
    {
        #region Public Methods
        /// <summary>
        /// Creates the execution script
        /// </summary>
        /// <param name="sender">The button item.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public static void ExecuteProcedure(object sender, ItemClickEventArgs e)
        {
            // With no registered action entry for the clicked item, nothing happens.
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            if (actionEntry == null) {
                return;
            }

            ITrl[] dataTrls = actionEntry.UIInvocationPoint.GetDataTrls();
            // Exactly one selected object is required. The cast below assumes it is a ProcedureTrl
            // and throws InvalidCastException for any other type.
            if (dataTrls == null || dataTrls.Length != 1) {
                return;
            }

            StringBuilder commentSqlBuilder = new StringBuilder();
            StringBuilder exeSqlBuilder = new StringBuilder();
            ProcedureTrl procTrl = (ProcedureTrl)dataTrls[0];
            List<IDataParameter> procParams = null;
            //Get the procedure parameters
            procParams = procTrl.ObtainProcedureParameters();
            ITrlScheme scheme = procTrl.Connection.Scheme;

            StringBuilder sqlStatementBuilder = new StringBuilder();
            commentSqlBuilder.Append("/*Executing procedure ");
            commentSqlBuilder.AppendLine(procTrl.Name);
            if (procParams != null && procParams.Count > 0) {
                // The foreach casts each parameter to HanaParameter, so a list holding another
                // IDataParameter type throws here.
                foreach (HanaParameter param in procParams) {
                    commentSqlBuilder.Append(param.ParameterName);
                    commentSqlBuilder.Append(" ");
                    // An Output parameter reported as AnsiString with Size 0 is written as
                    // TABLE_TYPE instead of its DbType name; every other parameter shows its
                    // DbType.
                    if (param.Direction == ParameterDirection.Output && param.DbType == DbType.AnsiString  && param.Size == 0) {
                        commentSqlBuilder.Append("TABLE_TYPE");
                    } else {
                        //Insert datatype
                        commentSqlBuilder.Append(param.DbType.ToString());
                    }
                    commentSqlBuilder.Append(" ");
                    //Insert direction
                    commentSqlBuilder.AppendLine(param.Direction.ToString());
                }
            }

            // Closes the block comment, then writes a line holding one space before the executable
            // statement starts.
            commentSqlBuilder.AppendLine("*/");
            commentSqlBuilder.AppendLine(" ");

            //exec
            if (procTrl.ResultView != null) {
                // A procedure with a result view is run as a SELECT from that view. Each input
                // value becomes a 'placeholder' pair with the parameter name lowercased. Example:
                // input PARAM1 with value O'Brien gives 'placeholder' = ('$$param1$$',
                // 'O''Brien').
                exeSqlBuilder.AppendFormat("SELECT * FROM {0} WITH PARAMETERS (", procTrl.ResultView);
                if (procParams != null && procParams.Count > 0) {
                    object[] values = null;
                    values = StatementParameters(procTrl.Connection, procParams);

                    // The values array holds one entry per Input or InputOutput parameter, in list
                    // order. The enumerator over the full list is stepped forward in parallel to
                    // find the name matching each value.
                    var toIter = procParams.GetEnumerator();
                    for (int i = 0; i < values.Length; i++) {
                        if (i > 0) {
                            exeSqlBuilder.Append(", ");
                        }
                        exeSqlBuilder.Append("'placeholder' = ");
                        // The loop body is empty. MoveNext repeats until Current is an Input or
                        // InputOutput parameter, so the i-th value is paired with the i-th input
                        // parameter.
                        do {} while (toIter.MoveNext() && toIter.Current.Direction != ParameterDirection.Input && toIter.Current.Direction != ParameterDirection.InputOutput);
                        // Single quotes in the value are doubled so the literal stays closed. A
                        // null Value becomes an empty string through Convert.ToString.
                        exeSqlBuilder.AppendFormat("('$${0}$$', '{1}')",toIter.Current.ParameterName.ToLower(CultureInfo.InvariantCulture), Convert.ToString(((IDataParameter)values[i]).Value).Replace("'", "''"));
                    }
                }
                // The closing parenthesis is always written, so a view with no parameters gets
                // "WITH PARAMETERS ()".
                exeSqlBuilder.Append(')');
            } else {
                exeSqlBuilder.Append("CALL ");

                string tempsp, tempschema;
                //  HANA Hack to quote procedure names in one specific case (;0)
                if (procTrl.Name.Contains(";"))
                {
                    // For names with a semicolon, only the part before the first semicolon is
                    // tested and quoted. The suffix from the semicolon on is appended unchanged,
                    // so quoting never wraps it.
                    int iLocSemi = procTrl.Name.IndexOf(";");
                    string sMainProc = procTrl.Name.Substring(0, iLocSemi);    //test1
                    string sSuffix = procTrl.Name.Substring(iLocSemi, (procTrl.Name.Length - iLocSemi));   //(;0)

                    tempsp = scheme.NeedsQuoteInSql(procTrl.Connection, sMainProc) ? scheme.Quote(procTrl.Connection, sMainProc, true) : sMainProc;
                    tempsp += sSuffix;
                }
                else
                {
                    tempsp = scheme.NeedsQuoteInSql(procTrl.Connection, procTrl.Name) ? scheme.Quote(procTrl.Connection, procTrl.Name, true) : procTrl.Name;
                }

                //schema name
                tempschema = scheme.NeedsQuoteInSql(procTrl.Connection, procTrl.Parser.Schema) ? scheme.Quote(procTrl.Connection, procTrl.Parser.Schema, true) : procTrl.Parser.Schema;

                // The call target is always schema-qualified. Each part is quoted only where the
                // scheme says it needs quoting.
                exeSqlBuilder.Append(string.Format("{0}.{1}", tempschema, tempsp));

                object[] parameterValues = null;
                if (procParams != null && procParams.Count > 0) {
                    parameterValues = StatementParameters(procTrl.Connection, procParams);
                }

                if (parameterValues != null)
                {
                    // Rebuilds the argument list in declaration order. Output parameters keep
                    // their own object, and every other parameter takes the next dialog value.
                    // Once the values run out, the rest are used as they are. Example: (A In, B
                    // Out, C In) with values [a, c] gives [a, B, c].
                    List<IDataParameter> callParams = new List<IDataParameter>();
                    int j = 0;
                    for (int i = 0; i < procParams.Count; i++)
                    {
                        if (procParams[i].Direction == ParameterDirection.Output || j >= parameterValues.Length) {
                            callParams.Add(procParams[i]);
                        }
                        else {
                            callParams.Add((IDataParameter)parameterValues[j++]);
                        }
                    }

                    if (callParams != null && callParams.Count > 0) {
                        // CommaDelimitedStringCollection joins its entries with commas in
                        // ToString, which gives the argument text.
                        System.Configuration.CommaDelimitedStringCollection parameters = new System.Configuration.CommaDelimitedStringCollection();
                        foreach (DbParameter parameter in callParams) {
                            // A non-output argument whose Value is null is left out entirely. The
                            // arguments after it shift left.
                            if(parameter.Value == null && !parameter.Direction.Equals(ParameterDirection.Output))
                            {
                                continue;
                            }

                            // Output and InputOutput arguments become "?" markers. String-typed
                            // values are unquoted and then requoted as literals through the
                            // scheme. All other values are written with their ToString form.
                            if (parameter.Direction.Equals(ParameterDirection.Output) || parameter.Direction == ParameterDirection.InputOutput) {
                                parameters.Add("?");
                            } else if (Global.IsDbTypeStringType(parameter.DbType)) {
                                string parameterText = scheme.Unquote(procTrl.Connection, parameter.Value.ToString(), false);
                                parameters.Add(string.Format("{0}", scheme.Quote(procTrl.Connection, parameterText, false)));

                            } else {
                                parameters.Add(string.Format("{0}", parameter.Value));
                            }
                        }
                        // If every argument was dropped, this still writes "()".
                        exeSqlBuilder.Append("(");
                        exeSqlBuilder.Append(parameters.ToString());
                        exeSqlBuilder.AppendLine(")");
                    }
                }
            }
            // The parameter comment always comes before the executable statement in the final
            // script.
            sqlStatementBuilder.Append(commentSqlBuilder.ToString());
            sqlStatementBuilder.Append(exeSqlBuilder.ToString());


            // The script is loaded, bound to the procedure's connection, added to the main window,
            // and only then executed.
            EditorForm newEditorForm = new EditorForm();

            newEditorForm.ReceiveSql(sqlStatementBuilder.ToString());

            newEditorForm.Connection = procTrl.Connection;
            Global.MainForm.AddDocument(newEditorForm);
            newEditorForm.ExecuteSqlScript();
        }

        /// <summary>
        /// Creates the execution script
        /// </summary>
        /// <param name="sender">The button item.</param>
        /// <param name="e">The <see cref="T:DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public static void ExecuteFunction(object sender, ItemClickEventArgs e)
        {
            // Same guards as for procedures. The cast below throws if the single selected object
            // is not a FunctionTrl.
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            if (actionEntry == null) {
                return;
            }

            ITrl[] dataTrls = actionEntry.UIInvocationPoint.GetDataTrls();
            if (dataTrls == null || dataTrls.Length != 1) {
                return;
            }

            StringBuilder commentSqlBuilder = new StringBuilder();
            StringBuilder exeSqlBuilder = new StringBuilder();
            var funcTrl = (FunctionTrl)dataTrls[0];
            List<IDataParameter> funcParams = null;
            //Get the function parameters
            funcParams = funcTrl.ObtainFunctionParameters();
            ITrlScheme scheme = funcTrl.Connection.Scheme;

            StringBuilder sqlStatementBuilder = new StringBuilder();
            commentSqlBuilder.Append("/*Executing procedure ");
            commentSqlBuilder.AppendLine(funcTrl.Name);
            if (funcParams != null && funcParams.Count > 0) {
                // The comment lists funcTrl.Parameters, not the list from
                // ObtainFunctionParameters. That list only decides whether anything is written.
                // Table-typed parameters show as "Datatype = TableType".
                foreach (ParameterTrl cparm in funcTrl.Parameters) {
                    commentSqlBuilder.Append(cparm.Name);
                    commentSqlBuilder.Append(" ");
                    if (!string.IsNullOrEmpty(cparm.TableType)) {
                        commentSqlBuilder.Append(cparm.Datatype);
                        commentSqlBuilder.Append(" = ");
                        commentSqlBuilder.Append(cparm.TableType);
                    } else {
                        commentSqlBuilder.Append(cparm.Datatype);
                    }
                    commentSqlBuilder.Append(" ");
                    //Insert direction
                    commentSqlBuilder.AppendLine(cparm.Direction.ToString());
                }
            }
            commentSqlBuilder.AppendLine("*/");
            commentSqlBuilder.AppendLine(" ");

            //exec
            exeSqlBuilder.Append("SELECT ");
            string tempfunc, tempschema;
            tempfunc = scheme.NeedsQuoteInSql(funcTrl.Connection, funcTrl.Name) ? scheme.Quote(funcTrl.Connection, funcTrl.Name, true) : funcTrl.Name;
            //schema name
            tempschema = scheme.NeedsQuoteInSql(funcTrl.Connection, funcTrl.Parser.Schema) ? scheme.Quote(funcTrl.Connection, funcTrl.Parser.Schema, true) : funcTrl.Parser.Schema;
            // A table function is selected FROM. A scalar function is selected as an expression
            // and later gets " FROM DUMMY".
            if (funcTrl.IsReturningTableType)
            {
                exeSqlBuilder.Append(string.Format("* FROM {0}.{1}", tempschema, tempfunc));
            }
            else
            {
                exeSqlBuilder.Append(string.Format("{0}.{1}", tempschema, tempfunc));
            }

            object[] parameterValues = null;
            if (funcParams != null && funcParams.Count > 0) {
                parameterValues = StatementParameters(funcTrl.Connection, funcParams);
            }

            if (parameterValues != null)
            {
                // ReturnValue parameters drive the loop below. With more than one, each return
                // parameter gets its own select item: a full call followed by .ParameterName.
                var outParams = funcParams.Where(x=> x.Direction == ParameterDirection.ReturnValue);
                var tableTypeIter = outParams.GetEnumerator();
                var tableTypeEnumeratorIter = outParams.Count() > 1;
                bool haveAnotherTableType = false;

                // Moves to the first return parameter. If there is none, Current is never read,
                // because the multi-return flag is false.
                tableTypeIter.MoveNext();
                do {
                    List<IDataParameter> callParams = new List<IDataParameter>();
                    // Unlike the procedure path, all dialog values come first and every Output
                    // parameter is appended after them, not placed by position.
                    for (int i = 0; i < parameterValues.Length; i++) {
                        callParams.Add((IDataParameter)parameterValues[i]);
                    }

                    for (int i = 0; i < funcParams.Count; i++) {
                        if (funcParams[i].Direction == ParameterDirection.Output) {
                            callParams.Add(funcParams[i]);
                        }
                    }

                    if (callParams != null && callParams.Count > 0) {
                        System.Configuration.CommaDelimitedStringCollection parameters = new System.Configuration.CommaDelimitedStringCollection();
                        foreach (DbParameter parameter in callParams) {
                            // Null input values are skipped, and markers and literals follow the
                            // same rules as in ExecuteProcedure.
                            if(parameter.Value == null && !parameter.Direction.Equals(ParameterDirection.Output))
                            {
                                continue;
                            }

                            if (parameter.Direction.Equals(ParameterDirection.Output)   ||  parameter.Direction == ParameterDirection.InputOutput) {
                                parameters.Add("?");
                            } else if (Global.IsDbTypeStringType(parameter.DbType)) {
                                string parameterText = scheme.Unquote(funcTrl.Connection, parameter.Value.ToString(), false);
                                parameters.Add(string.Format("{0}", scheme.Quote(funcTrl.Connection, parameterText, false)));
                            } else {
                                parameters.Add(string.Format("{0}", parameter.Value));
                            }
                        }
                        // Append, not AppendLine, so a ".ReturnName" suffix can follow the closing
                        // parenthesis.
                        exeSqlBuilder.Append("(");
                        exeSqlBuilder.Append(parameters.ToString());
                        exeSqlBuilder.Append(")");
                    } else {
                        // Reached only when the dialog returned no values and there are no Output
                        // parameters. If the function has no parameters at all, this whole block
                        // is skipped.
                        if (!funcTrl.IsReturningTableType)
                        {
                            // To Avoid run-time error
                            exeSqlBuilder.Append("()");
                        }
                    }
                    if (tableTypeEnumeratorIter)
                    {
                        // Append each returned table type, one select item per return parameter
                        exeSqlBuilder.AppendFormat(".{0}",tableTypeIter.Current.ParameterName);
                        // Example: return parameters R1 and R2, argument 1, table function: the
                        // result is "SELECT * FROM S.F(1).R1, S.F(1).R2". The do-while repeats the
                        // call text once per return parameter.
                        haveAnotherTableType= tableTypeIter.MoveNext();
                        if (haveAnotherTableType) {
                            exeSqlBuilder.AppendFormat(", {0}.{1}", tempschema, tempfunc);
                        }
                    }
                } while (haveAnotherTableType);
            }

            // A scalar SELECT needs a FROM clause, and DUMMY is HANA's one-row system table.
            if (!funcTrl.IsReturningTableType)
            {
                exeSqlBuilder.Append(" FROM DUMMY");
            }
            sqlStatementBuilder.Append(commentSqlBuilder.ToString());
            sqlStatementBuilder.Append(exeSqlBuilder.ToString());

            // As with procedures, the script is bound to the function's connection and run as soon
            // as it is added.
            EditorForm newEditorForm = new EditorForm();

            newEditorForm.ReceiveSql(sqlStatementBuilder.ToString());

            newEditorForm.Connection = funcTrl.Connection;
            Global.MainForm.AddDocument(newEditorForm);
            newEditorForm.ExecuteSqlScript();
        }

        /// <summary>
        /// Delegate type that lets InternalStatementParameters be passed to Global.Invoke with its
        /// two arguments.
        /// </summary>
        private delegate IDataParameter[] InternalStatementParametersHandler(IConnection connection, IDataParameter[] param);
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Returns null for a null or empty list. Otherwise it returns the dialog's parameters for
        /// the Input and InputOutput entries only, in list order, typed as object[] so callers cast
        /// each element back.
        /// </summary>
        private static object[] StatementParameters(IConnection connection, List<IDataParameter> procParams)
        {
            if (procParams != null && procParams.Count >0) {
                IDataParameter[] valueRequires = procParams.FindAll(delegate (IDataParameter param) { return param.Direction.Equals(ParameterDirection.Input) || param.Direction.Equals(ParameterDirection.InputOutput); }).ToArray();
                IDataParameter[] parameterValues;

                // When Global reports that an invoke is required, the dialog call is routed
                // through Global.Invoke instead of running directly.
                if (Global.InvokeRequired) {
                    parameterValues = (IDataParameter[])(Global.Invoke(new InternalStatementParametersHandler(InternalStatementParameters), connection, valueRequires));
                } else {
                    parameterValues = InternalStatementParameters(connection, valueRequires);
                }

                // Array covariance lets the IDataParameter[] be returned as object[] without
                // building a new array.
                object[] resultValues = parameterValues;
                return resultValues;
            }
            return null;
        }

        private static IDataParameter[] InternalStatementParameters(IConnection connection, IDataParameter[] param)
        {
            // With no input parameters, no dialog is shown and an empty array is returned.
            // Procedures with only outputs still get a non-null result.
            if (param.Length == 0) {
                return new List<IDataParameter>().ToArray();
            }
            using (BindVariablesForm form = new BindVariablesForm(connection))
            {
                // The grid shows only the global bind variables that match these parameters. Data
                // type and direction cannot be edited.
                form.ParameterControl.Variables = Global.BindVariables.Filtered(null, param);
                form.ParameterControl.EditableDataType = false;
                form.ParameterControl.EditableDirection = false;

                // Every value is cleared to DBNull before the dialog opens, so no earlier value is
                // prefilled.
                foreach (DataRow dr in form.ParameterControl.Variables.Rows)
                    dr["Value"] = DBNull.Value;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // On OK, the entered values are committed and written back to the global bind
                    // variables before the parameters are returned.
                    form.ParameterControl.Variables.AcceptChanges();
                    Global.BindVariables.Update(form.ParameterControl.Variables);
                    return form.ParameterControl.GetParameters();
                }

                // Any result other than OK throws InformationException, which ends the calling
                // handler before any editor is created.
                throw new InformationException(Confirmations.Aborted, SystemIcons.Warning, Global.GetString("Aborted execution."));
            }
        }
        #endregion Private Methods
    }
}
