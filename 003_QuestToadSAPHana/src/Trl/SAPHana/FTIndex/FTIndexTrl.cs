/*
 * Represents one fulltext index as a schema object that can be cloned and dropped. The constructor
 * keeps the FTIndexData built by FTIndexListTrl when one is passed, and Init registers three
 * versioned variants of the query that lists the index's columns. GetTrls exposes only a columns
 * node built by FTIndexTab, and GetDropSql delegates the DROP statement to SAPHanaSqlBuilder.
 */
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.FTIndex
{
    public sealed class FTIndexTrl : BaseSchemaObjectTrl, ITrlDrop, ICloneable
    {
        private FTIndexData extraData;

        public FTIndexData ExtraData => extraData;

        /// <summary>
        /// extraData is typed as object; anything that is not an FTIndexData, including null,
        /// leaves the field null, so ExtraData returns null.
        /// </summary>
        public FTIndexTrl(string schema, string name, object extraData, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FTIndexTrl), schema, name, null, extraData, conn), conn)
        {
            if (extraData != null && (extraData is FTIndexData))
            {
                this.extraData = (FTIndexData)extraData;
            }
        }

        /// <summary>
        /// Initialize Sql statements
        /// </summary>
        public static void Init()
        {
            // Both placeholders are filled in order, schema name first and then index name. The
            // inner join means an index with no INDEX_COLUMNS rows returns no rows.
            // ASCENDING_ORDER becomes DESC for 'FALSE', ASC for 'TRUE' and null for anything else.
            StringBuilder sbListIndexColumns = new StringBuilder();
            sbListIndexColumns.Append(@"SELECT
                    I.INDEX_NAME, C.COLUMN_NAME, I.SCHEMA_NAME, I.TABLE_NAME, I.LANGUAGE_COLUMN,
                    I.LANGUAGE_DETECTION, I.FUZZY_SEARCH_INDEX, I.PHRASE_INDEX_RATIO,
                    C.POSITION,
                    CASE WHEN C.ASCENDING_ORDER='FALSE' THEN 'DESC'
                      WHEN C.ASCENDING_ORDER='TRUE' THEN 'ASC'
                      END AS ASCENDING_ORDER
                    FROM FULLTEXT_INDEXES I
                    INNER JOIN INDEX_COLUMNS C ON I.INDEX_OID = C.INDEX_OID
                    WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                    AND I.INDEX_NAME = {{StringQuote(?)}}
                    ORDER BY C.POSITION ASC");
            SqlListFTIndexColumns.Add(sbListIndexColumns.ToString(), "SAP Hana", "1.0.0");
            sbListIndexColumns.Clear();
            // The 1.0.110 variant adds the text-mining, analysis, MIME type and configuration
            // columns; the 1.0.120 variant below also adds TEXT_MINING_CONFIGURATION_OVERLAY.
            sbListIndexColumns.Append(@"SELECT
                    I.INDEX_NAME, C.COLUMN_NAME, I.SCHEMA_NAME, I.TABLE_NAME, I.LANGUAGE_COLUMN,
                    I.LANGUAGE_DETECTION, I.FUZZY_SEARCH_INDEX, I.PHRASE_INDEX_RATIO,
                    I.TEXT_MINING, I.TEXT_ANALYSIS, I.TOKEN_SEPARATORS, I.TEXT_MINING_CONFIGURATION, 
                    I.MIME_TYPE, I.CONFIGURATION, C.POSITION,
                    CASE WHEN C.ASCENDING_ORDER='FALSE' THEN 'DESC'
                      WHEN C.ASCENDING_ORDER='TRUE' THEN 'ASC'
                      END AS ASCENDING_ORDER
                    FROM FULLTEXT_INDEXES I
                    INNER JOIN INDEX_COLUMNS C ON I.INDEX_OID = C.INDEX_OID
                    WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                    AND I.INDEX_NAME = {{StringQuote(?)}}
                    ORDER BY C.POSITION ASC");
            SqlListFTIndexColumns.Add(sbListIndexColumns.ToString(), "SAP Hana", "1.0.110");
            sbListIndexColumns.Clear();
            sbListIndexColumns.Append(@"SELECT
                    I.INDEX_NAME, C.COLUMN_NAME, I.SCHEMA_NAME, I.TABLE_NAME, I.LANGUAGE_COLUMN,
                    I.LANGUAGE_DETECTION, I.FUZZY_SEARCH_INDEX, I.PHRASE_INDEX_RATIO,
                    I.TEXT_MINING, I.TEXT_ANALYSIS, I.TOKEN_SEPARATORS, I.TEXT_MINING_CONFIGURATION, 
                    I.TEXT_MINING_CONFIGURATION_OVERLAY, I.MIME_TYPE, I.CONFIGURATION, C.POSITION,
                    CASE WHEN C.ASCENDING_ORDER='FALSE' THEN 'DESC'
                      WHEN C.ASCENDING_ORDER='TRUE' THEN 'ASC'
                      END AS ASCENDING_ORDER
                    FROM FULLTEXT_INDEXES I
                    INNER JOIN INDEX_COLUMNS C ON I.INDEX_OID = C.INDEX_OID
                    WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                    AND I.INDEX_NAME = {{StringQuote(?)}}
                    ORDER BY C.POSITION ASC");
            SqlListFTIndexColumns.Add(sbListIndexColumns.ToString(), "SAP Hana", "1.0.120");
        }

        public override string SubFolder => null;

        /// <summary>
        /// Icon
        /// </summary>
        public override int ImageIndex => 88;

        /// <summary>
        /// Stays empty until Init adds its query texts.
        /// </summary>
        public static readonly Sql SqlListFTIndexColumns = new Sql(typeof(FTIndexTrl), "SqlListFTIndexColumns", "List fulltext index columns");

        /// <summary>
        /// Description on name
        /// </summary>
        public override string Description => (Global.GetString("FulltextIndex - ")) + Parser.DatabaseObject;

        public string GetDropSql(object options)
        {
            // Batch is turned off before the drop statement is built, and options is ignored.
            SAPHanaSqlBuilder sb = new SAPHanaSqlBuilder(Connection) { Batch = false };
            // The builder receives the whole Trl rather than just the name and schema.
            sb.DropFullTextIndex(this);
            return sb.ToString();
        }

        /// <summary>
        /// Returns null rather than an empty array when there is nothing extra to drop.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            // none for fulltext indexes
            return null;
        }

        public object Clone()
        {
            // The clone gets the same FTIndexData object, not a copy, so changes made through
            // either instance's ExtraData are seen by both.
            return 
                new FTIndexTrl(
                    Parser.Schema, 
                    Name, 
                    this.ExtraData, 
                    Connection);
        }

        /// <summary>
        /// Overwriting default trl getter
        /// </summary>
        /// <returns></returns>
        public override TrlCollection GetTrls()
        {
            // Starts from an empty collection instead of base.GetTrls(), so the only child is the
            // columns node.
            TrlCollection trls = new TrlCollection();
            trls.Insert(0, FTIndexTab.CreateColumnsTrl(this));
            return trls;
        }
    }
}
