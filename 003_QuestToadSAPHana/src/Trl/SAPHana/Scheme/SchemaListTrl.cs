/*
 * Lists the database schemas the connection has privileges on and turns each result row into a
 * SchemaTrl. Init adds the SAP Hana query text to the shared CommonSql.ListDatabases collection,
 * which the constructor assigns as this list's Sql. CreateTrl reads SCHEMA_NAME and SCHEMA_OWNER
 * by column name and uses an empty string when a value is null. It packs them into a SchemaData
 * that is passed on to the child.
 */
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Scheme
{
    public sealed class SchemaListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        #region Constructors

        public SchemaListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SchemaListTrl), null, null, null, null, conn), conn)
        {
            // No schema is passed and no Parameters are set, because this query has no
            // placeholder.
            Sql = CommonSql.ListDatabases;
        }

        public static void Init()
        {
            // The left join on OWNERSHIP can repeat a schema once per matching row, which is why
            // the select is distinct. The filter keeps only rows whose HAS_PRIVILEGES text is
            // TRUE.
            CommonSql.ListDatabases.Add("select distinct s.SCHEMA_NAME,s.SCHEMA_OWNER,s.HAS_PRIVILEGES from SCHEMAS s left join OWNERSHIP o ON s.SCHEMA_NAME = o.SCHEMA_NAME where s.HAS_PRIVILEGES = 'TRUE' ORDER BY s.SCHEMA_NAME", "SAP Hana", "1.0.0");
        }
        #endregion

        #region BaseTrl

        protected override ITrl CreateTrl(Quest.FastData.FastRow row)
        {

            string schemaName = string.Empty;
            string ownerName = string.Empty;
            bool isOtherOwner = false;

            if (row["SCHEMA_NAME"] != null)
            {
                schemaName = row["SCHEMA_NAME"].ToString();
            }

            if (row["SCHEMA_OWNER"] != null)
            {
                ownerName = row["SCHEMA_OWNER"].ToString();
            }

            if (row["HAS_PRIVILEGES"] != null)
            {
                bool.TryParse(row["HAS_PRIVILEGES"].ToString(), out isOtherOwner);
            }

            SchemaData schemaData = new SchemaData() { SchemaName= schemaName, Owner = ownerName };

            return new SchemaTrl(this.Connection, schemaName, ownerName, schemaData);
        }

        public override string Description { get { return "List of Databases or Schemas"; } }

        public override string Name { get { return "Schemas"; } }

        #endregion

        #region  ITrlSource

        public bool InSchema { get { return false; } }

        public string ParentDescription { get { return null; } }

        public string SubFolder { get { return null; } }

        #endregion

        #region ITrlImages Members

        public int ImageIndex { get { return 80; } }

        public int SelectedImageIndex { get { return 80; } }

        public int StateImageIndex { get { return -1; } }
        #endregion

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // The texts "1" and "2" line up with the places of SCHEMA_OWNER and HAS_PRIVILEGES
                // in the select list registered by Init, counting SCHEMA_NAME as 0.
                List<TrlExtraColumn> list =
                    new List<TrlExtraColumn>
                    {
                        // "Owner"
                        new SimpleExtraColumn(Global.GetString("Owner"), "1", true),
                        // "HasPrivilege"
                       new SimpleExtraColumn(Global.GetString("HasPrivilege"), "2", true)
                    };
                return list;
            }
        }
    }
}
