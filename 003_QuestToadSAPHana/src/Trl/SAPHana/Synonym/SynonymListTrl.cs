/*
 * Lists the synonyms of one schema and builds a SynonymTrl for each row. The constructor binds the
 * schema as the only parameter of ListSynonyms, whose SAP Hana text Init registers together with a
 * single-synonym lookup. Unlike the other lists here, it derives from SqlTrl directly and wraps
 * each loaded data item in a DBObjectLiveCache.
 */
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;


using System.Text;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Synonym
{
    public sealed class SynonymListTrl : SqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {
        private string schema;


        public SynonymListTrl(string schema, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SynonymListTrl), schema, null, null, null, conn), conn)
        {
            this.schema = schema;
            Sql = CommonSql.ListSynonyms;
            this.Parameters = new object[] { schema };
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // This variable holds SYNONYM_NAME, which becomes the synonym's name. The row's
            // schema_name is stored separately by SynonymData as Owner.
            string ownerName = string.Empty;
            if (row["SYNONYM_NAME"] != null)
            {
                ownerName = row["SYNONYM_NAME"].ToString();
            }
            // The list's schema goes to the child as its schema, and SynonymData parses the whole
            // row again.
            return new SynonymTrl(schema, ownerName, new SynonymData(row), Connection);
        }

        public override string Description { get { return "List of Synonyms"; } }

        public override string Name { get { return "Synonyms"; } }

        public static void Init()
        {
            CommonSql.ListSynonyms.Add("select * from synonyms Where schema_name = {{StringQuote(?)}} order by synonym_name asc", "SAP Hana", "1.0.0");
            // Takes two parameters in order, schema and then synonym name.
            InitSql.SynonymInformationSql.Add("select * from synonyms Where schema_name = {{StringQuote(?)}} AND synonym_name = {{StringQuote(?)}} order by synonym_name asc", "SAP Hana", "1.0.0");
        }

        #region ITrlImages members

        public int ImageIndex { get { return 109; } }

        public int SelectedImageIndex { get { return 109; } }

        public int StateImageIndex { get { return -1; } }

        #endregion
        #region ITrlExtraColumnsAvailable
        protected override object EncapsulateData(object data)
        {
            // Overridden so that the data this list holds is handed on inside a DBObjectLiveCache
            // tied to this list.
            return new DBObjectLiveCache(this, data);
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on each read, and Table is the only column created with true
                // as its last argument.
                List<TrlExtraColumn> list =
                    new List<TrlExtraColumn>
                    {
                        // "Owner"
                        new SimpleExtraColumn(Global.GetString("Owner"), "0", false),
                      // "Schema"
                        new SimpleExtraColumn(Global.GetString("Schema"), "3", false),
                     // "Table"
                        new SimpleExtraColumn(Global.GetString("Table"), "4", true)
                    };
                return list;
            }
        }
        #endregion

        #region  ITrlSource

        public bool InSchema { get { return true; } }

        public string ParentDescription { get { return null; } }

        public string SubFolder { get { return null; } }

        public bool Sources { get { return true; } }

        #endregion
        #region ITrlListSource Members

        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }

        #endregion
    }
}
