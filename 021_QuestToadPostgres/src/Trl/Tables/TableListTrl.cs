/*
 * Extends the ODBC table list for Postgres. GenerateData adds a NumberOfRows column, filled by
 * table name from a companion TableListNumberOfRowsTrl. Data removes materialized view rows before
 * returning the table. GetTableTrl builds each table node and gives it the row count as an extra
 * column when browser settings show that column. Data is cached by wrapping it in TableListCache.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Odbc;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Postgres.LiveCache;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public sealed class TableListTrl : Quest.Toad.Odbc.Scheme.TableList.TableListTrl
    {
        /// <summary>
        /// Companion query for the estimated row counts, located under this list at "/NUMBERROS".
        /// </summary>
        private TableListNumberOfRowsTrl numberOfRows;

        public TableListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            this.numberOfRows = new TableListNumberOfRowsTrl(trl + "/NUMBERROS", conn);
        }

        /// <summary>
        /// Every read removes MATVIEW rows from the underlying table itself and accepts the change.
        /// The rows are collected first so that Rows is not modified while it is being enumerated.
        /// </summary>
        public override object Data
        {
            get
            {
                var table = base.Data as FastTable;
                if (table != null && table.Columns.Contains("TABLE_TYPE"))
                {
                    // Removing Materialized Views from Table List
                    var removeRows = new List<FastRow>();
                    foreach (FastRow dataRow in table.Rows)
                    {
                        if (dataRow["TABLE_TYPE"].ToString().Equals("MATVIEW"))
                        {
                            removeRows.Add(dataRow);
                        }
                    }

                    foreach (FastRow dataRow in removeRows)
                    {
                        table.Rows.Remove(dataRow);
                    }

                    table.AcceptChanges();
                }

                return table;
            }
        }

        /// <summary>
        /// The schema name stays empty unless catalog support is on and TABLE_SCHEM holds a
        /// non-empty value.
        /// </summary>
        protected override Quest.Toad.Odbc.Scheme.TableList.TableTrl GetTableTrl(FastRow dataRow)
        {
            string schemaName = string.Empty;
            string name = dataRow["TABLE_NAME"].ToString();
            string type = dataRow["TABLE_TYPE"].ToString();
            string subtype = string.Empty;
            if (base.CatalogSupport && dataRow["TABLE_SCHEM"] != null && !string.IsNullOrEmpty(dataRow["TABLE_SCHEM"].ToString()))
                schemaName = dataRow["TABLE_SCHEM"].ToString();

            TableTrl trl = new TableTrl(Location, name, schemaName, this.Connection);

            // The row count is only assigned when GenerateData filled NumberOfRows with a long for
            // this row.
            object numberOfRowsValue = dataRow["NumberOfRows"];
            if (numberOfRowsValue is long)
                AssignNumberOfRow(trl, (long)numberOfRowsValue);

            return trl;
        }

        protected override object EncapsulateData(object data)
        {
            return new TableListCache(this, data);
        }

        /// <summary>
        /// The counts are fetched before the long-typed NumberOfRows column is added. Tables
        /// without a match in the counts keep the column's default value. For example, a row
        /// "orders" whose count row has rows1 of 1200 gets NumberOfRows 1200.
        /// </summary>
        protected override object GenerateData
        {
            get
            {
                FastTable generatedData = base.GenerateData as FastTable;

                if (generatedData != null)
                {
                    var tableNamesWithNumberOfRows = GetNumberOfRows(generatedData);

                    generatedData.Columns.Add("NumberOfRows", typeof(long));
                    foreach (FastRow dataRow in generatedData.Rows)
                    {
                        var tableName = dataRow["TABLE_NAME"].ToString();
                        if (tableNamesWithNumberOfRows.ContainsKey(tableName))
                        {
                            Tuple<object, object> data = tableNamesWithNumberOfRows[tableName];
                            dataRow["NumberOfRows"] = data.Item1;
                        }
                    }
                }

                return generatedData;
            }
        }

        /// <summary>
        /// Invalidates the companion's cache so that counts are queried again on each generation.
        /// Keys are table names only, so a repeated name1 makes Dictionary.Add throw. The tuple's
        /// second item is always null.
        /// </summary>
        private Dictionary<string, Tuple<object, object>> GetNumberOfRows(FastTable table)
        {
            Dictionary<string, Tuple<object, object>> tableNamesWithNumberOfRows =
                new Dictionary<string, Tuple<object, object>>();

            this.numberOfRows.InvalidateCache();
            FastTable numberOfRowsTable = this.numberOfRows.FastTable;
            foreach (FastRow dataRow in numberOfRowsTable.Rows)
            {
                var tuple = new Tuple<object, object>(dataRow["rows1"], null);
                tableNamesWithNumberOfRows.Add(dataRow["name1"].ToString(), tuple);
            }

            return tableNamesWithNumberOfRows;
        }

        /// <summary>
        /// One extra column is offered, built on each read of this property.
        /// </summary>
        public override List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> extraColumnsAvailable = new List<TrlExtraColumn>();
                extraColumnsAvailable.Add(new SimpleExtraColumn(Global.GetString("Number of rows (estimated)"), "5"));
                return extraColumnsAvailable;
            }
        }

        /// <summary>
        /// Left with an empty body; row counts reach the table nodes through AssignNumberOfRow,
        /// called from GetTableTrl.
        /// </summary>
        protected override void AssignExtraColumn(ITrl trl, string extraColumnValue)
        {
        }

        /// <summary>
        /// Applies only to TRLs that accept extra columns. A value is added only for columns that
        /// the browser settings mark visible. SetExtraColumns runs after each column, so if the
        /// only column is hidden, an empty list is set.
        /// </summary>
        private void AssignNumberOfRow(ITrl trl, long numberOfRow)
        {
            ITrlExtraColumnsAssignable trlExtra = trl as ITrlExtraColumnsAssignable;

            if (trlExtra != null)
            {
                List<TrlExtraColumnValue> extraColumnValues = new List<TrlExtraColumnValue>();
                foreach (TrlExtraColumn extraColumn in this.ExtraColumnsAvailable)
                {
                    string caption = extraColumn.Caption;
                    object value = numberOfRow;
                    if (Toad.DatabaseBrowser.BrowserSettings.Instance.ExtraColumnsVisibilityCheck(this, caption))
                    {
                        extraColumnValues.Add(new TrlExtraColumnValue(
                        new SimpleExtraColumn(caption, "", true), value));
                    }

                    trlExtra.SetExtraColumns(extraColumnValues);
                }
            }
        }
    }
}
