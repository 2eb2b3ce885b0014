/*
 * Shows a Teradata function's properties in a property view. The constructor binds a shared query
 * to the database and function names parsed from the location. When results arrive, OnQueryDone
 * replaces each coded column with readable text: it inserts a display column at the raw column's
 * position, hides the raw column and fills every row through a ConvertUtils mapping. The added
 * Function type column also marks the table as already rewritten, so a repeated query-done call
 * does not insert the columns a second time. Show binds the trl to a property view control.
 */
using System;
using System.Security.Policy;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Diagnostics;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.FastData;

namespace Quest.Toad.Teradata.Trl.Functions {
    /// <summary>
    /// Implements a trl to show function properties.
    /// </summary>
    [InitStep(InitPriority.BelowNormal)]
    public sealed class FunctionPropertiesTrl : TdBaseSqlTrl, ITrlShowExtended {
        /// <summary>
        /// Shared by every instance: the constructor assigns it, and Init adds the Teradata
        /// statement it runs.
        /// </summary>
        static Sql FunctionInfoSql = new Sql(typeof(FunctionPropertiesTrl), "TableProperties",
            "Get information for a table");

        /// <summary>
        /// Fields come in pairs: the ...Hidden name is the raw result column from the query, and
        /// its partner is the caption of the readable column inserted in its place. externalName is
        /// only recaptioned.
        /// </summary>
        private readonly string deterministicOptHidden = "DeterministicOpt";
        private readonly string deterministicOpt = "Deterministic option";
        private readonly string parameterStyleHidden = "ParameterStyle";
        private readonly string parameterStyle = "Parameter style";
        private readonly string nullCalHidden = "NullCall";
        private readonly string nullCall = "Call with Null parameter";
        private readonly string execProtectionModeHidden = "ExecProtectionMode";
        private readonly string execProtectionMode = "Execution protection mode";
        private readonly string functionTypeHiddenColumn = "FunctionType";
        private readonly string functionType = "Function type";
        private readonly string srcFileLanguageHidden = "SrcFileLanguage";
        private readonly string srcFileLanguage = "File language";
        private readonly string noSQLDataAccessHidden = "NoSQLDataAccess";
        private readonly string noSQLDataAccess = "SQL data access";
        private readonly string externalName = "ExternalName";

