/*
 * Static values for the function form: labels for each kind of function, starter body text for SQL
 * and PL/SQL functions, and a Ctrl+P shortcut for printing the body.
 */
using DevExpress.XtraBars;
using Quest.Toad.Shortcuts;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;
using Shortcut = Quest.Toad.Shortcuts.Shortcut;

namespace Quest.Toad.DB2.Doe.Function
{
    public sealed partial class FunctionForm : DB2BaseDoeForm
    {
        /// <summary>
        /// One label per function kind, matched by exact text, so spelling and case matter.
        /// </summary>
        private static string TypeExternalScalar = "External Scalar";
        private static string TypeExternalTable = "External Table";
        private static string TypeSQLRow = "SQL Row";
        private static string TypeSQLScalar = "SQL Scalar";
        private static string TypeSQLTable = "SQL Table";
        private static string TypePLSQL = "PL/SQL";
        private static string TypeSourced = "Sourced";
        private static string TypeTemplate = "Template";
        private static string TypeAggregateInterface = "Aggregate Interface";
        /// <summary>
        /// Global.GetString returns a format string whose {0} becomes Environment.NewLine, so the
        /// template has two lines: "RETURN" and a placeholder expression.
        /// </summary>
        private static readonly string DefaultSQLBody = string.Format(Global.GetString("RETURN {0}SQL-function-return-value-expression"), System.Environment.NewLine);
        /// <summary>
        /// Each {0} becomes a line break, giving a tab-indented skeleton of declarations, BEGIN,
        /// body, EXCEPTION handler and END.
        /// </summary>
        private static readonly string DefaultPLSQLBody = string.Format(Global.GetString("\tPL/SQL-declarations{0}BEGIN{0}\tPL/SQL-function-body{0}\t\tEXCEPTION{0}\t\t\tException-handling{0}END"), System.Environment.NewLine);
        /// <summary>
        /// Registered under the id "FunctionsForm.Print", with Ctrl+P as the key binding.
        /// </summary>
        private static readonly Shortcut functionBodyPrintShortcut = new Shortcut("FunctionsForm.Print", Global.GetString("Print Function body..."), new BarShortcut(Keys.Control | Keys.P));
    }
}
