/*
 * Turns rows of the base-datatype query into DataTypeTrl objects, after the constructor clears the
 * cache and selects InitSql.ListBaseDatatypes as the query. CreateTrl reads columns by position: 0
 * is the name, 1 the variable flag, 2 the precision, 3 the scale and 4 the length. It reads the
 * optional "type" and "usertype_order" columns by name. Every item it builds has its user-type
 * flag set to false. Loaded data is wrapped in a DBObjectLiveCache.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Util;
using Quest.Toad.Scheme;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.Utils;
using System.Text;
using Quest.Toad.Cache;
using Quest.Common.Util.Extensions;

namespace Quest.Toad.SAP.Trl.ASE.Datatype
{
    /// <summary>
	/// Base Datatypes list trl
	/// </summary>
	public sealed class BaseDataTypeListTrl : BaseSybaseSqlTrl  
    {
        #region fields

        #endregion

        #region Constructors
        /// <summary>
        /// BaseDataTypeListTrl
        /// </summary>
        /// <param name="database"></param>
        /// <param name="conn"></param>
        public BaseDataTypeListTrl(String database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DataTypeListTrl), database, null, null, null, conn), conn)
        {
            InvalidateCache();
            Sql = InitSql.ListBaseDatatypes;

        }

        #endregion

        protected override ITrl CreateTrl(FastRow row)
        {
            // Column 1 must read as "True" or "False"; any other text makes Boolean.Parse throw.
            bool variable = Boolean.Parse(row[1].ToString());
            
            if (!variable)
            {
                // A length of 2048 also marks the type as variable, so a row with False in column
                // 1 and 2048 in column 4 gives true; a length that is not numeric throws.
                variable = row[4] != null && Int32.Parse(row[4].ToString()).Equals(2048);
            }
            int? precision = null;
            // Null or empty precision and scale stay null, which later keeps "(p, s)" out of
            // DataTypeTrl.DataType.
            if (row[2] != null && !String.IsNullOrEmpty(row[2].ToString()))
                precision = int.Parse(row[2].ToString());

            int? scale = null;
            if (row[3] != null && !String.IsNullOrEmpty(row[3].ToString()))
                scale = int.Parse(row[3].ToString());

            // sysname and longsysname, in any case, are never variable, whatever columns 1 and 4
            // said.
            if (row[0].ToString().In(new[] { "sysname", "longsysname" }, StringComparison.InvariantCultureIgnoreCase))
            {
                variable = false;
            }

            int type = -1;
            // type stays -1 only when the column is missing or null; if the column is present but
            // not numeric, TryParse sets it to 0.
            if (row.Table.Columns.Contains("type") && row["type"] != null)
            {
                int.TryParse(row["type"].ToString(), out type);
            }

            int userTypeOrder = -1;
            if (row.Table.Columns.Contains("usertype_order") && row["usertype_order"] != null)
            {
                int.TryParse(row["usertype_order"].ToString(), out userTypeOrder);
            }

            String datatype = row[0].ToString();
            // On IQ and SQL Anywhere connections "int" is renamed, so a row named INT produces a
            // DataTypeTrl named "integer".
            if (Connection.Provider is IQProvider || Connection.Provider is SQLAnywhereProvider)
            {
                if (datatype.Equals("int", StringComparison.InvariantCultureIgnoreCase))
                {
                    datatype = "integer";
                }
            }
            return new DataTypeTrl(Parser.Schema, datatype, Connection,  variable, precision, scale, false, type, userTypeOrder);
        }

        #region BaseSqlTrl Members

        public override string Description
        {
            get { return Global.GetString("List of Base Datatypes"); }
        }

        public override string Name
        {
            get { return Global.GetString("BaseDatatypes"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion
    }  
}
