/*
 * Builds the dependency tree for a DB2 sequence: what the sequence uses and what uses it. Init
 * creates static Sql objects once, each with an LUW ("DB2") text, and some gain a z/OS ("DB2ZOS")
 * or later-LUW variant through Add. The constructor stores the schema and sequence name as query
 * parameters. GenerateDependUsedBy and GenerateDependUses then turn each Sql into child entries
 * under Location through TrlUtil.CreateDependencyCollection, choosing queries by connection type
 * and version. Each result goes to QueryDone_LUW or QueryDone_ZOS, which caption the schema column
 * differently and then share QueryDone for the remaining columns.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Sequence
{
    /// <summary>
    /// Sequence object Dependencies.
    /// </summary>
    internal sealed class SequenceDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        static Sql sqlUsesSchema;
        static Sql sqlUsesDistinctType;
        static Sql sqlUsedByTrigger;
        static Sql sqlUsedByPackageRoutine;
        static Sql sqlUsedByTable;
        static Sql sqlUsedByPackage;
        static Sql sqlUsedByPlan;
        static Sql sqlUsedByAlias;

        private readonly object[] parameters;
        
        /// <summary>
        /// Initializes SQLs used in this namespace.
        /// </summary>
        public static void Init()
        {
            // Returns early once sqlUsedByTrigger is set, so calling Init more than once builds
            // the Sql objects and their added variants only once.
            if (sqlUsedByTrigger!=null) return;

            // Reads no catalog and returns one row built from the parameters: the sequence's
            // schema as a Schema entry. Like every query here, it returns schema, name, specific
            // name and object type in that position order, sorted by 4, 1, 2.
            sqlUsesSchema = new Sql(
                typeof(SequenceDependencyTrl), "UsesSchema",
                "Uses Schema",
                " with "
                    + " param (schema, name) as "
                    + " ( values "
                    + " (cast(? as varchar(128)), "
                    + " cast(? as varchar(128))) "
                    + " ) "
                    + " select cast(null as varchar(128)) as Schema, cast(Schema as varchar(254)) as Name, "
                    + " cast('' as varchar(128)) as SpecificName, 'Schema' as \"OBJECT TYPE\" "
                    + " from param "
                    + " order by 4, 1, 2 "
                    + " for fetch only with UR",
                 "DB2", "8.1"
            );

            // Joins the sequence to its data type by DATATYPEID and skips types whose OWNERTYPE is
            // 'S', so system-owned types such as built-ins are not listed.
            sqlUsesDistinctType = new Sql(
                typeof(SequenceDependencyTrl), "UsesDistinctType",
                "Uses Distinct Type",
                " SELECT DISTINCT D.TYPESCHEMA AS SCHEMA, "
                    + " CAST(D.TYPENAME AS VARCHAR(254)) AS NAME, "
                    + " cast('' as varchar(128)) as specificname, 'Distinct Type' as \"OBJECT TYPE\" "
                    + " FROM SYSCAT.SEQUENCES S, SYSCAT.DATATYPES D "
                    + " WHERE S.SEQSCHEMA = ? AND S.SEQNAME = ? AND "
                    + " S.DATATYPEID = D.TYPEID AND "
                    + " D.OWNERTYPE <> 'S' "
                    + " ORDER BY 4, 1, 2 "
                    + " FOR FETCH ONLY WITH UR",
                "DB2", "8.1"
            );

            // btype 'Q' selects dependencies whose base object is a sequence; the package, routine
            // and plan queries below use the same code.
            sqlUsedByTrigger = new Sql(
                typeof(SequenceDependencyTrl), "UsedByTrigger",
                "Used By Trigger",
                " select trigschema as schema, cast(trigname as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Trigger' as \"OBJECT TYPE\" "
                    + " from syscat.trigdep t "
                    + " where t.bschema = ? and t.bname = ? and t.btype = 'Q' "
                    + " order by 4, 1, 2 "
                    + " for fetch only with UR",
                "DB2", "8.1"
            );

            // In the 8.1 text, routines are reached in two hops: first the packages that depend on
            // the sequence, then the routines whose routinedep rows point at those packages (btype
            // 'K'). Packages show as name.version, with their unique_id as an X'..' hex literal in
            // the specific name column. Routines other than procedures get a null object type from
            // the CASE.
            sqlUsedByPackageRoutine = new Sql(
                typeof(SequenceDependencyTrl), "UsedByPackageRoutine",
                "Used By PackageRoutine",
                " with param (schema, name, type) as "
                    + " ( "
                    + " values "
                    + " ( "
                    + " cast ( ? as varchar(128)) , "
                    + " cast ( ? as varchar(128)) ,'Q' "
                    + " ) "
                    + " ), "
                    + " pkg (schema, name, specificname, \"OBJECT TYPE\") "
                    + " as "
                    + " ( "
                    + " select "
                    + " pkgschema, "
                    + " cast(SYSIBM.RTRIM(pkgname) || '.' || SYSIBM.RTRIM(pkgversion) as varchar(254)), "
                    + " cast('X''' || HEX(unique_id) || '''' as varchar(128)), 'Package' "
                    + " from syscat.packagedep t, "
                    + " param p "
                    + " where (t.bschema, t.bname, t.btype) = (p.schema, p.name, p.type) "
                    + " ), "
                    + " routine (schema, name, specificname, "
                    + " \"OBJECT TYPE\") as "
                    + " ( "
                    + " select r.routineschema, cast(r.routinename as varchar(254)), "
                    + " r.specificname, case r.routinetype when 'P' then 'Procedure' end from syscat.routinedep t, syscat.packagedep k, param p, syscat.routines r "
                    + " where (k.bschema, k.bname, k.btype) = (p.schema, p.name, p.type) and "
                    + " (t.bschema, t.bname, t.btype) = (k.pkgschema, k.pkgname, 'K') and "
                    + " (r.routineschema, r.specificname) = (t.routineschema, t.routinename) "
                    + " ) "
                    + " select * from pkg "
                    + " union select * from routine "
                    + " order by 4, 1, 2 "
                    + " for fetch only with UR",
                "DB2", "8.1"
            );

            // For 9.0 the routine rows come straight from routinedep with btype 'Q', without the
            // package hop. This text binds the schema and name through @Parameters1 and
            // @Parameters2 instead of ? markers.
            sqlUsedByPackageRoutine.Add(
                " select "
                    + " pkgschema, "
                    + " cast(SYSIBM.RTRIM(pkgname) || '.' || SYSIBM.RTRIM(pkgversion) as varchar(254)), "
                    + " cast('X''' || HEX(unique_id) || '''' as varchar(128)), 'Package' "
                    + "   from syscat.packagedep t "
                    + "  where (t.bschema, t.bname, t.btype) = (cast ( @Parameters1 as varchar(128)), cast ( @Parameters2 as varchar(128)), 'Q') "
                    + "   union "
                    + " select r.routineschema, cast(r.routinename as varchar(254)), "
                    + "   r.specificname, case r.routinetype when 'P' then 'Procedure' end "
                    + "   from syscat.routinedep t, syscat.routines r "
                    + "   where (t.bschema, t.bname, t.btype) = (cast ( @Parameters1 as varchar(128)), cast ( @Parameters2 as varchar(128)), 'Q') and "
                    + "   (r.routineschema, r.specificname) = (t.routineschema, t.specificname) "
                    + " order by 4, 1, 2 "
                    + " for fetch only with UR", "DB2", "9.0"
            );


            // A table is listed when one of its identity column attributes refers to the
            // sequence's seqid.
            sqlUsedByTable = new Sql(
                typeof(SequenceDependencyTrl), "UsedByTable",
                "Used By Table",
                " select i.tabschema as schema, cast(i.tabname as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Table' as \"OBJECT TYPE\" "
                    + " from syscat.colidentattributes i, syscat.sequences s "
                    + " where s.seqschema = ? and s.seqname = ? and "
                    + " i.seqid = s.seqid "
                    + " order by 4, 1, 2 "
                    + " for fetch only with UR",
                "DB2", "8.1"
            );

            // Lists aliases (seqtype 'A') whose base is this sequence. This text is registered
            // only for 9.7, and GenerateDependUsedBy runs it only when the connection version is
            // at least V97.
            sqlUsedByAlias = new Sql(
                typeof(SequenceDependencyTrl), "UsedByAlias",
                "Used By Alias",
                " select seqschema as schema, cast(SYSIBM.RTRIM(seqname) as varchar(254)) as name, "
                    + " cast('' as varchar(128)) as specificname, 'Sequence Alias' as \"OBJECT TYPE\" "
                    + " from syscat.sequences "
                    + " where base_seqschema = ? and base_seqname = ? "
                    + " and seqtype = 'A' "
                    + " order by 4, 1, 2 "
                    + " for fetch only with UR",
                "DB2", "9.7"
            );

            // On z/OS, triggers are found through syspackdep rows with dtype 'T', and the
            // collection id is shown as the schema. The type codes are compared as 'Q ' and 'T ',
            // with a trailing blank. This text aliases the third column "SPECIFIC NAME", not
            // specificname.
            sqlUsedByTrigger.Add(
                " SELECT "
                + " SYSIBM.RTRIM(dcollid) as SCHEMA, "
                + " cast(SYSIBM.RTRIM(dname) as varchar(254)) as NAME, "
                + " cast('' as varchar(128)) as\"SPECIFIC NAME\" , "
                + " 'Trigger' as \"OBJECT TYPE\" "
                + " FROM "
                + " sysibm.syspackdep "
                + " WHERE "
                + " bqualifier = ? and bname = ? "
                + " AND bType =  'Q '"
                + " AND dtype =  'T '"
                + " order by 4, 1, 2 "
                + " FOR FETCH ONLY WITH UR",
                "DB2ZOS", "8.1"
            );

            // Rows come from syssequencesdep. dtype 'I' shows as Table and 'F' as Function; any
            // other code is passed through as its raw value.
            sqlUsedByTable.Add(
                " select SYSIBM.RTRIM(d.dcreator) as schema, cast(d.dname as varchar(254)) as name, cast('' as varchar(128)) as specificname, "
                + " case "
                + "  when d.dtype='I' then 'Table' "
                + "  when d.dtype='F' then 'Function' "
                + "  else d.dtype "
                + " end as \"OBJECT TYPE\" "
                + " from sysibm.syssequences s, sysibm.syssequencesdep d "
                + " where s.schema = ? and s.name = ? and "
                + " s.sequenceid = d.bsequenceid "
                + " order by 4, 1, 2 "
                + " for fetch only with UR",
                "DB2ZOS", "8.1"
            );

            // Joins syspackage on the consistency token to get the version for name.version, and
            // puts the token as an X'..' hex literal in the specific name column, as the LUW
            // package rows do.
            sqlUsedByPackage = new Sql(
                typeof(SequenceDependencyTrl), "UsedByPackage",
                "Used By Package",
                " select d.dcollid as schema, "
                + " cast(SYSIBM.RTRIM(d.dname) || '.' || SYSIBM.RTRIM(p.version) as varchar(254)) as name, "
                + " cast('X''' || HEX(d.dcontoken) || '''' as varchar(128)) as specificname, "
                + " 'Package' as \"OBJECT TYPE\" "
                + " from sysibm.syspackdep d, sysibm.syspackage p "
                + " where d.bqualifier = ? and d.bname = ? and d.btype = 'Q' and "
                + " d.dcontoken = p.contoken "
                + " order by 4, 1, 2 "
                + " for fetch only with UR",
                "DB2ZOS", "8.1"
            );

            // Plans carry no schema, so the first column is a typed null and the object type is
            // the literal 'P'.
            sqlUsedByPlan = new Sql(
                typeof(SequenceDependencyTrl), "UsedByPlan",
                "Used By Plan",
                " select cast(null as varchar(128)) as schema, cast(SYSIBM.RTRIM(d.dname) as varchar(254)) as name, "
                + " cast('' as varchar(128)) as specificname, 'P' as \"OBJECT TYPE\" "
                + " from sysibm.sysplandep d "
                + " where d.bcreator = ? and d.bname = ? and d.btype = 'Q' "
                + " order by 4, 1, 2 "
                + " for fetch only with UR",
                "DB2ZOS", "8.1"
            );

        }

        #region Constructors

        /// <summary>
        /// Constructs a <see cref="SequenceDependencyTrl"/> object.
        /// </summary>
        public SequenceDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
            // Parser is the base class's parsed trl. A separate TrlParser below yields the values
            // passed to the queries.
            Description = Global.GetString("{0} {1}.{2}", GlobalString.Sequence, Parser.Schema, Parser.DatabaseObject);
            var parser = new TrlParser(trl);
            // Schema, then sequence name, matching the two ? markers in the query texts.
            parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Generates the Depends USING node.
        /// </summary>
        /// <returns></returns>
        protected override TrlCollection GenerateDependUsedBy()
        {
            // Each collection gets its own SQLn suffix under Location/USEDBY, so the suffixes must
            // stay unique within the node. The same suffix maps to different queries on LUW and
            // z/OS.
            var usedBy = new TrlCollection();

            if (Connection.Type == "DB2")
            {
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByTrigger, parameters, QueryDone_LUW));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByPackageRoutine, parameters, QueryDone_LUW));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByTable, parameters, QueryDone_LUW));

                // The alias query is registered only for 9.7, so older LUW servers skip it.
                if (Connection.Version >= Constants.Versions.V97)
                    usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByAlias, parameters, QueryDone_LUW));
            }
            else
            {
                // Any connection type other than "DB2" takes this branch, with the z/OS query
                // order and the z/OS caption handler.
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByTable, parameters, QueryDone_ZOS));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByTrigger, parameters, QueryDone_ZOS));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByPackage, parameters, QueryDone_ZOS));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByPlan, parameters, QueryDone_ZOS));
            }


            return usedBy;
        }

        /// <summary>
        /// Generates the Depends ON node.
        /// </summary>
        /// <returns></returns>
        protected override TrlCollection GenerateDependUses()
        {
            var uses = new TrlCollection();

            // Only "DB2" connections get uses entries; for every other type the returned
            // collection is empty.
            if (Connection.Type == "DB2")
            {
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesSchema, parameters, QueryDone_LUW));
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesDistinctType, parameters, QueryDone_LUW));
            }
            // An empty collection is returned as is rather than as null.
            return uses;
        }

        /// <summary>
        /// Handler passed with every LUW query. A sender that yields no table is ignored.
        /// </summary>
        public static void QueryDone_LUW(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null) return;

            FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Schema);
            QueryDone(ft);
        }

        /// <summary>
        /// Same as the LUW handler except that SCHEMA is captioned as owner, which matches the
        /// creator and collection columns the z/OS queries return.
        /// </summary>
        public static void QueryDone_ZOS(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null) return;

            FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Owner);
            QueryDone(ft);
        }

        /// <summary>
        /// Caption and name handling shared by both handlers. It runs after the schema column has
        /// been captioned.
        /// </summary>
        private static void QueryDone(FastTable ft)
        {
            FastUtil.RenameCaption(ft, "NAME", DB2Captions.Name);
            FastUtil.RenameCaption(ft, "OBJECT TYPE", DB2Captions.ObjectType);

            // Runs only when a column named exactly SPECIFICNAME exists. The z/OS trigger query
            // already returns "SPECIFIC NAME", so its result skips this block. Otherwise the
            // column is renamed and captioned, the table's changes are accepted, the column is
            // hidden, and NAME is rebuilt from NAME, the specific name and the object type.
            if (ft.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(ft, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                ft.AcceptChanges();
                TrlUtil.HideColumn(ft, "SPECIFIC NAME");
                TrlUtil.BuildNameWithSpecificID(ft, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }
        }

        #endregion

        #region ITrlImages

        /// <summary>
        /// Fixed tree icon. The selected state reuses the same index, and the state image index is
        /// -1.
        /// </summary>
        public int ImageIndex => 106;

        public int SelectedImageIndex => ImageIndex;

        public int StateImageIndex => -1;

        #endregion
    }
}
