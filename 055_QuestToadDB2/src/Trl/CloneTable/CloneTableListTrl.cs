/*
 * Lists the DB2 for z/OS clone tables of one schema in the object tree. Init registers the
 * CLONETABLE type with one factory for this list node and one for a single clone table node.
 */
using Quest.Toad.Controls;
using Quest.Toad.Merrill;
using Quest.Toad.Util.Output;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Loading;
using Quest.Toad.FastTleDown;
using Quest.Toad.DB2.Queries;


namespace Quest.Toad.DB2.Trl.CloneTable
{
    [DB2InitStep(InitPriority.ObjectTrl)]
    public class CloneTableListTrl : Table.TableListTrl 
    {
        /// <summary>
        /// Builds the location from the connection's type path, the CLONETABLE segment and the
        /// schema. The schema is checked only after the chained constructors have run.
        /// </summary>
        public CloneTableListTrl(IConnection conn, string schemaName) : this(CombineLocation(conn.TypeTrlPath, "CLONETABLE", schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }

        public CloneTableListTrl(string trl, TrlParser parser, IConnection conn)
            : base(Common.GlobalString.CloneTables, trl, conn, CompositeImageManager.CompositeImageIndex(
                886, 111))
        {
            HelpTopic = "174";
        }

        public CloneTableListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn){}

        static public void Init() 
        {
            // The list factory takes a schema and the item factory takes a full location, so the
            // tree can rebuild either node from what it holds.
            DB2ObjectTypeInfo.Register("CLONETABLE", Common.GlobalString.CloneTable, Common.GlobalString.CloneTables, 
                delegate(IConnection conn, string schema) {return new CloneTableListTrl(conn, schema);},
                delegate(string trl, IConnection conn) {return new CloneTableTrl(trl, conn);} );
        }

        protected internal override Sql GenerateSql()
        {
            // The query text for DB2ZOS 9.1 is passed first, and the 10.0 text is added to the
            // same Sql object, so it carries both versions.
            Sql table = new Sql(GetType(), GetType().FullName, "Clone Tables List", Tables.ZosCloneTableList91, "DB2ZOS", "9.1");
            table.Add(Tables.ZosCloneTableList100, "DB2ZOS", "10.0");
            return table;
        }
    }
}
