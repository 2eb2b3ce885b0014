/*
 * Lists SAP HANA foreign keys and holds the statements that other foreign-key views run. Init
 * registers five statements, four of them built on REFERENTIAL_CONSTRAINTS left-joined to SCHEMAS
 * for owner names. The constructor selects ListForeignKeysForSchema, and CreateTrl turns each
 * result row into a ForeignKeyTrl carrying schema, constraint name, owner and table. The class
 * also supplies a fixed image, schema placement flags, two optional extra columns, and a
 * DBObjectLiveCache wrapper for loaded data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey
{
    public sealed class ForeignKeyListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Fallback schema for rows whose SCHEMA_NAME column is null.
        /// </summary>
        private readonly string _schema = string.Empty;

        /// <summary>
        /// These statement objects are shared by every instance and get their query text only in
        /// Init.
        /// </summary>
        public static readonly Sql ListReferenceToForeignKeys = new Sql(typeof (ForeignKeyListTrl),
                                                        "ListReferenceToForeignKeys",
                                                        "List Foreign Keys for a table");

        public static readonly Sql ListReferenceFromForeignKeys = new Sql(typeof (ForeignKeyListTrl),
                                                                          "ListReferenceFromForeignKeys",
                                                                          "List Foreign Keys for a table");

        public static readonly Sql AltListForeignKeys = new Sql(typeof(ForeignKeyListTrl),
                                                       "AltForeignKeys",
                                                       "List Foreign Keys for a table from syskeys");

        public static readonly Sql ListForeignKeysForSchema = new Sql(typeof(ForeignKeyListTrl),
                                                       "ForeignKeysForSchema",
                                                       "List Foreign Keys for a Schema");

        public static readonly Sql ListForeignKey = new Sql(typeof(ForeignKeyListTrl),
                                                                        "ForeignKey",
                                                                        "Grab a foreign key");             

        public ForeignKeyListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof (ForeignKeyListTrl),schema,null,null,null,conn),conn)
        {
            _schema = schema;
            Sql = ListForeignKeysForSchema;
        }

        /// <summary>
        /// Null columns leave empty strings, or the constructor's schema for SCHEMA_NAME. Owner is
        /// passed before table name, matching ForeignKeyTrl reading them back as Parser.Extra[0]
        /// and Extra[1].
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            var constraintName = string.Empty;
            var tableName = string.Empty;
            var owner = string.Empty;

            if (row["CONSTRAINT_NAME"] != null)
            {
                constraintName = row["CONSTRAINT_NAME"].ToString();
            }
            if (row["TABLE_NAME"] != null)
            {
                tableName = row["TABLE_NAME"].ToString();
            }
            if (row["SCHEMA_OWNER"] != null)
            {
                owner = row["SCHEMA_OWNER"].ToString();
            }
            var schemaName = _schema;
            if (row["SCHEMA_NAME"] != null)
            {
                schemaName = row["SCHEMA_NAME"].ToString();
            }

            // No foreign key data is passed, and every row produces its own node.
            var trl = new ForeignKeyTrl(schemaName, constraintName,owner,tableName,null,Connection);

            return trl;
        }

        public static void Init()
        {
            var sql = new StringBuilder();
            // The left joins keep a constraint even when no SCHEMAS row matches, leaving
            // SCHEMA_OWNER or REFERENCED_SCHEMA_OWNER null. As written, this base query has no
            // WHERE clause.
            sql.AppendLine("select r.SCHEMA_NAME,r.TABLE_NAME,r.COLUMN_NAME,r.POSITION,r.CONSTRAINT_NAME,r.REFERENCED_SCHEMA_NAME,r.REFERENCED_TABLE_NAME,r.REFERENCED_COLUMN_NAME,r.REFERENCED_CONSTRAINT_NAME,r.UPDATE_RULE,r.DELETE_RULE,s.SCHEMA_OWNER,sr.SCHEMA_OWNER as REFERENCED_SCHEMA_OWNER from REFERENTIAL_CONSTRAINTS r left join SCHEMAS s ON r.SCHEMA_NAME = s.SCHEMA_NAME left join SCHEMAS sr ON r.REFERENCED_SCHEMA_NAME = sr.SCHEMA_NAME");
            ListForeignKeysForSchema.Add(sql.ToString(), "SAP Hana", "1.0.0"); 
            
            // Appending to the StringBuilder calls its ToString. AppendLine already ended the text
            // with a newline, so the clause starts on its own line; the marker takes one
            // positional parameter, the constraint name.
            ListForeignKey.Add(sql + " where r.CONSTRAINT_NAME = {{StringQuote(?)}}", "SAP Hana", "1.0.0");
            
            //in foreignKey table, Referenced by
            ListReferenceToForeignKeys.Add(
                @"select r.SCHEMA_NAME, r.TABLE_NAME, '' as SOURCE_COLUMNS, r.COLUMN_NAME, r.POSITION, r.CONSTRAINT_NAME, r.REFERENCED_SCHEMA_NAME, r.REFERENCED_TABLE_NAME,
                             '' as TARGET_COLUMNS, r.REFERENCED_COLUMN_NAME, r.REFERENCED_CONSTRAINT_NAME, r.UPDATE_RULE, r.DELETE_RULE, s.SCHEMA_OWNER,
                             sr.SCHEMA_OWNER as REFERENCED_SCHEMA_OWNER
                             from REFERENTIAL_CONSTRAINTS r left join SCHEMAS s ON r.SCHEMA_NAME = s.SCHEMA_NAME left join SCHEMAS sr ON r.REFERENCED_SCHEMA_NAME = sr.SCHEMA_NAME
                             where r.SCHEMA_NAME={{StringQuote(?)}} and r.TABLE_NAME = {{StringQuote(?)}} order by POSITION", "SAP Hana", "1.0.0");

            // No leading space is needed before "where" because the base text ends with
            // AppendLine's newline. The two parameters are the referenced schema and referenced
            // table.
            ListReferenceFromForeignKeys.Add(
                sql + "where r.REFERENCED_SCHEMA_NAME={{StringQuote(?)}} and r.REFERENCED_TABLE_NAME = {{StringQuote(?)}}", "SAP Hana", "1.0.0");

            var sql2 = new StringBuilder();

            // Returns all columns for one schema and table, taking two positional parameters in
            // that order.
            sql2.Append(
                @"select * from REFERENTIAL_CONSTRAINTS where SCHEMA_NAME={{StringQuote(?)}} AND TABLE_NAME={{StringQuote(?)}}");

            AltListForeignKeys.Add(sql2.ToString(), "SAP Hana", "1.0.0");
        }

        #region ITrlImages Members

        /// <summary>
        /// Fixed icon index, also used by ForeignKeyTrl. The selected image reuses it, and the
        /// state image is -1.
        /// </summary>
        public int ImageIndex
        {
            get { return 490; }
        }
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }
        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region Overridden BaseSAPHanaSqlTrl Members

        public override string Description
        {
            get { return Global.GetString("List of Foreign Keys"); }
        }
        public override string Name
        {
            get { return Global.GetString("Foreign Keys"); }
        }
        #endregion

        #region ITrlType Members

        /// <summary>
        /// Places the list inside a schema, with no parent description or sub folder.
        /// </summary>
        public bool InSchema => true;

        public string ParentDescription => null;

        public string SubFolder => null;

        #endregion

        #region Overridden TrlBase Members

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region Implementation of ITrlExtraColumnsAvailable

        /// <summary>
        /// A new list is built on every get, with key "1" flagged true for Table and key "2"
        /// flagged false for CreationDate.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var info = new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("Table"), "1", true),
                    new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false),
                };

                return info;
            }
        }
        #endregion
    }
}