        /// <summary>
        /// columns to be hidden.
        /// </summary>
        private string[] columnToHide = new string[] { "NumParameters", "ParameterDataTypes"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionPropertiesTrl"/> class.
        /// </summary>
        /// <param name="uri">Trl uri.</param>
        /// <param name="conn">Database connection.</param>
        public FunctionPropertiesTrl(string uri, IConnection conn)
            : base(uri, conn) {
            Sql = FunctionInfoSql;
            // Order follows the registered statement: the database name first, then the function's
            // specific name, both parsed from the location.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
            Name = Global.GetString("Properties");
            QueryDone += new EventHandler(QueryDone_EventHandler);
        }

        /// <summary>
        /// query done event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        protected override void OnQueryDone(object sender) {
            FastTable table = FastTable;
            table.BeginLoadData();
            try {
                //if it's already modified, return, otherwise it will replay for modification and cause exception.
                if (table.Columns.Contains(functionType)) {
                    // Returning here still runs the finally block, so the table is accepted and
                    // loading ends even when nothing is rewritten.
                    return;
                }

                // This step must keep adding the Function type column, because that column is what
                // the guard above checks to detect an already rewritten table.
                setFunctionType(table);
                setExternalName(table);
                setFileLanguage(table);
                setSQLDataAccess(table);
                setParameterStyle(table);
                setDeterministicOpt(table);
                setNullCall(table);
                setExecProtectionMode(table);
                // NumParameters and ParameterDataTypes remain in the table but are hidden from the
                // view.
                CommonUtils.HideColumns(table, columnToHide);
            }
            finally {
                // Accepting changes here leaves the inserted values as committed data rather than
                // pending row edits.
                table.AcceptChanges();
                table.EndLoadData();
            }
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setExecProtectionMode(FastTable table) {
            int index = table.Columns.IndexOf(execProtectionModeHidden);
            // Inserting at the raw column's index puts the readable column in its place and shifts
            // the raw one right. For example, a raw column at index 5 becomes index 6 and is
            // hidden, and the new column takes index 5.
            table.Columns.Insert(index, new FastColumn(execProtectionMode, typeof(string)));
            FastUtil.HideColumn(table, execProtectionModeHidden);
            foreach (FastRow row in FastTable) {
                // Each row's raw code is passed to the mapping as a string, and the mapping's
                // result is stored in the new column.
                row[execProtectionMode] = ConvertUtils.GetExecProtectionMode(row[execProtectionModeHidden].ToString());
            }

            // Each helper accepts its own changes, so if a later step throws, the columns added by
            // earlier steps are already committed.
            table.AcceptChanges();
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setNullCall(FastTable table) {
            int index = table.Columns.IndexOf(nullCalHidden);
            table.Columns.Insert(index, new FastColumn(nullCall, typeof(string)));
            FastUtil.HideColumn(table, nullCalHidden);
            foreach (FastRow row in FastTable) {
                row[nullCall] = ConvertUtils.GetNullCall(row[nullCalHidden].ToString());
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setDeterministicOpt(FastTable table) {
            int index = table.Columns.IndexOf(deterministicOptHidden);
            table.Columns.Insert(index, new FastColumn(deterministicOpt, typeof(string)));
            FastUtil.HideColumn(table, deterministicOptHidden);
            foreach (FastRow row in FastTable) {
                row[deterministicOpt] = ConvertUtils.GetDeterministicOpt(row[deterministicOptHidden].ToString());
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setParameterStyle(FastTable table) {
            int index = table.Columns.IndexOf(parameterStyleHidden);
            table.Columns.Insert(index, new FastColumn(parameterStyle, typeof(string)));
            FastUtil.HideColumn(table, parameterStyleHidden);
            foreach (FastRow row in FastTable) {
                // GetParameterStyle's result is turned into text with ToString, as with the file
                // language and function type mappings. The other mappings' results are stored as
                // returned.
                row[parameterStyle] = ConvertUtils.GetParameterStyle(row[parameterStyleHidden].ToString()).ToString();
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setSQLDataAccess(FastTable table) {
            int index = table.Columns.IndexOf(noSQLDataAccessHidden);
            table.Columns.Insert(index, new FastColumn(noSQLDataAccess, typeof(string)));
            FastUtil.HideColumn(table, noSQLDataAccessHidden);
            foreach (FastRow row in FastTable) {
                row[noSQLDataAccess] = ConvertUtils.GetStringValueFromSQLDataAccess(row[noSQLDataAccessHidden].ToString());
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setFileLanguage(FastTable table) {
            int index = table.Columns.IndexOf(srcFileLanguageHidden);
            table.Columns.Insert(index, new FastColumn(srcFileLanguage, typeof(string)));
            FastUtil.HideColumn(table, srcFileLanguageHidden);
            foreach (FastRow row in FastTable) {
                row[srcFileLanguage] = ConvertUtils.GetLanuage(row[srcFileLanguageHidden].ToString()).ToString();
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Set caption of ExternalName.
        /// </summary>
        private void setExternalName(FastTable table) {
            // The external name needs no conversion and keeps its own column; only its caption
            // changes.
            table.Columns[externalName].Caption = "External name";
        }

        /// <summary>
        /// Set value.
        /// </summary>
        private void setFunctionType(FastTable table) {
            int index = table.Columns.IndexOf(functionTypeHiddenColumn);
            table.Columns.Insert(index, new FastColumn(functionType, typeof(string)));
            FastUtil.HideColumn(table, functionTypeHiddenColumn);
            foreach (FastRow row in FastTable) {
                // FunctionListTrl builds a function's location segment with the same
                // GetFunctionType(...).ToString() call, so this text matches the type name that
                // FunctionTrl parses back from its location.
                row[functionType] = ConvertUtils.GetFunctionType(row[functionTypeHiddenColumn].ToString()).ToString();
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() {
            // Adds the function properties statement for Teradata 6.0 to the shared Sql object
            // used by every instance.
            FunctionInfoSql.Add(SelectStatements.FunctionPropertiesSql, "Teradata", "6.0");
        }

		/// <summary>
		/// Show this trl in DOV mode.
		/// </summary>
		public Control Show(Control previous) {
			// The previous control is passed to CheckControl, and the control it returns is bound
			// to this trl before being returned.
			var control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;
			return control;
		}

		/// <summary>
		/// Show this trl in DOV mode.
		/// </summary>
		public Control Show() {
			// Passing null gives CheckControl no previous control to work from.
			return Show(null);
		}
	}
}
