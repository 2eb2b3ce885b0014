/*
 * Checks the z/OS table editor's inputs and, only if every check passes, builds the CREATE or
 * ALTER script for the table. GetScript walks the general settings, each column, the partitions,
 * archiving, periods, hash organization and accelerator options in turn. Each problem becomes a
 * ScriptError that names the editor page, the control and, where given, the property the user must
 * fix. When no error was recorded, a NotificationInfo for a create or an alter is filled with the
 * output of GenerateScript and attached to the returned ScriptInfo.
 */
using DorleRia.Schema.DB2.DBModel;
namespace Quest.Toad.DB2.Doe.TableZOS
{
    using Quest.Toad.DB2.AdditionalFunctionality;
    using Quest.Toad.DB2.Trl.Table;
    using Quest.Toad.Doe;
    using Quest.Toad.Doe.Base;
    using Quest.Toad.Documents.Plugin.Commands;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Notification;
    using Quest.Toad.Plugin;
    using Quest.Toad.Processing;
    using Quest.Toad.Properties;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    using Quest.Toad.Versioning;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using Quest.Toad.GlobalizedProperties;

    public sealed partial class TableEditorZOS : DB2DoeFormWithControllerSupport
    {
        /// <summary>
        /// Errors are gathered rather than thrown, so one call reports every problem at once;
        /// script text is produced only when the error list is still empty at the end.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            // The lobColumns field is set back to false at the start of every call, before any
            // check or script generation runs.
            lobColumns = false;

            ScriptInfo scriptInfo = new ScriptInfo();

