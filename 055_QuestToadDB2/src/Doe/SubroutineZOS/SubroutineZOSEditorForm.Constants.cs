/*
 * Holds the static constants of the subroutine editor form: a Ctrl+P print shortcut, CALL
 * statement prefixes built around a procedure-name placeholder, label and enum arrays for function
 * and procedure types, and starter bodies for new SQL functions and procedures. Each label array
 * is paired by index with an enum array, so the two must keep the same order.
 */
using ActiproSoftware.Products.Shared.Controls.Popup;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraBars;
using System;
using System.Data;
using System.Resources;
using System.Text;
using System.Web.UI;
using System.Windows.Forms;
using Quest.Data.Core;
using Quest.FastCompare.Shared;
using Quest.FastCompare.Shared.Collections.MultiDict;
using Quest.ToadCommunication;
using Quest.ToadCommunication.FileTransfer;
using Quest.Toad.DB2.Doe.SynEdit;
using Quest.Toad.DB2.Doe.SynEdit.Completion;
using Quest.Toad.DB2.Doe.TemplateColumnDiffViewer;
using Quest.Toad.DB2.Doe.WorkAreaSupportExtentions.RenameSchema;
using Quest.Toad.DB2.DB2Database;
using Quest.Toad.DB2.DB2Database.DB2Schema;
using Quest.Toad.DB2.DB2Database.DB2Schema.SubroutineZOS;
using Quest.Toad.DB2.PlSqlParser.Parser;
using Quest.Toad.DB2.PlSqlParser.SyntaxTree;
using Quest.Toad.DB2.PlSqlParser.SyntaxTree.Statements;
using Quest.Toad.DB2.SyntaxParsing;
using Quest.Toad.Forms;
using Quest.Toad.Preferences;
using Quest.Toad.Preferences.EditorTools.CodeCompletion;
using Quest.Toad.Properties;
using Quest.Toad.Shortcuts;
using Quest.Toad.Util;
using Shortcut = Quest.Toad.Shortcuts.Shortcut;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport
    {
        #region Constants and Shortcuts

        /// <summary>
        /// Registers Ctrl+P under the id "SubroutineZOSEditorForm.Print", with a label that
        /// Global.GetString looks up as a localizable string.
        /// </summary>
        private static readonly Shortcut subroutineBodyPrintShortcut =
            new Shortcut("SubroutineZOSEditorForm.Print", Global.GetString("Print Subroutine body..."), new BarShortcut(Keys.Control | Keys.P));

        //
        // Placeholder for procedure name to create valid CALL statement
        //
        private static string ProcedureVariable = "%BUILD_PROCEDURE%";
        //
        // Build procedure header
        //
        private static readonly string CallProcedureBuilder = "CALL " + ProcedureVariable + "(";
        /// <summary>
        /// Static initializers run in textual order, so ProcedureVariable must stay declared above
        /// both builders; otherwise it would still be null here and concatenate as empty. This
        /// version closes the list with thirteen parameter markers, while CallProcedureBuilder
        /// leaves the parenthesis open.
        /// </summary>
        private static readonly string CallProcedureBuilderFull = "CALL " + ProcedureVariable + "(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
        //
        // Function types and its human readable descriptions
        //
        private static readonly string[] FunctionTypeStrings =
        {
            "External Scalar",
            "External Table",
            "SQL Scalar",
            "SQL Table",
            "Sourced",
            "Inlined SQL Scalar"
        };

        /// <summary>
        /// Matches FunctionTypeStrings by index, six entries each: index 2 "SQL Scalar" pairs with
        /// SQLScalarFunction. A new type must go at the same position in both arrays.
        /// </summary>
        private static readonly SpecificTypeEnum[] FunctionTypeValues =
        {
            SpecificTypeEnum.ExternalScalarFunction,
            SpecificTypeEnum.ExternalTableFunction,
            SpecificTypeEnum.SQLScalarFunction,
            SpecificTypeEnum.SQLTableFunction,
            SpecificTypeEnum.SourcedFunction,
            SpecificTypeEnum.InlinedSQLScalarFunction
        };
        //
        // Use this template for new SQL functions
        //
        private static readonly string SQLFunctionBodyTemplate = "RETURN" + Environment.NewLine +
                                                                 Global.GetString("SQL-function-return-value-expression") + Environment.NewLine;
        //
        // Procedure types and its human readable descriptions
        //
        private static readonly string[] ProcedureTypeStrings =
        {
            "External",
            "SQL"
        };
        /// <summary>
        /// Its three labels line up by index with ProcedureTypeValues: "External SQL" is
        /// ExternalSQLProcedure. The two-entry ProcedureTypeStrings has fewer labels than there are
        /// values.
        /// </summary>
        private static readonly string[] ProcedureTypeStringsV9 =
        {
            "External",
            "External SQL",
            "Native SQL"
        };
        /// <summary>
        /// Index 0 is ExternalProcedure, 1 is ExternalSQLProcedure and 2 is NativeSQLProcedure, in
        /// the same order as the labels.
        /// </summary>
        private static readonly SpecificTypeEnum[] ProcedureTypeValues =
        {
            SpecificTypeEnum.ExternalProcedure,
            SpecificTypeEnum.ExternalSQLProcedure,
            SpecificTypeEnum.NativeSQLProcedure
        };

        //
        // Use this template for new SQL procedures
        //
        private static readonly string SQLProcedureBodyTemplate = "BEGIN" + Environment.NewLine +
                                                                  Global.GetString("SQL-procedure-body;") + Environment.NewLine + "END" + Environment.NewLine;

        #endregion

    }
}
