/*
 * Wraps an inner TRL object and passes its source text and drop SQL through the ITrlSource and
 * ITrlDrop interfaces, returning an empty string or null when the inner object does not implement
 * them. Before a command runs, the connection is switched to the parsed schema's database unless
 * the object is server-wide or the provider is IQ or SQL Anywhere. Protected helpers turn a column
 * of a result table's first row into typed values. The no-cache subclass wraps fetched data in
 * UncachedCache instead of the base encapsulation.
 */
using System;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using System.Data;
using Quest.Toad.Cache;

namespace Quest.Toad.SAP.Trl
{
    public class SybaseShowTrl : ShowTrl, ITrlSource, ITrlDrop
    {
        private readonly ITrl _internalTrl;

        /// <summary>
        /// The show location is the inner location plus the type, so location "x" with type "TABLE"
        /// gives "x/TABLE".
        /// </summary>
        public SybaseShowTrl(ITrl trl, IConnection conn, ShowTrlCallback showCallback, string type) :
            base(trl.Location + "/" + type, conn, showCallback)
        {
            _internalTrl = trl;
        }

        /// <summary>
        /// This constructor leaves _internalTrl null, so Source and GetDropSql yield empty strings
        /// and GetDropExtraTrls and InternalTrl yield null.
        /// </summary>
        public SybaseShowTrl(string trl, IConnection conn, ShowTrlCallback showCallback) :
            base(trl, conn, showCallback)
        {
        }

        public string Source
        {
            get
            {
                if (_internalTrl is ITrlSource)
                {
                    return ((ITrlSource)_internalTrl).Source;
                }

                return string.Empty;
            }
        }

        public string RecreateSource
        {
            get
            {
                if (_internalTrl is ITrlSource)
                {
                    return ((ITrlSource)_internalTrl).Source;
                }

                return string.Empty;
            }
        }

        public ITrl InternalTrl
        {
            get
            {
                return _internalTrl;
            }
        }

        /// <summary>
        /// The database switch is skipped when no schema was parsed, when the type is a remote
        /// server, server role or login, or when the provider is IQ or SQL Anywhere; otherwise
        /// ChangeDatabase makes the following command run against the schema's database.
        /// </summary>
        protected override void PreExecuteCommand(IDbConnection connection)
        {
            if (string.IsNullOrEmpty(Parser.Schema) ||
                Parser.Type.Equals("REMOTESERVER") ||
                Parser.Type.Equals("SERVERROLE") ||
                Parser.Type.Equals("LOGIN") ||
                (Connection.Provider is IQProvider) ||
                (Connection.Provider is SQLAnywhereProvider))
            {
                return;
            }
            connection.ChangeDatabase(Parser.Schema);
        }

        /// <summary>
        /// Only the first row is read; an empty table or a null cell gives null.
        /// </summary>
        protected string GetColumnDataAsString(FastTable table, string columnName)
        {
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                return table.Rows[0][columnName].ToString();
            }

            return null;
        }

        /// <summary>
        /// A present value that fails to parse yields 0, not null.
        /// </summary>
        protected int? GetColumnDataAsInt(FastTable table, string columnName)
        {
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                int.TryParse(table.Rows[0][columnName].ToString(), out int result);
                return result;
            }

            return null;
        }

        /// <summary>
        /// An empty table, a null cell or an unparsable value all give false.
        /// </summary>
        protected bool GetColumnDataAsBool(FastTable table, string columnName)
        {
            var result = false;
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                bool.TryParse(table.Rows[0][columnName].ToString(), out result);
            }

            return result;
        }

        /// <summary>
        /// A present value that fails to parse yields DateTime.MinValue, not null.
        /// </summary>
        protected DateTime? GetColumnDataAsDateTime(FastTable table, string columnName)
        {
            if (table.Rows.Count > 0 && table.Rows[0][columnName] != null)
            {
                DateTime.TryParse(table.Rows[0][columnName].ToString(), out DateTime result);
                return result;
            }

            return null;
        }

        public string GetDropSql(object options)
        {
            if (_internalTrl is ITrlDrop)
            {
                return ((ITrlDrop)_internalTrl).GetDropSql(options);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns null rather than an empty array when the inner object has no drop support.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            if (_internalTrl is ITrlDrop)
            {
                return ((ITrlDrop)_internalTrl).GetDropExtraTrls(options);
            }

            return null;
        }
    }

    public class SybaseShowTrlNoCache : SybaseShowTrl
    {
        public SybaseShowTrlNoCache(ITrl trl, IConnection conn, ShowTrlCallback showCallback, string type) :
            base(trl, conn, showCallback, type)
        {
        }

        /// <summary>
        /// Delegates with a null show callback.
        /// </summary>
        public SybaseShowTrlNoCache(string trl, IConnection conn) :
            this(trl, conn, null)
        {
        }

        public SybaseShowTrlNoCache(string trl, IConnection conn, ShowTrlCallback showCallback) :
            base(trl, conn, showCallback)
        {
        }

        /// <summary>
        /// Fetched data is wrapped together with this object in UncachedCache.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new UncachedCache(this, data);
        }
    }
}
