/*
 * Builds the "used by" dependency view for a DB2 module, listing the functions, procedures,
 * packages and triggers that depend on it. Init creates four shared catalog queries once. Each
 * instance parses its location into a schema and module name, and these fill the two parameter
 * markers of every query. GenerateDependUsedBy pairs each query with its own sub-location and with
 * QueryDone, which captions, translates and hides columns in each result table. The reverse
 * direction, what the module uses, is left empty.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Module
{
    internal sealed class ModuleDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        private static Sql sqlUsedByFunction;
        private static Sql sqlUsedByProcedure;
        private static Sql sqlUsedByPackage;
        private static Sql sqlUsedByTrigger;

        /// <summary>
        /// This must run before GenerateDependUsedBy, which passes these static fields straight
        /// through; once the statements exist, later calls return early.
        /// </summary>
        public static void Init()
        {
            if (sqlUsedByProcedure != null)
            {
                return;
            }

            // BTYPE 'm' keeps only dependencies on modules. The join on SPECIFICNAME supplies the
            // routine name, and ROUTINETYPE 'F' keeps functions. Rows sort by object type, then
            // schema, then name.
            sqlUsedByFunction =
                new Sql(typeof (ModuleDependencyTrl), "UsedByFunction", "Used By Function",
                        @"SELECT d.ROUTINESCHEMA as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, d.ROUTINENAME as ""SPECIFIC NAME"", 'Function' as ""OBJECT TYPE""
from syscat.routinedep d, syscat.routines r
WHERE d.BTYPE = 'm' AND d.BSCHEMA = ? AND d.BNAME = ? AND
d.ROUTINESCHEMA = r.ROUTINESCHEMA AND
d.ROUTINENAME = r.SPECIFICNAME AND
r.ROUTINETYPE = 'F'
order by 4, 1, 2 asc
for fetch only with UR", "DB2", "8.1");

            sqlUsedByProcedure =
                new Sql(typeof (ModuleDependencyTrl), "UsedByProcedure", "Used By Procedure",
                        @"SELECT d.ROUTINESCHEMA as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, d.ROUTINENAME as ""SPECIFIC NAME"", 'Procedure' as ""OBJECT TYPE""
from syscat.routinedep d, syscat.routines r
WHERE d.BTYPE = 'm' AND d.BSCHEMA = ? AND d.BNAME = ? AND
d.ROUTINESCHEMA = r.ROUTINESCHEMA AND
d.ROUTINENAME = r.SPECIFICNAME AND
r.ROUTINETYPE = 'P'
order by 4, 1, 2 asc
for fetch only with UR", "DB2", "8.1");

            // Finds the routines that depend on the module, then the packages those routines
            // depend on. NAME becomes the package name plus version, such as PKG.V1, and SPECIFIC
            // NAME becomes a hex literal of the package unique id in X'...' form.
            sqlUsedByPackage = new Sql(typeof (ModuleDependencyTrl), "PackageUses", "Package Uses",
                                       @"select d.BSCHEMA as SCHEMA,
cast(SYSIBM.RTRIM(d.BNAME) || '.' || SYSIBM.RTRIM(p.PKGVERSION) as varchar(254)) as NAME,
cast('X''' || HEX(p.UNIQUE_ID) || '''' as varchar(128)) as ""SPECIFIC NAME"", 'K' as ""OBJECT TYPE""
from syscat.routinedep d, syscat.packages p
where d.specificname IN (
  select specificname
  from syscat.routinedep
  WHERE BTYPE = 'm' AND BSCHEMA = ? AND BNAME = ?
) AND
d.BSCHEMA = p.PKGSchema and d.BNAME = p.PKGName
order by 4, 1, 2 asc
for fetch only with UR", "DB2", "8.1");

            // Trigger rows have no SPECIFIC NAME column, so this query returns three columns
            // instead of four.
            sqlUsedByTrigger =
                new Sql(typeof (ModuleDependencyTrl), "TriggerUses", "Trigger Uses", @"SELECT d.TRIGSCHEMA as schema, t.TRIGNAME as name, 'Trigger' as ""OBJECT TYPE""
  FROM syscat.trigdep d, SYSCAT.TRIGGERS t
WHERE d.BTYPE = 'm' AND d.BSCHEMA = ? AND d.BNAME = ? AND
    d.TRIGSCHEMA = t.TRIGSCHEMA AND
    d.TRIGNAME = t.TRIGNAME
order by 1, 2 asc
for fetch only with UR", "DB2", "8.1");
        }

        /// <summary>
        /// Holds the schema, then the module name, matching the BSCHEMA = ? AND BNAME = ? order
        /// shared by all four queries.
        /// </summary>
        private readonly Object[] parameters1;

        public ModuleDependencyTrl(String trl, IConnection conn, Byte[] conToken)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            TrlParser tp = new TrlParser(trl);
            parameters1 = new object[] {tp.Schema, tp.DatabaseObject};
            // For example, a location with schema S1 and object M1 gives the description "Module
            // S1.M1".
            Description = "Module " + tp.Schema + "." + tp.DatabaseObject;
        }

        public ModuleDependencyTrl(String trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser tp = new TrlParser(trl);
            parameters1 = new object[] { tp.Schema, tp.DatabaseObject };
            Description = "Module " + tp.Schema + "." + tp.DatabaseObject;
        }

        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection col = new TrlCollection();

            // Only connections whose Type is "DB2" get the four lists; any other type returns an
            // empty collection.
            if (Connection.Type == "DB2")
            {
                // The suffixes SQL1 to SQL4 give each query result its own location under USEDBY.
                col.AddRange(TrlUtil.CreateDependencyCollection(Location + "/" + "USEDBY" + "/" + "SQL1",
                                                                Connection,
                                                                sqlUsedByFunction, parameters1,
                                                                QueryDone));
                col.AddRange(TrlUtil.CreateDependencyCollection(Location + "/" + "USEDBY" + "/" + "SQL2",
                                                                Connection,
                                                                sqlUsedByProcedure, parameters1,
                                                                QueryDone));
                col.AddRange(TrlUtil.CreateDependencyCollection(Location + "/" + "USEDBY" + "/" + "SQL3",
                                                                Connection,
                                                                sqlUsedByPackage, parameters1,
                                                                QueryDone));
                col.AddRange(TrlUtil.CreateDependencyCollection(Location + "/" + "USEDBY" + "/" + "SQL4",
                                                                Connection,
                                                                sqlUsedByTrigger, parameters1,
                                                                QueryDone));
            }
            return col;
        }

        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection col = new TrlCollection();

            return col;
        }

        /// <summary>
        /// Runs when one of the four queries completes; if no result table can be taken from the
        /// sender, it does nothing.
        /// </summary>
        public void QueryDone(Object sender, EventArgs e)
        {
            FastData.FastTable ft = TrlUtil.GetDataTable(sender);

            if (ft == null)
            {
                return;
            }

            TrlUtil.SetColumnCaption(ft, "SCHEMA", DB.DB2Captions.Schema);
            TrlUtil.SetColumnCaption(ft, "NAME", DB.DB2Captions.Name);
            TrlUtil.SetColumnCaption(ft, "OBJECT TYPE", DB.DB2Captions.ObjectType);

            // Object type codes are translated to display names before AcceptChanges is called on
            // the table.
            TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");

            ft.AcceptChanges();

            // SPECIFIC NAME stays in the table but is hidden; the trigger query does not return it
            // at all.
            TrlUtil.HideColumn(ft, "SPECIFIC NAME");
        }        
        
        #region Implementation of ITrlImages

        public int ImageIndex
        {
            get { return 94; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion
    }
}
