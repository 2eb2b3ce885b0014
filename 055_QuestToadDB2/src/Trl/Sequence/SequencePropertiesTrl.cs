/*
 * Shows the properties of one sequence, identified by the name and schema parsed from the trl.
 * Init registers three versions of one query (LUW 8.1, LUW 9.7 and z/OS 8.1), all binding name
 * then schema. When the query completes, Done relabels the columns and turns code letters into
 * readable text before handing on to the base class. Show places the result in a property view.
 * CreateSequencePropertiesTrl runs the same query and parameters through a generic ShowListTrl
 * shown with ObjectInfoViewControl.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Sequence
{
    public sealed class SequencePropertiesTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {
        /// <summary>
        /// Assigned in Init and shared by the constructor and the factory method. It is null until
        /// Init runs.
        /// </summary>
        private static Sql sqlSequenceProperties;

        public SequencePropertiesTrl(string trl, IConnection conn) : base(trl, conn)
        {
            var parser = new TrlParser(trl);
            Sql = sqlSequenceProperties;
            Name = DB2Captions.Properties;
            // Order matches the query's "SeqName = ? and SeqSchema = ?" (or "name = ? and schema =
            // ?" on z/OS).
            Parameters = new object[] { parser.DatabaseObject, parser.Schema };
        }

        /// <summary>
        /// Builds a ShowListTrl rather than this class. Its result therefore does not pass through
        /// this class's Done and caption rewriting.
        /// </summary>
        public static ITrl CreateSequencePropertiesTrl(string uri, IConnection conn, string description)
        {
            var showListTrl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl);
            var trlParser = new TrlParser(uri);
            showListTrl.Sql = sqlSequenceProperties;
            showListTrl.Name = GlobalString.Properties;
            showListTrl.Parameters = new object[]
            {
                trlParser.DatabaseObject,
                trlParser.Schema
            };
            return showListTrl;
        }

        /// <summary>
        /// The caption list covers columns from all three query versions. For example, DEFINER and
        /// ORIGIN come only from LUW, while MAXASSIGNEDVAL and RESTARTWITH come only from z/OS.
        /// </summary>
        private void setColumnCaptionsAndReplaceValues()
        {
            FastTable fastTable = FastTable;
            if (FastTable == null)
            {
                // There is nothing to relabel when the query produced no table.
                return;
            }
            TrlUtil.SetColumnCaption(fastTable, "SEQID", DB2Captions.InternalSequenceID);
            TrlUtil.SetColumnCaption(fastTable, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(fastTable, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(fastTable, "SEQTYPE", DB2Captions.Type);
            TrlUtil.SetColumnCaption(fastTable, "CREATE_TIME", DB2Captions.Created);
            TrlUtil.SetColumnCaption(fastTable, "ALTER_TIME", DB2Captions.Altered);
            TrlUtil.SetColumnCaption(fastTable, "OWNER", DB2Captions.Owner);
            TrlUtil.SetColumnCaption(fastTable, "DEFINER", DB2Captions.Definer);
            TrlUtil.SetColumnCaption(fastTable, "ORIGIN", DB2Captions.Origin);
            TrlUtil.SetColumnCaption(fastTable, "SOURCETYPE", DB2Captions.SourceType);
            TrlUtil.SetColumnCaption(fastTable, "START", DB2Captions.Start);
            TrlUtil.SetColumnCaption(fastTable, "INCREMENT", DB2Captions.Increment);
            TrlUtil.SetColumnCaption(fastTable, "MINVALUE", DB2Captions.MinimumValue);
            TrlUtil.SetColumnCaption(fastTable, "MAXVALUE", DB2Captions.MaximalValue);
            TrlUtil.SetColumnCaption(fastTable, "CYCLE", DB2Captions.Cycling);
            TrlUtil.SetColumnCaption(fastTable, "CACHE", DB2Captions.PreallocateInMemory);
            TrlUtil.SetColumnCaption(fastTable, "ORDER", DB2Captions.Order);
            TrlUtil.SetColumnCaption(fastTable, "PRECISION", DB2Captions.Precision);
            TrlUtil.SetColumnCaption(fastTable, "REMARKS", DB2Captions.Remarks);
            TrlUtil.SetColumnCaption(fastTable, "MAXASSIGNEDVAL", DB2Captions.LastPossibleAssignedValue);
            TrlUtil.SetColumnCaption(fastTable, "RESTARTWITH", DB2Captions.RestartWithValue);
            // The Contains checks skip columns a version lacks, such as ORIGIN on z/OS. Values are
            // trimmed so padded codes like "S " still match. Codes not listed are left unchanged.
            foreach (FastRow fastRow in fastTable.Rows)
            {
                if (fastTable.Columns.Contains("SEQTYPE"))
                {
                    switch (fastRow["SEQTYPE"].ToString().Trim())
                    {
                        case "S":
                            fastRow["SEQTYPE"] = DB2Captions.RegularSequence;
                            break;
                        case "I":
                            fastRow["SEQTYPE"] = DB2Captions.IdentitySequence;
                            break;
                    }
                }
                if (fastTable.Columns.Contains("ORIGIN"))
                {
                    switch (fastRow["ORIGIN"].ToString().Trim())
                    {
                        case "U":
                            fastRow["ORIGIN"] = DB2Captions.UserGeneratedSequence;
                            break;
                        case "S":
                            fastRow["ORIGIN"] = DB2Captions.SystemGeneratedSequence;
                            break;
                    }
                }
                if (fastTable.Columns.Contains("CYCLE"))
                {
                    // CYCLE and ORDER get literal Yes/No, not localized captions.
                    switch (fastRow["CYCLE"].ToString().Trim())
                    {
                        case "Y":
                            fastRow["CYCLE"] = "Yes";
                            break;
                        case "N":
                            fastRow["CYCLE"] = "No";
                            break;
                    }
                }
                if (fastTable.Columns.Contains("ORDER"))
                {
                    switch (fastRow["ORDER"].ToString().Trim())
                    {
                        case "Y":
                            fastRow["ORDER"] = "Yes";
                            break;
                        case "N":
                            fastRow["ORDER"] = "No";
                            break;
                    }
                }
            }
            // Accepts the in-place edits made in the loop, then hides the columns that only fed
            // Sourcetype.
            fastTable.AcceptChanges();
            // SourceSchema and SourceName come from the data type join. Sourcetype already
            // combines them, so they are hidden.
            TrlUtil.HideColumn(fastTable, "SOURCESCHEMA");
            TrlUtil.HideColumn(fastTable, "SOURCENAME");
        }

        /// <summary>
        /// Rewrites the result table before passing completion on to the base class.
        /// </summary>
        protected override void Done(object sender, System.EventArgs args)
        {
            setColumnCaptionsAndReplaceValues();
            base.Done(sender, args);
        }

        /// <summary>
        /// Gets a property view control from CheckControl, given the previous control, and binds
        /// this trl to it.
        /// </summary>
        public override Control Show(Control previous)
        {
            var res = BasePropertyViewControl.CheckControl(this, previous);
            res.Trl = this;
            return res;
        }

        /// <summary>
        /// Interface form with no previous control to pass.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        public string HelpTopic => "1003";

        public string HelpFile => "Toad.chm";

        /// <summary>
        /// The query is registered under the SequenceTrl type, not this class.
        /// </summary>
        public static void Init()
        {
            // LUW 8.1 maps DATATYPEID 16, 20, 24 and 28 to built-in type names. Any other id
            // becomes schema.typename from the outer-joined SYSCAT.DATATYPES row.
            sqlSequenceProperties = new Sql(typeof(SequenceTrl), "ShowSequenceProperties", "Show Sequence Properties",
                "select s.seqid, s.SeqName as Name, sysibm.rtrim(s.SeqSchema) as Schema, s.Owner, s.Definer, \r\n\t\t\t\t\ts.SeqType, s.Origin, \r\n\t\t\t\t\tsysibm.rtrim(case (s.DATATYPEID) \r\n\t\t\t\t\t\twhen 16 then 'DECIMAL'\r\n\t\t\t\t\t\twhen 20 then 'BIGINT'\r\n\t\t\t\t\t\twhen 24 then 'INTEGER'\r\n\t\t\t\t\t\twhen 28 then 'SMALLINT'\r\n\t\t\t\t\t\telse SYSIBM.RTRIM(d.typeschema) || '.' || d.typename \r\n\t\t\t\t\tend) as Sourcetype,\r\n                    s.Start, s.Increment, s.MinValue, s.MaxValue, s.Cycle, s.Cache, s.Order, s.PRECISION,\r\n\t\t\t\t\ts.Create_Time, s.Alter_Time, s.Remarks , d.TypeSchema as SourceSchema, d.TypeName as SourceName\r\n\t\t\t\tfrom \r\n\t\t\t\t\tsyscat.Sequences s left outer join  SYSCAT.DATATYPES d\r\n\t\t\t\t\ton (d.typeid = s.DATATYPEID)\r\n\t\t\t\twhere s.SeqName = ?  and s.SeqSchema = ?\r\n\t\t\t\tfor fetch only with UR", "DB2", "8.1");

            // LUW 9.7 also uses the module name when present, giving schema.module.type for a type
            // declared in a module.
            sqlSequenceProperties.Add(
                "select s.seqid, s.SeqName as Name, sysibm.rtrim(s.SeqSchema) as Schema, s.Owner, s.Definer, \r\n\t\t\t\t\ts.SeqType, s.Origin, \r\n\t\t\t\t\tsysibm.rtrim(case (s.DATATYPEID) \r\n\t\t\t\t\t\twhen 16 then 'DECIMAL'\r\n\t\t\t\t\t\twhen 20 then 'BIGINT'\r\n\t\t\t\t\t\twhen 24 then 'INTEGER'\r\n\t\t\t\t\t\twhen 28 then 'SMALLINT'\r\n\t\t\t\t\t\telse\r\n                            case when d.typemodulename IS NOT NULL\r\n                                then SYSIBM.RTRIM(d.typeschema) || '.' || d.typemodulename || '.' || d.typename \r\n\t\t\t\t\t\t        else SYSIBM.RTRIM(d.typeschema) || '.' || d.typename \r\n                            end\r\n\t\t\t\t\tend) as Sourcetype,\r\n                    s.Start, s.Increment, s.MinValue, s.MaxValue, s.Cycle, s.Cache, s.Order, s.PRECISION,\r\n\t\t\t\t\ts.Create_Time, s.Alter_Time, s.Remarks , d.TypeSchema as SourceSchema, d.TypeName as SourceName\r\n\t\t\t\tfrom \r\n\t\t\t\t\tsyscat.Sequences s left outer join  SYSCAT.DATATYPES d\r\n\t\t\t\t\ton (d.typeid = s.DATATYPEID)\r\n\t\t\t\twhere s.SeqName = ?  and s.SeqSchema = ?\r\n\t\t\t\tfor fetch only with UR", "DB2", "9.7");

            // z/OS reads SYSIBM catalogs with its own type ids (500, 496, 484, 492). Columns are
            // aliased to the LUW names (seqid, Create_Time, Alter_Time) so the same captions
            // apply. It adds MAXASSIGNEDVAL and RESTARTWITH and lacks Definer and Origin.
            sqlSequenceProperties.Add(
                "select s.SequenceID as seqid, s.Name, SYSIBM.RTRIM(s.Schema) as Schema,\r\n          SYSIBM.RTRIM(s.Owner) as Owner, s.Seqtype,    \r\n\t\t\t\t\tcase (s.DATATYPEID) \r\n\t\t\t\t\t\twhen 500 then 'SMALLINT'\r\n\t\t\t\t\t\twhen 496 then 'INTEGER'\r\n\t\t\t\t\t\twhen 484 then 'DECIMAL'\r\n                        when 492 then 'BIGINT'\r\n\t\t\t\t\t\telse\r\n\t\t\t\t\t\t( d.schema || '.' || d.name)\r\n\t\t\t\t\tend as Sourcetype,\r\n\t\t\t\t\ts.Start, \r\n                    s.Increment, s.MinValue, s.MaxValue, s.Cycle, s.Cache, s.Order, s.PRECISION,\r\n\t\t\t\t\ts.MAXASSIGNEDVAL,\r\n\t\t\t\t\ts.CreatedTS as Create_Time, s.alteredTS as Alter_Time, s.RestartWith,\r\n\t\t\t\t\ts.Remarks , d.schema as SourceSchema, d.name as SourceName\r\n\t\t\t\tfrom\r\n\t\t\t\t\tsysibm.syssequences s left outer join SYSIBM.SYSDATATYPES d on\r\n\t\t\t\t\t(d.DATATYPEID = s.DATATYPEID)\r\n\t\t\t\twhere s.name = ? and s.schema = ? for fetch only with UR", "DB2ZOS", "8.1");
        }
    }
}
