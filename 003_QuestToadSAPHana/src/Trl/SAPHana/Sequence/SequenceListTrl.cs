/*
 * Lists the sequences of one schema and builds a SequenceTrl for each row. The constructor binds
 * the schema as the only query parameter, which fills the single ? placeholder in the
 * ListSequences text that Init registers for SAP Hana. Each row is handed whole to SequenceTrl, so
 * the select * must bring back the numeric sequence columns that SequenceTrl parses.
 */
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Sequence
{
    public sealed class SequenceListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {

        readonly string schema;

        public SequenceListTrl(string schema, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SequenceListTrl), schema, null, null, null, conn), conn)
        {
            this.schema = schema;
            Sql = CommonSql.ListSequences;
            this.Parameters = new object[] { schema };
        }

        public static void Init()
        {
            CommonSql.ListSequences.Add("select * from sequences where schema_name = {{StringQuote(?)}} order by sequence_name asc", "SAP Hana", "1.0.0");
            // This lookup takes two parameters in order, schema and then sequence name, and
            // matches a single sequence.
            InitSql.SequenceInformationSql.Add("select * from sequences where schema_name = {{StringQuote(?)}} AND sequence_name = {{StringQuote(?)}}", "SAP Hana", "1.0.0");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // The list's own schema becomes the child's schema, while SequenceData also carries
            // the schema_name read from the row.
            return new SequenceTrl(schema, new SequenceData(row), Connection, row);
        }

        public override string Description { get { return "List of Sequences"; } }

        public override string Name { get { return "Sequences"; } }

        #region  ITrlSource

        public bool InSchema { get { return true; } }

        public string ParentDescription { get { return null; } }

        public string SubFolder { get { return null; } }

        #endregion

        #region ITrlImages Members

        public int ImageIndex { get { return 106; } }

        public int SelectedImageIndex { get { return 106; } }

        public int StateImageIndex { get { return -1; } }

        #endregion

        #region ITrlListSource Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new empty list is returned on each read, because this list offers no extra
                // columns.
                List<TrlExtraColumn> l = new List<TrlExtraColumn>();
                return l;
            }
        }

        public bool Sources { get { return true; } }

        public string Caption { get { return Name; } }

        public string DeeperTrlLocation { get { return null; } }

        #endregion
    }
}
