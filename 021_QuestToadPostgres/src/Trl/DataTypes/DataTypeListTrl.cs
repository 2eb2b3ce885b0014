/*
 * Lists PostgreSQL data types. The inherited Data is served by an inner SqlTrl that runs the
 * shared DataTypeList statement, which gets its Postgres text through InitSql for the Postgres
 * provider and minimum version. Each result row becomes a DataTypeTrl. It reads HAS_TYPMOD and
 * NAME to decide which size modifiers the type takes and whether it may appear in a primary key.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Postgres.SQLs;
using DataTypeTrl = Quest.Toad.Postgres.Trl.DataTypes.DataTypeTrl;

namespace Quest.Toad.Postgres.Trl.DataTypes {
    public class DataTypeListTrl : Quest.Toad.Odbc.Trl.DataTypes.DataTypeListTrl {

        #region Private fields
        private readonly SqlTrl internalDTTrl;
        #endregion


        #region Static functions

        private static Sql dataTypesList = new Sql(typeof(SelectStatements), "DataTypeList", "Get list of data types.");

        public static void  InitSql() 
        {
            dataTypesList.Add(SelectStatements.DataTypesListSql, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }
        #endregion



		public DataTypeListTrl( string trl, IConnection conn )
            : base(trl, conn) 
        {
            // The inner query node sits under this list's location at "/INTERNALDATATYPES".
            internalDTTrl = new SqlTrl(string.Format("{0}/INTERNALDATATYPES", Location), conn);
            internalDTTrl.Sql = dataTypesList;
        }

        protected override FastTable Data
		{
            get
		    {
                return (FastTable)internalDTTrl.Data;
            }
        }

        protected override ITrl CreateTrl(FastRow row) {
            
            // The child location is the list location plus the encoded TYPE_NAME.
            return new DataTypeTrl(Location + '/' + TrlParser.Encode((row["TYPE_NAME"]).ToString()), Connection, row);
        }
    }

    public class DataTypeTrl : Quest.Toad.Odbc.Trl.DataTypes.DataTypeTrl
    {
        private readonly bool hasTypeModifier;
        private readonly bool isNumericType;
        private readonly bool isDateTimeType;
        /// <summary>
        /// True unless the type is xml.
        /// </summary>
        private readonly bool primaryKeyAvailable = true;

        public DataTypeTrl(string trl, IConnection conn, FastRow row)
            : base(trl, conn, row)
        {
            var hasTypeModField = row["HAS_TYPMOD"];
            var nameField = row["NAME"];

            if (hasTypeModField != null)
            {
                // A missing or unparsable HAS_TYPMOD leaves the flag false, because TryParse sets
                // false on failure.
                bool.TryParse(hasTypeModField.ToString(), out hasTypeModifier);
            }

            if (nameField != null)
            {
                // Lowercased, so "NUMERIC" matches as numeric.
                var dataTypeName = nameField.ToString().ToLowerInvariant();
                switch (dataTypeName)
                {
                    case "numeric":
                    case "decimal":
                        isNumericType = true;
                        break;

                    case "timestamp":
                    case "timestamptz":
                    case "date":
                    case "time":
                    case "timetz":
                    case "interval":
                        isDateTimeType = true;
                        break;

                    case "xml":
                        primaryKeyAvailable = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Traced results: varchar with a typmod needs a length; numeric needs precision and scale;
        /// timestamp needs precision only; a type without a typmod needs none.
        /// </summary>
        public override bool RequiresLengthModifier()
        {
            return hasTypeModifier && !isNumericType && !isDateTimeType;
        }


        public override bool RequiresPrecisionModifier()
        {
            return hasTypeModifier && (isNumericType || isDateTimeType);
        }


        public override bool RequiresSecondaryPrecisionModifier()
        {
            return false;
        }


        public override bool RequiresScaleModifier()
        {
            return hasTypeModifier && isNumericType;
        }

        public override bool PrimaryKeyAvailable
        {
            get
            {
                return primaryKeyAvailable;
            }
        }
    }
}
