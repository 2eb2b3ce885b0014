using System;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl
{
    /// <summary>
    /// Wrap the caching mechanism, but is smart enough to check the internal trl for sources and drop statements
    /// </summary>
    public class SAPHanaShowTrl : ShowTrl, ITrlSource, ITrlDrop
    {
        private readonly ITrl _internalTrl;

        /// <summary>
        /// The kinds of view a show node gives (the last part of its location).
        /// </summary>
        public static class ShowViewTypes
        {
            public const string SCRIPT = "SCRIPT";
        }

        /// <summary>
        /// Location becomes the inner trl's location plus "/" and the type, so "X" with type
        /// "INDEX" gives "X/INDEX". The trl argument must not be null, because its Location is read
        /// before the body runs.
        /// </summary>
        public SAPHanaShowTrl(ITrl trl, IConnection conn, ShowTrlCallback showCallback, string type)
            : base(string.Concat(trl.Location, "/", type), conn, showCallback)
        {
            _internalTrl = trl;
        }

        /// <summary>
        /// This overload leaves _internalTrl null, so Source and RecreateSource return empty,
        /// GetDropSql returns empty and GetDropExtraTrls returns null.
        /// </summary>
        public SAPHanaShowTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
        }

        #region ITrlSource Members

        public string Source
        {
            get
            {
                // When the inner trl does not supply source, the result is an empty string rather
                // than null, so callers can append it without a check.
                if (_internalTrl is ITrlSource)
                    return ((ITrlSource)_internalTrl).Source;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// This returns the inner Source, not a separate recreate text, so both properties always
        /// give the same string.
        /// </summary>
        public string RecreateSource
        {
            get
            {
                if (_internalTrl is ITrlSource)
                    return ((ITrlSource)_internalTrl).Source;
                else
                    return string.Empty;
            }
        }

        public ITrl InternalTrl
        {
            get { return _internalTrl; }
        }

        /// <summary>
        /// Fetch the value from the given column.
        /// </summary>
        protected string GetColumnDataAsString(FastTable table, string columnName)
        {
            // Only the first row is read. It yields null when the table has no rows or the cell is
            // null.
            return table.Rows.Count > 0 && table.Rows[0][columnName] != null ? table.Rows[0][columnName].ToString() : null;
        }

        /// <summary>
        /// Fetch the value from the given column.
        /// </summary>
        protected int? GetColumnDataAsInt(FastTable table, string columnName)
        {
            // When the row and cell exist but the text is not an integer, TryParse leaves 0 and 0
            // is returned. Null means only "no row or null cell", not "unparsable".
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                int setId;
                int.TryParse(table.Rows[0][columnName].ToString(), out setId);
                return setId;
            }
            return null;
        }

        /// <summary>
        /// Fetch the value from the given column.
        /// </summary>
        protected bool GetColumnDataAsBool(FastTable table, string columnName)
        {
            // False covers three cases: no rows, a null cell, and text that bool.TryParse rejects.
            // It accepts only "True" or "False" in any case, so "1" gives false.
            bool result = false;
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                bool.TryParse(table.Rows[0][columnName].ToString(), out result);
            }
            return result;
        }

        /// <summary>
        /// Fetch the value from the given column.
        /// </summary>
        protected DateTime? GetColumnDataAsDateTime(FastTable table, string columnName)
        {
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                DateTime dateTime;
                // Unparsable text gives DateTime.MinValue, not null. Parsing follows the current
                // culture.
                DateTime.TryParse(table.Rows[0][columnName].ToString(), out dateTime);
                return dateTime;
            }
            return null;
        }

        #endregion ITrlSource Members

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            if (_internalTrl is ITrlDrop)
                return ((ITrlDrop)_internalTrl).GetDropSql(options);
            else
                return string.Empty;
        }

        /// <summary>
        /// This returns null, not an empty array, when the inner trl cannot drop, so callers must
        /// check for null before iterating.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            if (_internalTrl is ITrlDrop)
                return ((ITrlDrop)_internalTrl).GetDropExtraTrls(options);

            return null;
        }

        #endregion ITrlDrop Members
    }

    /// <summary>
    /// Not all objects need to be cached as they do not return complex data.
    /// This extension of SAPHanaShowTrl is simply a way to optionally not cache and can be 
    /// used with any object that doesn't need caching.
    /// </summary>
    public class SAPHanaShowTrlNoCache : SAPHanaShowTrl
    {
        public SAPHanaShowTrlNoCache(ITrl trl, IConnection conn, ShowTrlCallback showCallback, string type)
            : base(trl, conn, showCallback, type)
        {
        }

        public SAPHanaShowTrlNoCache(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
        }

        /// <summary>
        /// Instead of actually encapsulating the data, just return an UncachedCache object.
        /// Which exposes the object passed instead of the actuall cached representation of the object
        /// which is found in the other implementations of encapsulate
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override object EncapsulateData(object data)
        {
            // Data is wrapped per call instead of being placed in the shared cache representation.
            // Every fetch therefore sees the data as passed.
            return new UncachedCache(this, data);
        }
    }

    /// <summary>
    /// Data representation object for entity factories
    /// </summary>
    public class TrlEntityData
    {
        /// <summary>
        /// A column that is missing or null gives an empty string, never null. Rows from different
        /// queries can then share one factory.
        /// </summary>
        protected virtual string GetStringFromFastRow(FastRow row, string columnName)
        {
            if (HasColumn(row, columnName))
            {
                return row[columnName] == null ? string.Empty : row[columnName].ToString();
            }
            return string.Empty;
        }

        private bool HasColumn(FastRow row, string columnName)
        {
            // Column names are matched without regard to case. The indexer on the next access
            // still receives the name as passed.
            return row.Table.Columns.Any(c => c.ColumnName.Equals(columnName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
