/*
 * Lists the sequences owned by one schema and turns each listed row into a child SequenceTrl. Init
 * registers a non-DBA query over all_sequences and a DBA one over dba_sequences on the shared
 * list-sequences query. Both filter sequence_owner by the schema parsed from the location.
 * FilterInfoType ties the list to sequence filtering, and the image members give every node the
 * sequence icon.
 */
using System;
using System.Text;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Filter;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Filter;

namespace Quest.Toad.Oracle.Trl.Sequences
{
    public sealed class SequenceListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic
    {
        public override Type FilterInfoType
        {
            get { return typeof(SequenceFilterInfo); }
        }

        public SequenceListTrl(string location, IConnection conn)
            : base(location, conn)
        {

            TrlParser parser = new TrlParser(location);

            Sql = CommonSql.ListSequences;

            // This is the only bind value, and both registered queries use it for :f1.
            Parameters = new Object[] { parser.Schema };
            Description = Global.GetString("Sequence {0}", parser.Schema);
            Name = Global.GetString("Sequences");
        }

        public static void Init()
        {
            CommonSql.ListSequences.Add(@"SELECT {{Count(Start)}} sequence_name {{Count(End)}} from sys.all_sequences where sequence_owner = :f1 {{Filter}}", "Oracle",
                "8.1", "NONDBA");
            CommonSql.ListSequences.Add(@"SELECT {{Count(Start)}} sequence_name {{Count(End)}} from sys.dba_sequences where sequence_owner = :f1 {{Filter}}", "Oracle",
                "8.1", "DBA");
        }

        /// <summary>
        /// The child location is this list's location, a slash, and the encoded first column, which
        /// is the sequence name. For example, row SEQ1 under location L gives L/ followed by the
        /// encoded SEQ1.
        /// </summary>
        protected override ITrl CreateTrl(Quest.FastData.FastRow row)
        {
            return new SequenceTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return (int)SchemaImageIndex.Sequence; }
        }

        public int SelectedImageIndex
        {
            // The selected icon is the same as the normal one, so a selected node looks unchanged.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            // No help topic or help file is supplied for this list, and Columns reports false.
            get { return null; }
        }

        public string HelpFile
        {
            get { return null; }
        }

        public bool Columns
        {
            get { return false; }
        }

        #endregion
    }
}
