/*
 * Fetches the property row for one DB2 schema and shows it as a property list. Init registers
 * three statements on the static sqlSchemaProperty: SYSCAT.Schemata for LUW "8.1",
 * SYSIBM.SYSSCHEMATA with a datacapture column for LUW "10", and a z/OS query. The constructor and
 * CreateSchemaPropertiesTrl both read that static, so Init must run first, and both bind the
 * schema name as the only parameter. GenerateColumnCaptions and GenerateCellValues supply the
 * caption and value maps that the base list uses.
 */
using System.Windows.Forms;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.Schema
{
    public sealed class SchemaPropertyTrl : DB2BasePropertyListTrl
    {
        static Sql sqlSchemaProperty;
        const string sqlStatementSchemaProperty = "SELECT SCHEMANAME, OWNER, definer,create_time, REMARKS FROM SYSCAT.Schemata where schemaName = ? ORDER BY schemaName FOR FETCH ONLY WITH UR ";

        /// <summary>
        /// Aliases NAME to SCHEMANAME so that the caption map keyed on SCHEMANAME covers both LUW
        /// statements.
        /// </summary>
        const string sqlStatementSchemaProperty10 = "SELECT NAME as SCHEMANAME, OWNER, definer,create_time, REMARKS, datacapture FROM SYSIBM.SYSSCHEMATA where Name = ? ORDER BY Name FOR FETCH ONLY WITH UR ";

        public SchemaPropertyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            this.Sql = sqlSchemaProperty;
            this.Description = DB2Captions.Properties;
            this.Parameters = new object[] { parser.DatabaseObject };
        }

        static public void Init()
        {
            sqlSchemaProperty = new Quest.Toad.Db.Sql(typeof(SchemaPropertyTrl), "ShowAllObjects", "Show Schema property", sqlStatementSchemaProperty, "DB2", "8.1");
            sqlSchemaProperty.Add(sqlStatementSchemaProperty10, "DB2", "10");
            // The z/OS query binds the name once in the result CTE, cast to varchar(128) from
            // sysdummy1, and looks for it in five catalogs. UNION removes duplicates, so the
            // result is one row holding the name if any type, routine, trigger, sequence or schema
            // grant uses it, and no row otherwise.
            sqlSchemaProperty.Add("with result (schema) as (select cast(? as varchar(128)) from sysibm.sysdummy1),\r\n" +
                            "objects(schemaname) as\r\n" +
                            "(select SYSIBM.RTRIM(schema) from sysibm.sysdatatypes where schema in (select schema from result)\r\n" +
                            "UNION \r\n" +
                            "SELECT SYSIBM.RTRIM(schema) FROM sysibm.sysroutines where schema in (select schema from result)\r\n" +
                            "UNION\r\n" +
                            "SELECT SYSIBM.RTRIM(schema) FROM sysibm.systriggers where schema in (select schema from result)\r\n" +
                            "UNION\r\n" +
                            "SELECT SYSIBM.RTRIM(schema) FROM sysibm.syssequences where schema in (select schema from result)\r\n" +
                            "UNION\r\n" +
                            "SELECT SYSIBM.RTRIM(schemaname)  FROM sysibm.sysschemaauth where schemaname in (select schema from result))\r\n" +
                            "select schemaname from objects\r\n" +
                            "order by 1 FOR FETCH ONLY with UR", "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Builds a generic ShowListTrl shown through ObjectInfoViewControl.CreateControl, reusing
        /// the same Sql and parameter as the constructor.
        /// </summary>
        public static ITrl CreateSchemaPropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlSchemaProperty;
            trl.Name = Quest.Toad.DB2.Common.GlobalString.Properties;
            trl.Parameters = new object[] { parser.DatabaseObject };
            return trl;
        }

        protected override IDictionary<string, string> GenerateColumnCaptions()
        {
            // Keys are upper case because DB2 folds unquoted column names, such as create_time, to
            // upper case in the result.
            return new Dictionary<string, string>()
            {
                { "DATACAPTURE", Global.GetString("Data Capture") },
                { "SCHEMANAME", DB2Captions.Name },
                { "CREATE_TIME", DB2Captions.Created },
                { "OWNER", DB2Captions.Owner },
                { "DEFINER", DB2Captions.AuthorizationID },
                { "REMARKS", DB2Captions.Remarks }
            };
        }

        protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
        {
            // Only DATACAPTURE, which the "10" statement returns, has its Y and N codes shown as
            // Yes and No.
            return new Dictionary<string, IDictionary<string, string>>()
            {
                { "DATACAPTURE", new Dictionary<string, string>()
                {
                    { "Y", "Yes" },
                    { "N", "No" }
                } },
            };
        }
    }
}
