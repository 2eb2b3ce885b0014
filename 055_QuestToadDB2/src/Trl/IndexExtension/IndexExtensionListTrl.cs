/*
 * Lists DB2 index extensions from SYSCAT.INDEXEXTENSIONS, optionally for one schema. Init
 * registers the INDEXEXTENSION type with factories for this list and for single IndexExtensionTrl
 * nodes. The public constructor builds the list location from the connection's type path, the type
 * key and the schema, and the private one passes the caption, image and location to the base.
 * After loading, Done applies default columns and captions before the base finishes.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.IndexExtension
{
    [DB2InitStep(Quest.Toad.Loading.InitPriority.Object)]
    public sealed class IndexExtensionListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        public IndexExtensionListTrl(IConnection conn, string schemaName = null)
            : this(CombineLocation(conn.TypeTrlPath, "INDEXEXTENSION", schemaName), conn)
        {
            // This check runs only after the chained constructor has already used schemaName to
            // build the location.
            CheckStringIsNotTrl(schemaName);
        }

        private IndexExtensionListTrl(string trl, IConnection conn)
            : base(GlobalString.IndexExtensions, 752, "110", trl, conn)
        {
        }

        public override string ParentDescription
        {
            get { return GlobalString.AdditionalObjects; }
        }

        protected internal override Sql GenerateSql()
        {
            // WHERE 1=1 lets the optional condition between the Schema markers start with "and".
            // IENAME and IESCHEMA are positions 0 and 1 of the select list.
            return new Sql(typeof(IndexExtensionListTrl), "IndexExtensionList", "Index Extension List",

            @"
SELECT
{{Count(Start)}}
    IENAME, IESCHEMA, KEYGENSPECIFICNAME, TEXT, DEFINER, REMARKS
{{Count(End)}}
FROM SYSCAT.INDEXEXTENSIONS
WHERE 1=1 {{Schema(Start)}} and IESCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY IENAME
{{Count(End)}}
FOR FETCH ONLY WITH UR",
            "DB2", "8");

        }

        public static void Init()
        {
            // The first delegate builds the list for a schema, and the second builds a node for
            // one object TRL.
            DB2ObjectTypeInfo.Register("INDEXEXTENSION", GlobalString.IndexExtension, GlobalString.IndexExtensions,
                delegate(IConnection conn, string schema) { return new IndexExtensionListTrl(conn, schema); },
                delegate(string trl, IConnection conn) { return new IndexExtensionTrl(trl, conn); });
        }

        protected override void Done(object sender, System.EventArgs args)
        {
            // Default columns and captions are applied before base.Done, so both are set on
            // FastTable by the time the base completes.
            TrlUtil.ProcessDefaultColumns(this);
            TrlUtil.SetColumnCaptions(FastTable, new Dictionary<string, string>()
            {
                {"IESCHEMA", Global.GetString("Schema")},
                {"IENAME", Global.GetString("Name")},
                {"KEYGENSPECIFICNAME", Global.GetString("Key generation function specific name.")},
                {"TEXT", Global.GetString("Full statement")},
                {"DEFINER", Global.GetString("Definer")},
                {"REMARKS", Global.GetString("Comments")}
            });
            base.Done(sender, args);
        }

        /// <summary>
        /// Explicit implementation, so this list is reachable only through the interface. Indexes
        /// "2" to "5" are KEYGENSPECIFICNAME, TEXT, DEFINER and REMARKS; name and schema are not
        /// offered.
        /// </summary>
        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                columns.Add(new SimpleExtraColumn(Global.GetString("Specific name"), "2", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Full statement"), "3", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Definer"), "4", false));
                columns.Add(new SimpleExtraColumn(Global.GetString("Comments"), "5", false));
                return columns;
            }
        }
    }
}
