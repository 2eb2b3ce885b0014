/*
 * Looks up, in the DB2 for z/OS catalog, the database and table space an auxiliary table lives in,
 * plus the indexes and base tables that refer to it. Init builds four shared queries once. The
 * constructor parses the location into a name/schema pair that all four queries take as
 * parameters. GenerateDependUses and GenerateDependUsedBy each wrap two of the queries as child
 * collections. Every query result goes through QueryDone, which renames and captions the columns
 * and turns type codes into readable names before display.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Objects;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.AuxTable
{
    /*
     * An Auxiliary Table Dependency Trl finds all dependencys of an Auxiliary Table.
     * This is for DB2 ZOS
     * It find the following dependencies
     * 
     *  Used By other Tables
     *  Used By Indexs
     *  Uses Database
     *  Uses Tablespace
     */
    internal sealed class AuxTableDependencyTrl : DB2DependencyTrl
    {
        private static Sql sqlUsesDatabase;
        private static Sql sqlUsesTablespace;
        private static Sql sqlUsedByIndex;
        private static Sql sqlUsedByTable;
        private readonly object[] parameters;

        public static void Init()
        {
            // Only the first field is checked because all four are assigned together, so repeated
            // calls keep the existing queries.
            if (sqlUsesDatabase == null)
            {
                // Owner is a typed null so this query returns the same Owner, Name, Type shape as
                // the other three. Order by 3, 1 sorts by type, then by owner.
                sqlUsesDatabase = new Sql(typeof(AuxTableDependencyTrl), "UsesDatabaseDependencies", "Uses Database Dependencies",
           @" Select cast(null as varchar(128)) as Owner, DBName as Name, 'DB' as Type from Sysibm.Systables " +
                " where Name = ? and Creator = ? " +
                " order by 3, 1 " +
                " for fetch only with UR", "DB2ZOS", "8.1");

                // The database name fills the Owner column and the table space name fills Name.
                sqlUsesTablespace = new Sql(typeof(AuxTableDependencyTrl), "UsesTablespaceDependencies", "Uses Tablespace Dependencies",
                    @" Select DBName as Owner, TSName as Name, 'TS' as Type " +
                @" from Sysibm.Systables " +
                " where  Name = ? and Creator = ? " +
                " order by 3, 1 " +
                " for fetch only with UR", "DB2ZOS", "8.1");

                sqlUsedByIndex = new Sql(typeof(AuxTableDependencyTrl), "UsedByIndexDependencies", "Used By Index Dependencies",
                    @" Select SYSIBM.RTRIM(Creator) as Owner, SYSIBM.RTRIM(Name) as Name, 'I' as Type from Sysibm.SysIndexes " +
                " where TBName = ? and TBCreator = ? " +
                " order by 3, 1 " +
                " for fetch only with UR", "DB2ZOS", "8.1");

                // Finds the base tables whose auxiliary relation points at this auxiliary table.
                sqlUsedByTable = new Sql(typeof(AuxTableDependencyTrl), "UsedByTableDependencies", "Used By Table Dependencies",
                    @" Select SYSIBM.RTRIM(TBOwner) as Owner, SYSIBM.RTRIM(TBName) as Name, 'T' as Type from Sysibm.SysAuxRels " +
                " where AuxTBName = ? and AuxTBOwner = ? " +
                " order by 3, 1 " +
                " for fetch only with UR", "DB2ZOS", "8.1");

            }
        }

        public AuxTableDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            TrlParser parser = new TrlParser(trl);
            // All four queries share this array, and every one of their placeholders takes the
            // table name first and the schema second.
            parameters = new object[] { parser.DatabaseObject, parser.Schema };
            Description = "Auxillary Table " + parser.Schema + "." + parser.DatabaseObject;
        }

        #region DependencyTrl Members

        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection result = new TrlCollection();
            // The SQL1/SQL2 suffixes keep the two child locations under USEDBY apart; the same
            // holds under USES.
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByIndex, parameters, new QueryDoneProcessing(QueryDone)));
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByTable, parameters, new QueryDoneProcessing(QueryDone)));
            return result;
        }

        protected override TrlCollection GenerateDependUses()
        {

            TrlCollection result = new TrlCollection();
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesDatabase, parameters, new QueryDoneProcessing(QueryDone)));
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesTablespace, parameters, new QueryDoneProcessing(QueryDone)));
            return result;
        }

        #endregion

        #region DependencyTrl Members

        public void QueryDone(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null)
                return;

            // The queries here return OWNER, which is renamed to SCHEMA with the Owner caption; a
            // table that already has SCHEMA only gets its caption set.
            if (table.Columns.Contains("OWNER"))
                TrlUtil.SetColumnName(table, "OWNER", "SCHEMA", DB2Captions.Owner);
            else
                TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);

            // None of the four queries here selects SPECIFICNAME. When it is present, it is
            // renamed first because BuildNameWithSpecificID looks the column up by its new name.
            // The changes are accepted before the column is hidden.
            if (table.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(table, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.BuildNameWithSpecificID(table, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
                table.AcceptChanges();
                FastUtil.HideColumn(table, "SPECIFIC NAME");
            }

            // Runs after the rename so it finds the type codes ('DB', 'TS', 'I', 'T') under OBJECT
            // TYPE.
            TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
        }

        #endregion

        #region ITrlImage Members

        public int ImageIndex
        {
            // The same base image that AuxTableListTrl combines into its composite image.
            get { return 111; }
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
