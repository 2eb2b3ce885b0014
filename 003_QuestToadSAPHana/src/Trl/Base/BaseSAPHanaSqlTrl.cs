/*
 * Base class for the SAP HANA list objects. It wraps query results in a DBObjectLiveCache and
 * reads string columns from FastRow rows. A missing column or a null value gives an empty string.
 * It also builds the extra-column fragment that is appended to a select list. GetExtraColumns
 * stores the configured columns in the inherited extraColumns field and sets it to null when none
 * are configured.
 */
using System;
using System.Linq;
using Quest.Toad.Cache;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.Base
{
    public class BaseSAPHanaSqlTrl : SqlTrl
    {
        public BaseSAPHanaSqlTrl(string trl, IConnection conn) 
            : base(trl, conn)
        {
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Returns an empty string instead of failing when the result set lacks the column, so
        /// callers can read optional columns from queries whose column sets differ.
        /// </summary>
        protected virtual string GetStringFromFastRow(FastRow row, string columnName)
        {
            if (HasColumn(row, columnName))
            { 
                if (row[columnName] != null)
	            {
                    return row[columnName].ToString();
	            }

                return string.Empty;
            }

            return string.Empty;
        }
        /// <summary>
        /// The column name match ignores case, so "adapter_name" finds ADAPTER_NAME.
        /// </summary>
        private bool HasColumn(FastRow row, string columnName)
        {
            return row.Table.Columns.Any(c => c.ColumnName.Equals(columnName, StringComparison.OrdinalIgnoreCase));
        }

        protected override string GetExtraColumns()
        {
          // Only trls that implement ITrlExtraColumnsAvailable get extra columns; for any other
          // trl the method returns null.
          ITrlExtraColumnsAvailable extraable = this as ITrlExtraColumnsAvailable;

            if (extraable != null)
            {
                extraColumns = BrowserSettings.Instance.GetExtraColumns(extraable, true);
            
                if (extraColumns == null || extraColumns.Count == 0)
                {
                    extraColumns = null;
                    return null;
                }

                // Each fragment is prefixed with ", " so the result can follow an existing column
                // list; columns A and B give ", A, B". Columns whose GetSqlColumn returns null are
                // skipped, and if every one is skipped the method returns null while extraColumns
                // stays set.
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                foreach (TrlExtraColumn extraColumn in extraColumns)
                {
                    string str = extraColumn.GetSqlColumn();

                    if (str != null)
                    {
                        builder.Append(", ");
                        builder.Append(str);
                    }
                }

                if (builder.Length > 0)
                {
                    return builder.ToString();
                }
            }

            return null;
        }
    }
}
