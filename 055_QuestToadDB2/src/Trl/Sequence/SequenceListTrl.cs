/*
 * Lists DB2 sequences, either within the schema named in the trl or across every schema. Init must
 * run first; it fills the shared per-schema query and the private all-schemas query, each with an
 * LUW ("DB2") and a z/OS ("DB2ZOS") variant. The constructor picks a query by whether a schema is
 * present. CreateTrl turns each result row into a SequenceTrl child and flags system sequences.
 * The filter type and the extra columns offered also depend on the connection type.
 */
using System;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Sequence
{
    public sealed class SequenceListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlTypeExtended, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Assigned only in Init and null until then, so a list over all schemas needs Init to have
        /// run first.
        /// </summary>
        private static Sql ListAllSequenceSql;

        /// <summary>
        /// With a schema, the per-schema query binds it to its single ? placeholder. Without one,
        /// the all-schemas query takes no parameter and the description carries no schema name.
        /// </summary>
        public SequenceListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            if (Parser.Schema != null)
            {
                Parameters = new object[] { parser.Schema };
                Sql = CommonSql.ListSequences;
                Description = Global.GetString("{0} {1}", GlobalString.Sequences, parser.Schema);
            }
            else
            {
                Sql = ListAllSequenceSql;
                Description = GlobalString.Sequences;
            }
        }

        public SequenceListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        public override string Name => GlobalString.Sequences;

        /// <summary>
        /// Registers the query text for each connection type and version. The Count and Filter
        /// markers are left in the text as written.
        /// </summary>
        public static void Init()
        {
            // LUW per-schema query. It leaves out SEQTYPE 'A' and turns the SEQTYPE and ORIGIN
            // codes into labeled text such as 'S = Regular sequence'. CreateTrl relies on that
            // text.
            CommonSql.ListSequences.Add(
                "select {{Count(Start)}} SeqName, SeqSchema, Seqid, Owner, Definer, case SeqType when 'S' then 'S = Regular sequence' when 'I' then 'I = Identity sequence' else seqtype end SEQTYPE, case Origin when 'U' then 'U = User generated sequence' when 'S' then 'S = System generated sequence' else origin end ORIGIN, DataTypeId, Create_Time, Alter_Time, Remarks {{Count(End)}} from syscat.sequences where seqschema = ? and SEQTYPE <> 'A' {{Filter}} {{Count(Start)}} ORDER BY SEQNAME {{Count(End)}} for fetch only with UR",
                "DB2", "8.1");

            // z/OS query from SYSIBM.SYSSEQUENCES. It has no Definer or Origin column, and schema
            // and owner are right-trimmed.
            CommonSql.ListSequences.Add(
                "select {{Count(Start)}} Name, SYSIBM.RTRIM(Schema) as Schema, SequenceId, SYSIBM.RTRIM(Owner) as Owner, case SeqType when 'S' then 'S = Regular sequence' when 'I' then 'I = Identity sequence' else seqtype end SEQTYPE, DataTypeId, CreatedTS, AlteredTS, Remarks {{Count(End)}} from SYSIBM.SYSSEQUENCES   where schema = ?  {{Filter}} {{Count(Start)}} ORDER BY NAME {{Count(End)}} for fetch only with UR",
                "DB2ZOS", "8.1");

            ListAllSequenceSql = new Sql(typeof(SequenceListTrl), "ListAllSequences", "List all sequences in the server instance");
            ListAllSequenceSql.Add("select {{Count(Start)}} SeqName, SeqSchema, Seqid, Owner, Definer, case SeqType when 'S' then 'S = Regular sequence' when 'I' then 'I = Identity sequence' else seqtype end SEQTYPE, case Origin when 'U' then 'U = User generated sequence' when 'S' then 'S = System generated sequence' else origin end ORIGIN, DataTypeId, Create_Time, Alter_Time, Remarks {{Count(End)}} from syscat.sequences where SEQTYPE <> 'A' {{Filter}} {{Count(Start)}} ORDER BY seqschema, seqname {{Count(End)}} for fetch only with UR",
                "DB2", "8.1");

            // "Where 1 = 1" gives the filter text a WHERE clause to attach to, since FilterString
            // starts with AND.
            ListAllSequenceSql.Add(
                "select {{Count(Start)}} Name, SYSIBM.RTRIM(Schema) as Schema, SequenceId, SYSIBM.RTRIM(Owner) as Owner, case SeqType when 'S' then 'S = Regular sequence' when 'I' then 'I = Identity sequence' else seqtype end SEQTYPE, DataTypeId, CreatedTS, AlteredTS, Remarks {{Count(End)}} from SYSIBM.SYSSEQUENCES  Where 1 = 1 {{Filter}} {{Count(Start)}} ORDER BY schema, name {{Count(End)}} for fetch only with UR",
                "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Filter fragments are joined with AND because every registered query already has a WHERE
        /// clause.
        /// </summary>
        protected override string FilterString
        {
            get { return "AND"; }
        }

        /// <summary>
        /// In both query layouts, column 0 is the sequence name and column 1 is the schema. Both
        /// are trimmed and encoded into the child's location path.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            SequenceTrl data;
            // With no schema in this trl, the child path takes the schema from the row. For row
            // ("SEQ1 ", "APP "), the path is Location/encoded APP/encoded SEQ1, and the child
            // shows its schema.
            if (Parser.Schema == null)
            {
                data = new SequenceTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),Connection);
                data.ShowSchema = true;
            }
            else
            {
                data = new SequenceTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),
                    Connection);
            }
            // On LUW, ORIGIN holds text such as 'S = System generated sequence', so a leading "S"
            // marks a system sequence.
            if (Connection.IsLuw())
            {
                var origin = row["ORIGIN"].ToString();
                data.SystemObject = origin.StartsWith("S");
            }
            else
            {
                // The z/OS query has no ORIGIN column. Instead, a SEQTYPE starting with X or I
                // (including the decoded 'I = Identity sequence'), or an owner starting with SYS,
                // marks a system object.
                string seqType = row["SEQTYPE"].ToString();
                string owner = row["OWNER"].ToString();
                data.SystemObject = seqType.StartsWith("X") || seqType.StartsWith("I") || owner.TrimStart().StartsWith("SYS");
            }
            return data;
        }

        /// <summary>
        /// Same image index that SequenceTrl assigns to each child.
        /// </summary>
        public int ImageIndex => 106;


        public int SelectedImageIndex => ImageIndex;


        public int StateImageIndex => -1;

        public string HelpTopic => "85";

        public string HelpFile => "TS90.chm";

        /// <summary>
        /// Chooses the filter model by connection type. Any other type falls back to the base
        /// class.
        /// </summary>
        public override Type FilterInfoType 
        {
            get
            {
                if (Connection.Type == "DB2ZOS")
                {
                    return typeof(SequenceFilterInfo);
                }
                if (Connection.Type == "DB2")
                {
                    return typeof(SequenceFilterInfoLUW);
                }
                return base.FilterInfoType;
            }
            
        }

        /// <summary>
        /// Wraps the fetched rows in a FilterLiveCache bound to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        /// <summary>
        /// Sequences are offered in any schema.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas => true;

        public bool InSchema => true;

        public string ParentDescription => null;

        public string SubFolder => null;

        public bool SupportsColumnCategories => false;

        /// <summary>
        /// Each column's second argument is its zero-based position in that connection's select
        /// list. For example, LUW "8" is Create_Time, while z/OS "6" is CreatedTS. DataTypeId is
        /// not offered in either layout. Other connection types get an empty list.
        /// </summary>
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable 
        {
            get
            {
                var items = new System.Collections.Generic.List<TrlExtraColumn>();
                if (Connection.Type == "DB2") 
                {
                    items.Add(new SimpleExtraColumn(Global.GetString("Id"), "2"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Owner, "3"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Definer, "4"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Type, "5"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Origin, "6"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Created, "8"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Altered, "9"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Remarks, "10"));
                }
                else if (Connection.Type == "DB2ZOS") 
                {
                    items.Add(new SimpleExtraColumn(Global.GetString("Id"), "2"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Owner, "3"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Type, "4"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Created, "6"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Altered, "7"));
                    items.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Remarks, "8"));
                }
                return items;
            }
        }
    }
}