            // A blank or whitespace-only table name is an error on the General page, with focus
            // placed on the name box.
            if (IsNullOrWhiteSpace(tbName.Text))
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing name"), Global.GetString("You need to enter a name"), this.pageGeneral, tbName, null));
            }
            // The table creator (schema) is required in the same way as the name; the error points
            // at the schema control.
            if (IsNullOrWhiteSpace(schemaListControl.SchemaName))
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing table creator"), Global.GetString("You need to enter a target table creator")
                                                    , this.pageGeneral, schemaListControl.SchemaControl, null));
            }

            // With no columns, only this error is recorded and the whole per-column block below is
            // skipped, including the identity count and the data check for alters.
            if (_tableProps.Columns.Count == 0)
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Columns not defined"), Global.GetString("You need to add at least one column"), this.pageColumns, splitContainer1.Panel1, null));
            }
            else
            {
                // For an alter, bTableHasData is refreshed from the original table node. Later
                // checks use it to decide whether shortening a column needs the user's
                // confirmation.
                if (IsAlter)
                {
                    CNS2Table table = (CNS2Table)Controller.GetOriginalNode<CNS2Table_ZOS>();
                    bTableHasData = table.HasData;
                }

                // This counts generated AS IDENTITY columns across the whole table. Two or more
                // identity columns give one error in total, not one per column.
                if ((from cp in _tableProps.Columns where cp.EnumDflt == TabColDfltEnum.Gerenated && cp.GeneratedType == "AS IDENTITY" select cp).Count() > 1)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Identity is specified more than one time"),
                                                          Global.GetString("A column with IDENTITY can only be specified once"), this.pageColumns, this.columnPropertyGrid, "EnumDflt"));
                }

                bool bIsThereAnyRowIdColumn = false;
                bool bIsThereAnySecLabelColumn = false;

                foreach (ZosTableColumnProperties columnProps in _tableProps.Columns)
                {
                    // The length guard lets Substring(0, 4) run without throwing; a shorter
                    // display such as "XML" skips the length and precision checks.
                    if (columnProps.DataTypeDisplay.Length > 3)
                    {
                        string sDataTypeDisplayPrefix = columnProps.DataTypeDisplay.Substring(0, 4);
                        // The types are matched on their first four characters, so "VARCHAR"
                        // becomes "VARC" and "DBCLOB" becomes "DBCL"; each of these needs a length
                        // of at least 1.
                        switch (sDataTypeDisplayPrefix)
                        {
                        case "CHAR":        // CHAR and CHARACTER
                        case "BLOB":
                        case "CLOB":
                        case "DBCL":        // DBCLOB
                        case "GRAP":        // GRAPHIC
                        case "VARC":        // VARCHAR
                        case "VARG":        // VARGRAPHIC
                            if (columnProps.Length < 1)
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column length"), Global.GetString("Column length must be > 0"), pageColumns, this.columnPropertyGrid, "Length"));
                                break;
                            }
                            break;
                        }
                        // Any display starting with "DECI" is checked here for a precision of at
                        // least 1 and a scale that is not negative.
                        if (sDataTypeDisplayPrefix == "DECI")       // DECIMAL
                        {
                            if (columnProps.Precision < 1)
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column precision"), Global.GetString("Column precision must be > 0"), pageColumns, this.columnPropertyGrid, "Precision"));
                            }
                            if (columnProps.Scale < 0)
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column scale"), Global.GetString("Column scale must be > 0"), this.pageColumns, splitContainer1.Panel1, null));
                            }
                        }
                    }
                    if (IsNullOrWhiteSpace(columnProps.Name))
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing column name"), Global.GetString("Please enter a column name"), pageColumns, this.columnPropertyGrid, "Name"));
                    }
                    // NOT NULL together with DEFAULT NULL is contradictory, so the column is
                    // rejected and the grid points at the IsNotNulls property.
                    if (columnProps.IsNotNulls && columnProps.EnumDflt == TabColDfltEnum.Default && columnProps.EnumDfltVal == TabColDfltValEnum.NULL)
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"),
                                                              Global.GetString("NOT NULL and DEFAULT NULL column options are mutually exclusive"), this.pageColumns, this.columnPropertyGrid, "IsNotNulls"));
                    }
                    // A nullable column other than XML is rejected when its default option is
                    // Null.
                    if (columnProps.DataTypeDisplay != "XML" && columnProps.IsNotNulls == false && columnProps.EnumDflt == TabColDfltEnum.Null)
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"), Global.GetString("Nullable column must have default value"), pageColumns, this.columnPropertyGrid, "EnumDflt"));
                    }

                    //only one security label
                    if (columnProps.EnumDflt == TabColDfltEnum.SecurityLabel)
                    {
                        // The first security-label column only sets the flag; each later one adds
                        // its own error, so three such columns produce two errors.
                        if (bIsThereAnySecLabelColumn)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column definition"), Global.GetString("Only one column can be defined as a Security Label"), pageColumns, this.columnPropertyGrid, "Name"));
                        }
                        else
                            bIsThereAnySecLabelColumn = true;
                    }

                    // ROWID columns follow the same first-one-wins pattern as security labels,
                    // using their own flag.
                    if (columnProps.DataTypeDisplay == "ROWID")
                    {
                        if (bIsThereAnyRowIdColumn)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column definition"), Global.GetString("Only one column can be defined as a ROWID"), pageColumns, this.columnPropertyGrid, "Name"));

                            if (columnProps.Hidden)
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column combination"), Global.GetString("Columns defined as a ROWID cannot be implicitly hidden"), pageColumns, this.columnPropertyGrid, "Hidden"));
                            }
                        }
                        else
                        {
                            // This marks that a ROWID column has been seen, so any later ROWID
                            // column in the loop is reported.
                            bIsThereAnyRowIdColumn = true;
                        }
                    }
                    // "VARBINARY" does not start with "BINARY", so VARBINARY columns skip this
                    // 0–255 check and are covered by the 0–32704 check below.
                    if (columnProps.DataTypeDisplay.StartsWith("BINARY"))
                    {
                        if (columnProps.Length < 0 || columnProps.Length > 255)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column length"), Global.GetString("Valid range for BINARY columns is 1-255"), this.pageColumns, this.columnPropertyGrid, "Length"));
                        }
                    }
                    // A column whose data type was never fully chosen is reported against the
                    // DistinctType property.
                    if (string.IsNullOrEmpty(columnProps.DataTypeDisplay))
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Not defined datatype"), Global.GetString("Datatype was not completely defined"), pageColumns, this.columnPropertyGrid, "DistinctType"));
                    }
                    if (columnProps.DataTypeDisplay.StartsWith("VARBINARY"))
                    {
                        if (columnProps.Length < 0 || columnProps.Length > 32704)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column length"), Global.GetString("Valid range for VARBINARY columns is 1-32704"), this.pageColumns, this.columnPropertyGrid, "Length"));
                        }
                    }
                    // This applies only when altering a table that holds data. Each existing
                    // column whose length dropped below its original length opens its own
                    // confirmation prompt inside the loop. OK lets the change through, while
                    // Cancel turns it into a blocking error.
                    if (bTableHasData && IsAlter && columnProps.IsExisting && columnProps.Length < columnProps.OrigLength)
                    {
                        DialogResult res = ConfirmationForm.Show(Confirmations.ModificationDecreasingLength, ConfirmationButtons.OKCancel, SystemIcons.Information, Global.ApplicationTitle, "One or more columns definitions have decreased in length. Data may be lost when reloading the table. Continue with changes?");
                        if (res == DialogResult.Cancel)
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Column length decreased"), Global.GetString("Existing data may be lost"), pageColumns, columnPropertyGrid, "Length"));
                    }
                    // The column name is passed to ColumnNameExists, and a true result is reported
                    // as a duplicate name.
                    if (ColumnNameExists(columnProps.Name))
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Duplicate column name"), Global.GetString("The column name specified already exists"), pageColumns, columnPropertyGrid, "Name"));
                    }
                    // A column set to Generated but left with the "None" clause has no GENERATED
                    // definition to emit, so the user must pick one.
                    if (columnProps.EnumDflt == TabColDfltEnum.Gerenated && columnProps.GeneratedType == "None")
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing GENERATED definition"), Global.GetString("Please specify GENERATED column clause"), pageColumns, this.columnPropertyGrid, "GeneratedType"));
                    }

                    // Identity columns must have an exact numeric type, which is checked on a
                    // six-character prefix of the display type.
                    if (columnProps.EnumDflt == TabColDfltEnum.Gerenated && columnProps.GeneratedType == "AS IDENTITY")
                    {
                        // Displays of five characters or fewer, such as "REAL" or "DATE", cannot
                        // be an allowed identity type and go straight to the error in the else
                        // branch.
                        if (columnProps.DataTypeDisplay.Length > 5)
                        {
                            string sDataTypeDisplayPrefix = columnProps.DataTypeDisplay.Substring(0, 6);
                            switch (sDataTypeDisplayPrefix)
                            {
                            case "BIGINT":
                            case "SMALLI":
                            case "INTEGE":
                            case "NUMERI":
                                break;
                            // DECIMAL is accepted only with a scale of 0; for example,
                            // DECIMAL(10,2) has scale 2, so it does not break early and gets the
                            // error.
                            case "DECIMA":
                                if (columnProps.Scale <= 0)
                                    break;
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid identity column"), Global.GetString("Identity columns of type DECIMAL must be have a scale of 0"), pageColumns, this.columnPropertyGrid, "Datatype"));
                                break;
                            // Any other six-character prefix, such as "DOUBLE" or "VARCHA", is not
                            // an allowed identity type.
                            default:
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid identity column"), Global.GetString("Identity columns must be one of the following types: SMALLINT, INTEGER, BIGINT, NUMERIC, or DECIMAL"), pageColumns, this.columnPropertyGrid, "Datatype"));
                                break;
                            }
                        }
                        else
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid identity column"), Global.GetString("Identity columns must be one of the following types: SMALLINT, INTEGER, BIGINT, NUMERIC, or DECIMAL"), pageColumns, this.columnPropertyGrid, "Datatype"));
                        }
                    }
                    // The type name comes from GetDatatypeName rather than the display string.
                    // DECFLOAT then accepts only the two precisions 16 and 34.
                    if (columnProps.GetDatatypeName() == "DECFLOAT" && columnProps.Precision != 16 && columnProps.Precision != 34)
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column precision"), Global.GetString("DECFLOAT column must have a precision of either 16 or 34"), pageColumns, this.columnPropertyGrid, "Datatype"));
                    }
                    // When an identity column has an explicit maximum, MaxVal is converted to the
                    // .NET type of the same width, and an OverflowException becomes an error. For
                    // example, SMALLINT with a maximum of 40000 fails Convert.ToInt16. Types not
                    // listed, such as DECIMAL, get no range check here.
                    if (columnProps.EnumDflt == TabColDfltEnum.Gerenated && columnProps.GeneratedType == "AS IDENTITY" && !columnProps.NoMaximumValue)
                    {
                        try
                        {
                            switch (columnProps.DataTypeDisplay)
                            {
                            case "INTEGER":
                                try
                                {
                                    Convert.ToInt32(columnProps.MaxVal);
                                }
                                catch (OverflowException)
                                {
                                    // These errors are built without a page or control, so they
                                    // carry only a title and a message.
                                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Incorrect max value"), Global.GetString("Max value higher than max value of integer")));
                                }
                                break;
                            case "BIGINT":
                                try
                                {
                                    Convert.ToInt64(columnProps.MaxVal);
                                }
                                catch (OverflowException)
                                {
                                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Incorrect max value"), Global.GetString("Max value higher than max value of bigint")));
                                }
                                break;
                            case "DOUBLE":
                                try
                                {
                                    Convert.ToDouble(columnProps.MaxVal);
                                }
                                catch (OverflowException)
                                {
                                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Incorrect max value"), Global.GetString("Max value higher than max value of double")));
                                }
                                break;
                            case "REAL":
                                try
                                {
                                    Convert.ToSingle(columnProps.MaxVal);
                                }
                                catch (OverflowException)
                                {
                                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Incorrect max value"), Global.GetString("Max value higher than max value of real")));
                                }
                                break;
                            case "SMALLINT":
                                try
                                {
                                    Convert.ToInt16(columnProps.MaxVal);
                                }
                                catch (OverflowException)
                                {
                                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Incorrect max value"), Global.GetString("Max value higher than max value of smallint")));
                                }
                                break;
                            }
                        }
                        catch (OverflowException)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Incorrect max value"), Global.GetString("Max value higher than max value of type")));
                        }
                    }

                    // The ROW BEGIN and ROW END checks look only at GeneratedType, not at
                    // EnumDflt. Both kinds must be NOT NULL and must be a TIMESTAMP of precision
                    // 12; Contains accepts both the WITH and WITHOUT TIME ZONE forms.
                    if (columnProps.GeneratedType == "AS ROW BEGIN" || columnProps.GeneratedType == "AS ROW END")
                    {
                        if (!columnProps.IsNotNulls)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid row transaction timestamp column definition"), Global.GetString("NOT NULL must be specified for the row transaction column"), pageColumns, this.columnPropertyGrid, "NotNull"));
                        }
                        if (!columnProps.DataTypeDisplay.Contains("TIMESTAMP") || columnProps.Precision != 12)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid datatype or precision for row transaction timestamp column"),
                                                                  Global.GetString("Valid datatypes is TIMESTAMP(12) WITHOUT TIME ZONE or TIMESTAMP(12) WITH TIME ZONE"), pageColumns, this.columnPropertyGrid, "DataType"));
                        }
                    }

                    // A transaction start ID column has the same TIMESTAMP(12) type rule as row
                    // begin and end, but no NOT NULL check.
                    if (columnProps.GeneratedType == "AS TRANSACTION START ID")
                    {
                        if (!columnProps.DataTypeDisplay.Contains("TIMESTAMP") || columnProps.Precision != 12)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid datatype or precision for row transaction start id column"),
                                                                  Global.GetString("Valid datatypes is TIMESTAMP(12) WITHOUT TIME ZONE or TIMESTAMP(12) WITH TIME ZONE"), pageColumns, this.columnPropertyGrid, "DataType"));
                        }
                    }

                    // A row change timestamp needs the display to be exactly "TIMESTAMP", so a
                    // display with a time zone suffix fails, and the column must also be NOT NULL.
                    if (columnProps.GeneratedType == "AS ROW CHANGE")
                    {
                        if (columnProps.DataTypeDisplay != "TIMESTAMP")
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid datatype or precision for row change timestamp column"), Global.GetString("Valid datatype is TIMESTAMP(6) WITHOUT TIME ZONE"), pageColumns, this.columnPropertyGrid, "DataType"));
                        }

                        if (!columnProps.IsNotNulls)
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid row change timestamp column definition"), Global.GetString("NOT NULL must be specified for a row change timestamp column"), pageColumns, this.columnPropertyGrid, "NotNull"));
                        }
                    }

                    if (columnProps.EnumDflt == TabColDfltEnum.Gerenated && columnProps.GeneratedType == "AS expression")
                    {
                        // The NONDETERMINISTIC indicator's string form counts as "no expression
                        // chosen yet", so it is rejected.
                        if (columnProps.GeneratedExpression == CNS2Column_ZOS.GeneratedExprToString(CNS2Column_ZOS.GenerateExpressionInd.NONDETERMINISTIC))
                        {
                            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing generated expression."), Global.GetString("Please specify non deterministic generated expression."), this.pageColumns, this.columnPropertyGrid, "GeneratedExpression"));
                        }
                        bool searchWildcard = false;
                        // GetDatatypeForGeneratedExpr returns the datatype the expression needs
                        // and sets searchWildcard. A null result means there is no type to
                        // enforce.
                        CNS2Datatype correctDataType = CNS2Column_ZOS.GetDatatypeForGeneratedExpr(columnProps.GeneratedExpression, columnProps.Length, out searchWildcard);
                        // When a required type exists, an error is raised unless the column's
                        // datatype is set, its name equals the required type's name, and
                        // searchWildcard came back true.
                        if (correctDataType != null && (columnProps.DatatypeTrl == null || columnProps.DatatypeTrl.Name != correctDataType.GetName() || !searchWildcard))
                        {
                            scriptInfo.Errors.Add(new ScriptError(
                                                    Global.GetString("{0} column datatype is not compatible with current generated expression.", columnProps.Name),
                                                    Global.GetString("Compatible datatype for column {0} with generated expression {1} is {2}.", columnProps.Name, columnProps.GeneratedExpression, correctDataType),
                                                    pageColumns,
                                                    columnPropertyGrid,
                                                    "DataType"));
                        }
                    }
                }
            }

            // Partitioning by range (not by size) needs at least one row in the partition grid.
            if (_tableProps.IsPartitioned &&
                !_tableProps.IsPartitionedBySize &&
                this.partitionControl.GridView.RowCount == 0)
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Partitions not defined"), Global.GetString("Partitioning values must be defined for a partitioned table"), pagePartitions, partitionControl, null));
            }

            // The partition DataTable is read on every call, but it is used only inside the
            // range-partitioning branch below.
            DataTable dt = this.partitionControl.DataTable;

            if (_tableProps.IsPartitioned && !_tableProps.IsPartitionedBySize)
            {
                // For each partition row, the limit-key values from its child rows are scanned.
                // SkipWhile drops the leading non-empty values, then Any looks for a filled value
                // after a blank one. For ["10", "", "5"], SkipWhile leaves ["", "5"], and "5"
                // counts as a skip. For ["10", "20", ""], only "" remains, so that row is fine. At
                // most one error is added for the whole grid.
                if ((from DataRow dr in dt.Rows
                     select dr.GetChildRows("Partitions_Columns_FK")
                             .Select(dr2 => (string)dr2["Value"])
                             .SkipWhile(v => v != "")
                             .Any(v => v != "")).Any(hasSkip => hasSkip))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Wrong limit keys in partitions"), Global.GetString("There are skips in limit keys"), pagePartitions, pagePartitions, null));
                }
                // The first limit-key value of every partition row must be filled; one error
                // covers all rows that fail.
                if ((from DataRow dr in dt.Rows
                     select (string)dr.GetChildRows("Partitions_Columns_FK").First()["Value"] == "").Any(isEmpty => isEmpty))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Wrong limit keys in partitions"), Global.GetString("Limit key for first row must be filled in"), pagePartitions, pagePartitions, null));
                }
                string error;
                // LimitValuesValidated supplies its own message through the out parameter, and
                // that message becomes the error's title.
                if (!LimitValuesValidated(out error))
                {
                    scriptInfo.Errors.Add(new ScriptError(error, Global.GetString("Limit key must be numeric"), pagePartitions, pagePartitions, null));
                }
            }
            // A table partitioned by size instead has its growth size capped at 64, reported
            // against the DSSIZE property.
            if (_tableProps.IsPartitionedBySize)
            {
                if (_tableProps.TsPartitionGrowthSize > 64)
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid TS Partition Size"), Global.GetString("Partition size may not exceed 64."), pageGeneral, this.propertyGrid, "DSSIZE"));
            }

            if (_tableProps.IsArchivationEnabled)
            {
                // A missing archive creator and the "(none)" placeholder count the same, so both
                // need a real schema when archiving is on.
                if(_tableProps.TrlArchiveCreator == null ||
                  _tableProps.TrlArchiveCreator.Name == "(none)")
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing Archive Table Schema"), Global.GetString("Archive Table Schema is required when Archiving is Enabled"), pageGeneral, this.propertyGrid, "TrlArchiveCreator"));
                }
                // The archive table name follows the same null-or-"(none)" rule as the archive
                // schema.
                if(_tableProps.TrlArchivationTable == null ||
                  _tableProps.TrlArchivationTable.Name == "(none)")
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing Archive Table Name"), Global.GetString("Archive Table Name is required when Archiving is Enabled"), pageGeneral, this.propertyGrid, "TrlArchivationTable"));
                }                
            }
      
            // Each period rule below adds at most one error, however many periods break it.
            if(_tableProps.IsTemporal)
            {
                if(_tableProps.Periods.Any(period => String.IsNullOrEmpty(period.Name)))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing Period name"), Global.GetString("Please specify Period Name"), pagePeriods, null, null));
                }
                if (_tableProps.Periods.Any(period => String.IsNullOrEmpty(period.BeginColumn) || String.IsNullOrEmpty(period.EndColumn)))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing Period column(s)"), Global.GetString("Please specify Period column(s)"), pagePeriods, null, null));
                }
                // A period with both columns empty also counts as equal here, so it triggers both
                // this error and the missing-column error above.
                if (_tableProps.Periods.Any(period => period.BeginColumn == period.EndColumn))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Period has equal BEGIN and END columns"), Global.GetString("Please specify different Period BEGIN and END columns"), pagePeriods, null, null));
                }
            }  

            if (_tableProps.IsHashOrganized)
            {
                // Each hash key column must match, by name, a table column that is NOT NULL and
                // whose display contains neither "LOB" (which covers BLOB, CLOB and DBCLOB),
                // "DECFLOAT" nor "XML". An empty key passes All, so that case is caught by the
                // count check below.
                if (!_hashKeyCols.All(col => _tableProps.Columns.Any(colProp =>    colProp.IsNotNulls && !colProp.DataTypeDisplay.Contains("LOB") 
                                                                                && !colProp.DataTypeDisplay.Contains("DECFLOAT")   && !colProp.DataTypeDisplay.Contains("XML")
                                                                                && colProp.Name == col)))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Some columns in the hash key do not exist in the table or cannot define a hash key"), Global.GetString("Please correct the Hash Key"), pageHashDataOrg, null, null));
                }

                // An empty hash key gets its own error, since the check above accepts it.
                if (_hashKeyCols.Count == 0)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("The hash key is not specified"), Global.GetString("Please specify the Hash Key"), pageHashDataOrg, null, null));
                }

                if (_hashKeyCols.Count > 64)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("The number of specified columns in the Hash Key exceed 64"), Global.GetString("Please correct the Hash Key"), pageHashDataOrg, null, null));
                }

                // APPEND YES is reported as incompatible with hash organization, pointing at the
                // Append property on the General page.
                if (_tableProps.Append)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("The table is defined with APPEND YES and ORGANIZE BY HASH simultaneously"), 
                        Global.GetString("If the table is defined with APPEND YES, it cannot be hash organized"), 
                        this.pageGeneral, 
                        this.propertyGrid,
                        "Append"));
                }

                // MEMBER CLUSTER is rejected together with hash organization in the same way as
                // APPEND.
                if (_tableProps.MemberCluster)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("The table is defined with MEMBER CLUSTER and ORGANIZE BY HASH simultaneously"),
                        Global.GetString("If the table is defined with MEMBER CLUSTER, it cannot be hash organized"),
                        this.pageGeneral,
                        this.propertyGrid,
                        "MemberCluster"));
                }

                List<string> partitionColsNames = partitionControl.GetPartitionColsNames();
                // The partition columns must be a leading prefix, in the same order, of the hash
                // key columns. If there are more partition columns than key columns, that already
                // fails before any names are compared.
                bool bEqual = partitionColsNames.Count <= _hashKeyCols.Count;      
                if(bEqual)
                {
                    // Worked example: key [A, B, C] with partitions [A, B] matches; partitions [B]
                    // fails at i = 0; partitions [A, B, C, D] fails on the count. An empty
                    // partition list always passes.
                    for (int i = 0; i < partitionColsNames.Count; i++)
                    {
                        if(_hashKeyCols[i] != partitionColsNames[i])
                        {
                            bEqual = false;
                            break;
                        }
                    }
                }
                if(!bEqual)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Partitions and the hash key columns names or order are not equal"), Global.GetString("Please correct partitions columns set or hash key columns set"), pageHashDataOrg, null, null));
                }
            }

            if (_tableProps.IsAcceleratorOnly)
            {
                // The else-if means an accelerator-only table reports either a missing name or an
                // overlong one, never both.
                if (String.IsNullOrEmpty(_tableProps.Accelerator))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Accelerator name is required."), Global.GetString("Please fill in the accelerator name."), pageGeneral, null, null));
                }
                else if (_tableProps.Accelerator.Length > 128)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Accelerator name length limit exceeded."), Global.GetString("Please correct the accelerator name to be max 128 characters long."), pageGeneral, null, null));
                }
            }

            // Script generation runs only when every check above passed, so one error of any kind
            // stops the whole script.
            if (scriptInfo.Errors.Count == 0)
            {
                NotificationInfo info;
                if (IsAlter== false)
                {
                    // For a new table, a TrlParser is filled with type, schema and name, and the
                    // TableTrl built from its result identifies the object to be created.
                    var trlParser = new TrlParser(base.Connection.TypeTrl);
                    trlParser.Type = "TABLE";
                    trlParser.Schema = NameToModel(schemaListControl.SchemaName);
                    trlParser.DatabaseObject = NameToModel(tbName.Text);
                    info = new NotificationInfo(ObjectActivity.Create, new TableTrl(trlParser.Trl, base.Connection));
                }
                else 
                {
                    // An alter reuses the editor's existing Trl for the object being changed.
                    info = new NotificationInfo(ObjectActivity.Alter, Trl);
                }
                // The Busy scope is disposed after generation, whether GenerateScript succeeds or
                // throws.
                using (new Busy())
                {
                    try
                    {
                        info.Append(GenerateScript());
                    }
                    catch (Exception e2)
                    {
                        // The inner exception's message is preferred when there is one, and it is
                        // shown in an information dialog instead of being rethrown.
                        Exception ex = e2.InnerException ?? e2;
                        ConfirmationForm.Show(Confirmations.ModificationDecreasingLength, ConfirmationButtons.OK, SystemIcons.Information,
                            Global.ApplicationTitle, ex.Message);
                    }
                }
                // The notification is attached even when generation failed, in which case Append
                // was never called and no script text was added.
                scriptInfo.NotificationInfo.Add(info);
            }
            // The caller gets either the errors or a notification ready to run, never both,
            // because the notification is added only when Errors is empty.
            return scriptInfo;
        }
    }
}
