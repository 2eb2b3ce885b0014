using System;
using System.Collections.Generic;
using System.Linq;

using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;

using Quest.Toad.Cache;
using Quest.Toad.SAPHana.SQL;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    /// <summary>
    /// Navigator list of the triggers in one schema, sorted by trigger name.
    /// </summary>
    public sealed class TriggerListTrl : SqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {
        private readonly string schema;

        public TriggerListTrl(string schema, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(TriggerListTrl), schema, null, null, null, conn), conn)
        {
            this.schema = schema;
            this.Sql = CommonSql.ListTriggers;
            // The schema is the single positional parameter that fills the ? in the ListTriggers
            // query.
            Parameters = new object[] { schema };
        }

        /// <summary>
        /// Initializes the List of user Triggers
        /// </summary>
        public static void Init()
        {
            // select * is used because TriggerTrl also reads is_enabled, trigger_action_time,
            // trigger_event and definition from the same row.
            CommonSql.ListTriggers.Add(
                "select * from Triggers Where SCHEMA_NAME = {{StringQuote(?)}} order by trigger_name asc", "SAP Hana", "1.0");
        }


        protected override ITrl CreateTrl(FastRow row)
        {
            // The row itself is passed on so that the trigger node can read its state and
            // definition.
            return new TriggerTrl(schema, new TriggerData(row), this.Connection, row);
        }

        /// <summary>
        /// Gets the string value of a column from a fast row. Returns empty string if the column value is null or column is not found.
        /// </summary>
        /// <param name="row">FastRow</param>
        /// <param name="columnName">name of the column to look the value for</param>
        /// <returns>column value or an empty string if the column is not found</returns>
        private string GetStringFromFastRow(FastRow row, string columnName)
        {
            if (HasColumn(row, columnName))
            {
                return row[columnName] != null ? row[columnName].ToString() : string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Identifies if the columnName exists in FastRow
        /// </summary>
        /// <param name="row">FastRow</param>
        /// <param name="columnName">name of the column to look for</param>
        /// <returns>true if the row contains the specified column</returns>
        private bool HasColumn(FastRow row, string columnName)
        {
            // Matching ignores case, so "trigger_name" finds a column reported as TRIGGER_NAME.
            return row.Table.Columns.Any(c => c.ColumnName.Equals(columnName, StringComparison.OrdinalIgnoreCase));
        }

        #region ITrlBasic Members

        public override string Description
        {
            get
            {
                return "List of Triggers";
            }
        }

        public override string Name
        {
            get
            {
                return "Triggers";
            }
        }
        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return 113; }
        }

        public int SelectedImageIndex
        {
            get { return 113; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        #endregion

       
        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> extraCols = new List<TrlExtraColumn>();
                // Offers two extra list columns, Mode and Table.
                extraCols.Add(new SimpleExtraColumn(Global.GetString("Mode"), "1", false));
                extraCols.Add(new SimpleExtraColumn(Global.GetString("Table"), "6", true));
                return extraCols;
            }
        }
        #endregion

        #region ITrlListSource Members

        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }

        #endregion
    }
}
