/*
 * Lists the views of one schema as tree nodes. The constructor binds the parser's schema to the
 * query's only parameter, :f1, and builds the description from that schema. Each result row
 * becomes a TableTrl under this node, named by the view name and carrying the view comment when
 * there is one.
 */
using System;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.MySQL;
using Quest.Toad.MySQL.Filter;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.LocalDB.Trl
{
    public class LocalDBViewListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlListSource, ITrlHasColumnList
    {
        public LocalDBViewListTrl(string trl, IConnection conn)
          : base(trl, conn)
        {
            // This reads the static listLSViewsSql field, which is set only by Init. Init must
            // therefore run before any instance is built, or Sql is null.
            Sql = listLSViewsSql;
            Parameters = new object[]
            {
        Parser.Schema
            };
            Description = Global.GetString("Views {0}", new object[]
            {
        Parser.Schema
            });
        }

        public override Type FilterInfoType => typeof(TableFilterInfo);

        protected override object EncapsulateData(object data) => new FilterLiveCache(this, data);

        public override string Name => "Views";

        protected override ITrl CreateTrl(FastRow row)
        {
            TrlParser trlParser = new TrlParser(this);
            string rows = null;
            bool hasComment = false;
            // Column 1 is table_comment. A null or empty comment sends the row to the constructor
            // without a comment.
            rows = MySQLConnection.DecodeRaw(Connection, row, 1);
            hasComment = !string.IsNullOrEmpty(rows);
            // The child path is this node's Trl, then "/", then the raw view name from column 0.
            // For view v1 under "X", the path is "X/v1".
            string childLocation = trlParser.Trl + "/" + MySQLConnection.DecodeRaw(Connection, row, 0);
            if (hasComment)
            {
                // Type index 812 matches ImageIndex, so the list and its children use the same
                // image.
                return new TableTrl(812, childLocation, rows, Connection);
            }

            return new TableTrl(812, childLocation, Connection);
        }

        internal static Sql listLSViewsSql;
        public static void Init() => listLSViewsSql = new Sql(typeof(LocalDBViewListTrl), "listLSViews", "List Local Storage Views", "SELECT\r\n" +
"          {{Count(Start)}}\r\n" +
"          table_name,\r\n" +
"          table_comment\r\n" +
"          {{Count(End)}}\r\n" +
"        FROM\r\n" +
"          information_schema.tables\r\n" +
"        WHERE\r\n" +
"          (table_schema = :f1) AND\r\n" +
"          (table_type = 'VIEW'){{Filter}}\r\n" +
"        {{Count(Start)}}\r\n" +
"        ORDER BY\r\n" +
"          table_name\r\n" +
"        {{Count(End)}}", "MySQL", "5.0.2");

        public int ImageIndex => 812;

        public int SelectedImageIndex => ImageIndex;

        public int StateImageIndex => -1;

        public string HelpTopic => "Views\\Views.htm";

        public string HelpFile => "TS10.chm";

        public bool Sources => true;

        public string Caption => Name;

        public string DeeperTrlLocation => null;

        public bool HasColumnList => true;
    }
}
