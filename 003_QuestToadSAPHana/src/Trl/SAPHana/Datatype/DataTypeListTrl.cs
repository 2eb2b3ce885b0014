/*
 * Lists the SAP HANA data types and turns each result row into a DataTypeTrl. Init registers the
 * query text with the shared ListDataTypes statement for the "SAP Hana" provider, and the
 * constructors only point Sql at it or at a caller-supplied statement. CreateTrl reads the
 * computed columns variable, COLUMN_SIZE, FIXED_PREC_SCALE and INTERVAL_PRECISION into a bool and
 * nullable ints. EncapsulateData wraps loaded data in a DBObjectLiveCache.
 */
using System;
using System.Data;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Datatype
{
    public sealed class DataTypeListTrl : SqlTrl
    {
        #region Sql members

        /// <summary>
        /// Statement object shared by every instance; it carries no query text until Init adds it.
        /// </summary>
        public static readonly Sql ListDataTypes = new Sql(typeof (DataTypeListTrl),
                                                           "ListDataTypes",
                                                           "List data types.");

        #endregion

        public DataTypeListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof (DataTypeListTrl),schema,null,null,null,conn),conn)
        {
            Sql = ListDataTypes;
        }

        /// <summary>
        /// Lets a caller run another statement with positional parameters while keeping the same
        /// schema-based location string.
        /// </summary>
        public DataTypeListTrl(string schema, IConnection conn, Sql sql, params object[] parameters)
            : base(TrlStrings.CreateNewStringTrl(typeof(DataTypeListTrl), schema, null, null, null, conn), conn)
        {
            Sql = sql;
            Parameters = parameters;
        }

        public static void Init()
        {
            var sql = new StringBuilder();
            
            // The query sets variable to 'TRUE' for the listed character and binary types and
            // 'FALSE' otherwise. It forces COLUMN_SIZE to 12 for TIME and 27 for TIMESTAMP. It
            // exposes FIXED_PREC_SCALE, and an INTERVAL_PRECISION of 18, only for DECIMAL. It
            // excludes three spatial types and adds one extra FLOAT row from DUMMY with TYPE_ID
            // -100 and size 52. UNION together with distinct collapses duplicate rows.
            sql.Append("select distinct TYPE_NAME,TYPE_ID, case when TYPE_NAME in ('CHAR', 'NCHAR', 'VARCHAR', 'NVARCHAR', 'BINARY', 'VARBINARY', 'UNICHAR', 'UNIVARCHAR', 'SHORTTEXT') then 'TRUE' else 'FALSE' end as variable, case when TYPE_NAME ='TIME' then 12 when TYPE_NAME ='TIMESTAMP' then 27 else COLUMN_SIZE end as COLUMN_SIZE, LITERAL_PREFIX,LITERAL_SUFFIX,CREATE_PARAMS,NULLABLE,CASE_SENSITIVE,SEARCHABLE,UNSIGNED_ATTRIBUTE, case when TYPE_NAME='DECIMAL' then FIXED_PREC_SCALE else null end as FIXED_PREC_SCALE, case when TYPE_NAME='DECIMAL' then 18 else null end as INTERVAL_PRECISION, AUTO_UNIQUE_VALUE,LOCAL_TYPE_NAME,SQL_DATA_TYPE,SQL_DATETIME_SUB,NUM_PREC_RADIX  " +
                            "from DATA_TYPES where TYPE_NAME not in('ST_POINT', 'ST_GEOMETRY', 'ST_POINTZ') " +
                            " UNION "+
                            " SELECT 'FLOAT', -100, 'TRUE', 52, NULL, NULL, NULL, 1, 0, 2, 0, NULL, NULL, 0, NULL, 8, NULL, 2 from DUMMY");
            ListDataTypes.Add(sql.ToString(), "SAP Hana", "1.0.0");
        }

        #region Overridden TrlBase members

        public override string Name
        {
            get { return Global.GetString("Datatypes"); }
        }
        public override string Description
        {
            get { return Global.GetString("List of Datatypes"); }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            var isCompound = false;
            var typeName = row["TYPE_NAME"].ToString();
            var isVariable = false;

            // bool.TryParse accepts 'TRUE' and 'FALSE' case-insensitively; any other text leaves
            // isVariable false.
            if (row["variable"] != null)
            {
                bool.TryParse(row["variable"].ToString(), out isVariable);
            }

            int? intervalPrecision = null;

            // Null or empty text leaves the value null, while non-numeric text makes int.Parse
            // throw. For example, a DECIMAL row gives 18 here and any other type gives null.
            if (row["INTERVAL_PRECISION"] != null && !string.IsNullOrEmpty(row["INTERVAL_PRECISION"].ToString()))
            {
                intervalPrecision = int.Parse(row["INTERVAL_PRECISION"].ToString());
            }

            int? intervalScale = null;

            if (row["FIXED_PREC_SCALE"] != null && !string.IsNullOrEmpty(row["FIXED_PREC_SCALE"].ToString()))
            {
                intervalScale = int.Parse(row["FIXED_PREC_SCALE"].ToString());
            }

            int? length = null;

            if (row["COLUMN_SIZE"] != null && !string.IsNullOrEmpty(row["COLUMN_SIZE"].ToString()))
            {
                length = int.Parse(row["COLUMN_SIZE"].ToString());
            }

            // "int" in any casing is renamed "integer"; every other name passes through unchanged.
            if (typeName.Equals("int", StringComparison.InvariantCultureIgnoreCase))
                typeName = "integer";

            // isCompound stays false for every row, and Length is set from COLUMN_SIZE after
            // construction.
            return new DataTypeTrl(Parser.Schema, typeName, Connection, isVariable, intervalPrecision, intervalScale, isCompound) {Length = length};
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion
    }
}
