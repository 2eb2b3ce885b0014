/*
 * Builds the dependency node for a usage list. On LUW connections it runs one catalog query that
 * lists the tables and indexes a usage list covers, and it never reports anything as using the
 * usage list. Init must run first to create the shared static query. The constructor parses the
 * trl into the schema and name that are bound to that query. GenerateDependUses passes QueryDone
 * as the callback, and QueryDone captions the columns and translates the type names once rows
 * arrive.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.Trl.UsageList
{
    internal sealed class UsageListDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Schema first, then object name, matching the order of the USAGELISTSCHEMA and
        /// USAGELISTNAME markers in the query.
        /// </summary>
        private readonly object[] _parameters;
        /// <summary>
        /// Shared by all instances and null until Init runs, so GenerateDependUses depends on Init
        /// having been called first.
        /// </summary>
        private static Sql _sqlUsesUsageListDep;

        public static void Init()
        {

            // The null check makes repeated Init calls harmless, because the query object is built
            // only once.
            if (_sqlUsesUsageListDep == null)
            {
                _sqlUsesUsageListDep = new Sql(typeof(UsageListDependencyTrl), "UsageListDepUses", "UsageListDep Uses", @"SELECT
  CASE OBJECTTYPE
    WHEN 'I' THEN 'Index'
    WHEN 'T' THEN 'Table'
  ELSE 'Unknown' END AS ""OBJECT TYPE"",
  SYSIBM.RTRIM(OBJECTSCHEMA) AS SCHEMA,
  SYSIBM.RTRIM(OBJECTNAME) AS NAME
FROM SYSCAT.USAGELISTS
WHERE USAGELISTSCHEMA = ?
    AND USAGELISTNAME = ?
FOR READ ONLY WITH UR", "DB2", "10.0");
            }
        }
        public UsageListDependencyTrl(string trl, IConnection conn): base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic= "1003";
            TrlParser parser = new TrlParser(trl);
            _parameters = new object[] { parser.Schema, parser.DatabaseObject};
            Description = "UsageList " + parser.Schema + "." + parser.DatabaseObject;
        }
        /// <summary>
        /// Always empty, so no object is ever listed as depending on a usage list.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection newCollection = new TrlCollection();
            return newCollection;

        }
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection newCollection = new TrlCollection();
            // On any connection that is not LUW, the uses collection comes back empty.
            if (Connection.IsLuw())
            {
                newCollection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", this.Connection, _sqlUsesUsageListDep, _parameters,
                QueryDone));
            }
            return newCollection;
        }
        public void QueryDone(object sender, EventArgs e)
        {
            FastData.FastTable table = TrlUtil.GetDataTable(sender);
            // If the sender yields no table, nothing is captioned or translated.
            if (table == null)
            {
                return;
            }
            TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(table, "OBJECT TYPE", DB2Captions.ObjectType);

            TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
            table.AcceptChanges();
        }
        public int ImageIndex
        {
            // The same fixed index is returned for the selected state, and -1 is returned for the
            // state image.
            get { return 770; }
        }
        public int SelectedImageIndex
        {
            get { return ImageIndex; }

        }
        public int StateImageIndex
        {
            get { return -1; }
        }
    }
}
