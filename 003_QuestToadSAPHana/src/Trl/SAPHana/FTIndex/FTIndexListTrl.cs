/*
 * Lists the fulltext indexes of one schema and turns each result row into an FTIndexTrl. Init must
 * run first, because it registers three variants of the listing query under the version strings
 * 1.0.0, 1.0.110 and 1.0.120, and each later variant adds text-mining columns. The constructor
 * binds the schema to the query's single placeholder. CreateTrl maps each row into an FTIndexData
 * and checks for the optional columns, so it works with whichever variant produced the rows. The
 * remaining members supply the captions, icon and extra columns shown for the list.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Doe.Common.Enums;
using Quest.Toad.SAPHana.Doe.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.FTIndex
{
    public sealed class FTIndexListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// The schema fills the one {{StringQuote(?)}} placeholder in every ListFTIndexes variant,
        /// so Parameters holds exactly one value.
        /// </summary>
        public FTIndexListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FTIndexListTrl), schema, null, null, null, conn), conn)
        {
            Sql = ListFTIndexes;
            this.Parameters = new object[] { schema };
        }
        /// <summary>
        /// Holds the versioned query texts that Init adds, and stays empty until Init has run.
        /// </summary>
        public static readonly Sql ListFTIndexes = new Sql(typeof(FTIndexListTrl), "ListFTIndexes", "List available fulltext indexes in a schema or database.");

        public static void Init()
        {
            StringBuilder sbFTIndexes = new StringBuilder();
            // OWNERSHIP supplies the table owner and schema, and M_FULLTEXT_QUEUES supplies the
            // queue STATUS. Both are left joins, so an index without a matching row still appears
            // with nulls in those columns, and DISTINCT drops rows the joins repeat.
            sbFTIndexes.Append(@"SELECT DISTINCT
                  I.SCHEMA_NAME, I.TABLE_NAME, I.INDEX_NAME, I.FUZZY_SEARCH_INDEX,
                  I.PHRASE_INDEX_RATIO, I.FLUSH_EVERY_MINUTES, TTO.OWNER_NAME AS TABLE_OWNER,
                  TTO.SCHEMA_NAME AS TABLE_SCHEMA_NAME, MFQ.STATUS
                  FROM FULLTEXT_INDEXES I 
                  LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_OID=I.TABLE_OID
                  AND I.TABLE_NAME=TTO.OBJECT_NAME
                  LEFT JOIN M_FULLTEXT_QUEUES MFQ ON I.INDEX_OID=MFQ.INDEX_OID
                  WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                  ORDER BY I.INDEX_NAME ASC");
            ListFTIndexes.Add(sbFTIndexes.ToString(), "SAP Hana", "1.0.0");
            // Clearing the builder lets it be reused, so each Add receives only its own statement.
            sbFTIndexes.Clear();
            // Adds TEXT_ANALYSIS, TOKEN_SEPARATORS, TEXT_MINING, TEXT_MINING_CONFIGURATION,
            // MIME_TYPE and CONFIGURATION to the first variant.
            sbFTIndexes.Append(@"SELECT DISTINCT
                  I.SCHEMA_NAME, I.TABLE_NAME, I.INDEX_NAME, I.FUZZY_SEARCH_INDEX,
                  I.PHRASE_INDEX_RATIO, I.FLUSH_EVERY_MINUTES, TTO.OWNER_NAME AS TABLE_OWNER,
                  I.TEXT_ANALYSIS, I.TOKEN_SEPARATORS,
                  I.TEXT_MINING, I.TEXT_MINING_CONFIGURATION,
                  I.MIME_TYPE, I.CONFIGURATION,
                  TTO.SCHEMA_NAME AS TABLE_SCHEMA_NAME, MFQ.STATUS
                  FROM FULLTEXT_INDEXES I 
                  LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_OID=I.TABLE_OID
                  AND I.TABLE_NAME=TTO.OBJECT_NAME
                  LEFT JOIN M_FULLTEXT_QUEUES MFQ ON I.INDEX_OID=MFQ.INDEX_OID
                  WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                  ORDER BY I.INDEX_NAME ASC");
            ListFTIndexes.Add(sbFTIndexes.ToString(), "SAP Hana", "1.0.110");
            sbFTIndexes.Clear();
            // Same as the 1.0.110 variant, plus TEXT_MINING_CONFIGURATION_OVERLAY.
            sbFTIndexes.Append(@"SELECT DISTINCT
                  I.SCHEMA_NAME, I.TABLE_NAME, I.INDEX_NAME, I.FUZZY_SEARCH_INDEX,
                  I.PHRASE_INDEX_RATIO, I.FLUSH_EVERY_MINUTES, TTO.OWNER_NAME AS TABLE_OWNER,
                  I.TEXT_ANALYSIS, I.TOKEN_SEPARATORS,
                  I.TEXT_MINING, I.TEXT_MINING_CONFIGURATION, I.TEXT_MINING_CONFIGURATION_OVERLAY,
                  I.MIME_TYPE, I.CONFIGURATION,
                  TTO.SCHEMA_NAME AS TABLE_SCHEMA_NAME, MFQ.STATUS
                  FROM FULLTEXT_INDEXES I 
                  LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_OID=I.TABLE_OID
                  AND I.TABLE_NAME=TTO.OBJECT_NAME
                  LEFT JOIN M_FULLTEXT_QUEUES MFQ ON I.INDEX_OID=MFQ.INDEX_OID
                  WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                  ORDER BY I.INDEX_NAME ASC");
            ListFTIndexes.Add(sbFTIndexes.ToString(), "SAP Hana", "1.0.120");
        }

        /// <summary>
        /// Override standard trl creation
        /// </summary>
        /// <param name="row">Listed row from SAP Hana</param>
        /// <returns></returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // Every value starts at a default and is replaced only when its column is non-null. A
            // row with missing values therefore still yields an index with empty names, Off flags,
            // ratio 0, ACTIVATE and IsSyn false.
            string schemaName = string.Empty;
            string fullTextIndexName = string.Empty;
            string tableSchema = string.Empty;
            string tableName = string.Empty;
            string tableOwner = string.Empty;
            EnumOnOff fuzzySearch = EnumOnOff.Off;
            float phraseRatio = 0;
            EnumQueueCommand queueCommand = EnumQueueCommand.ACTIVATE;
            EnumOnOff textMining = EnumOnOff.Off;
            string textMiningConfiguration = string.Empty;
            string textMiningConfigurationOverlay = string.Empty;
            bool isSyn = false;
            if (row["TABLE_SCHEMA_NAME"] != null)
            {
                tableSchema = row["TABLE_SCHEMA_NAME"].ToString();
            }
            if (row["SCHEMA_NAME"] != null)
            {
                schemaName = row["SCHEMA_NAME"].ToString();
            }
            if (row["INDEX_NAME"] != null)
            {
                fullTextIndexName = row["INDEX_NAME"].ToString();
            }
            if (row["TABLE_NAME"] != null)
            {
                tableName = row["TABLE_NAME"].ToString();
            }
            if (row["TABLE_OWNER"] != null)
            {
                tableOwner = row["TABLE_OWNER"].ToString();
            }
            if (row["FUZZY_SEARCH_INDEX"] != null)
            {
                bool fzIsOn;
                // bool.TryParse ignores case, so "TRUE" gives On; any text it cannot parse leaves
                // fzIsOn false and the index Off.
                bool.TryParse(row["FUZZY_SEARCH_INDEX"].ToString(), out fzIsOn);
                fuzzySearch = fzIsOn ? EnumOnOff.On : EnumOnOff.Off;
            }
            if (row["PHRASE_INDEX_RATIO"] != null)
            {
                // If parsing fails, TryParse sets phraseRatio to 0.
                float.TryParse(row["PHRASE_INDEX_RATIO"].ToString(), out phraseRatio);
            }            
            // STATUS comes from the left-joined queue view, so it can be null, in which case
            // queueCommand keeps its ACTIVATE default.
            if (row["STATUS"] != null)
            {
                // check queue command activation
                if (row["STATUS"].ToString().Equals("ACTIVE", StringComparison.InvariantCultureIgnoreCase))
                {
                    queueCommand = EnumQueueCommand.ACTIVATE;
                }
                else if (row["STATUS"].ToString().Equals("SUSPENDED", StringComparison.InvariantCultureIgnoreCase))
                {
                    queueCommand = EnumQueueCommand.SUSPEND;
                }
                else
                {
                    // Any status other than ACTIVE or SUSPENDED (compared without regard to case)
                    // maps to DEACTIVATE.
                    queueCommand = EnumQueueCommand.DEACTIVATE;
                }
            }
            // TEXT_MINING and TEXT_MINING_CONFIGURATION are selected only by the 1.0.110 and
            // 1.0.120 variants, so the column's presence is checked before it is read.
            if (row.Table.Columns.Contains("TEXT_MINING") && row["TEXT_MINING"] != null)
            {
                bool mining;
                bool.TryParse(row["TEXT_MINING"].ToString(), out mining);
                textMining = mining ? EnumOnOff.On : EnumOnOff.Off;
            }
            if (row.Table.Columns.Contains("TEXT_MINING_CONFIGURATION") && row["TEXT_MINING_CONFIGURATION"] != null)
            {
                textMiningConfiguration = row["TEXT_MINING_CONFIGURATION"].ToString();
            }
            // The overlay column is selected only by the 1.0.120 variant.
            if (row.Table.Columns.Contains("TEXT_MINING_CONFIGURATION_OVERLAY") && row["TEXT_MINING_CONFIGURATION_OVERLAY"] != null)
            {
                textMiningConfigurationOverlay = row["TEXT_MINING_CONFIGURATION_OVERLAY"].ToString();
            }
            // A FLUSH_EVERY_MINUTES of exactly "-1" gives IsSyn false, any other value such as "5"
            // gives true, and a null leaves the false default.
            if (row["FLUSH_EVERY_MINUTES"] != null)
            {
                if (row["FLUSH_EVERY_MINUTES"].ToString().Equals("-1"))
                {
                    isSyn = false;
                }
                else 
                {
                    isSyn = true;
                }
            }
            FTIndexData fullTextIndexData = new FTIndexData //instance of Data class
            {
                TableSchema = tableSchema,
                TableName = tableName,
                TableOwner = tableOwner,
                FuzzySearch = fuzzySearch,
                PhraseRatio = phraseRatio,
                QueueCommand = queueCommand,
                TextMining = textMining,
                TextMiningConfiguration = textMiningConfiguration,
                TextMiningConfigurationOverlay = textMiningConfigurationOverlay,
                IsSyn = isSyn
            };
            // The schema and index name go to the Trl itself rather than into FTIndexData.
            FTIndexTrl fullTextIndexTrl = new FTIndexTrl(schemaName, fullTextIndexName, fullTextIndexData, Connection);
            return fullTextIndexTrl;
        }

        public override string Description => "List of Fulltext Indexes";
        
        public override string Name => "Fulltext Indexes";

        public bool InSchema => true;

        public string ParentDescription => null;

        public string SubFolder => null;

        /// <summary>
        /// Uses the same icon number as FTIndexTrl.ImageIndex.
        /// </summary>
        public int ImageIndex => 88;

        public int SelectedImageIndex => ImageIndex;

        public int StateImageIndex => -1;

        /// <summary>
        /// A new list is built on each read. The strings "1" and "6" equal the zero-based positions
        /// of TABLE_NAME and TABLE_OWNER in every variant of the listing query.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var res = new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("Table"), "1", true),
					new SimpleExtraColumn(Global.GetString("Table Owner"), "6", true)
                };
                return res;
            }
        }
    }
}
