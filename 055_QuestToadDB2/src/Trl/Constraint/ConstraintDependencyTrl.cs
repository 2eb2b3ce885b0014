/*
 * Lists what a DB2 constraint uses and what uses it, with separate catalog queries for DB2 and
 * DB2ZOS connections. Init builds the static Sql objects once, guarded by a null check. The
 * constructor derives parameter arrays from the path: constraint name, schema, then table from the
 * first extra segment. GenerateDependUses and GenerateDependUsedBy create one dependency
 * collection per query, each under its own sub-location and each with QueryDone as the callback.
 * QueryDone renames and recaptions the result columns and builds qualified names for zOS foreign
 * keys.
 */
using System;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Constraint
{
    internal sealed class ConstraintDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        static Sql sqlUsesTable1;
        static Sql sqlUsesTable2;
        static Sql sqlUsesTable3;
        static Sql sqlUsesTable4;
        static Sql sqlUsesFunction;
        static Sql sqlUsesPackage;
        static Sql sqlUsedByConstraint;

        /// <summary>
        /// Holds the constraint, schema, table triple repeated three times for DB2 and four times
        /// for DB2ZOS. Any other connection type, or a path without extra segments, leaves it null.
        /// </summary>
        readonly object[] parametersUses;
        readonly object[] parametersUsedBy;

        public static void Init()
        {
            // Because of this check, a repeated Init call keeps the Sql objects built the first
            // time.
            if (sqlUsesTable1 == null)
            {

                sqlUsesTable1 = new Sql(typeof(ConstraintDependencyTrl), "UsesTable (TABCONST)", "Table Dependencies (TABCONST) (Uses)",
                 " select TabSchema as Schema, TabName as Name, 'Table' as Type " +
                 " from Syscat.TabConst " +
                 " where ConstName = ? and TabSchema = ? and TabName = ? " +
                 " for fetch only with UR", "DB2", "8.1");

                // The 10.0 form left-joins Syscat.Tables to return each table's CONTROL column as
                // well.
                sqlUsesTable1.Add(" select c.TabSchema as Schema, c.TabName as Name, 'Table' as Type, t.control " +
                    " from Syscat.TabConst c left outer join Syscat.Tables t on c.TabSchema = t.TabSchema and c.TabName = t.TabName " +
                 " where c.ConstName = ? and c.TabSchema = ? and c.TabName = ? " +
                 " for fetch only with UR", "DB2", "10.0");

                sqlUsesTable1.Add(" select SYSIBM.RTRIM(TbCreator) as Schema, TbName as Name, 'Table' as Type " +
                 " from SysIBM.SysTabConst " +
                 " where ConstName = ? and TbCreator = ? and TbName = ? " +
                 " for fetch only with UR", "DB2ZOS", "8.1");

                sqlUsesTable1.Add(" select SYSIBM.RTRIM(c.TbCreator) as Schema, c.TbName as Name, 'Table' as Type, t.CONTROL " +
                 " from SysIBM.SysTabConst c left outer join SYSIBM.SYSTABLES t on c.TBCREATOR = t.CREATOR and c.TBNAME = t.NAME " +
                 " where ConstName = ? and c.TbCreator = ? and c.TbName = ? " +
                 " for fetch only with UR", "DB2ZOS", "10.0");
                  
                // The UNION returns both the table that owns the relationship and the parent table
                // it references, removing duplicates. The text has six placeholders, two
                // constraint, schema, table triples.
                sqlUsesTable2 = new Sql(typeof(ConstraintDependencyTrl), "UsesTable (SYSRELS)", "Table Dependencies (SYSRELS) (Uses)",
                " select SYSIBM.RTRIM(Creator) as Schema, TbName as Name, 'Table' as Type " +
                " from SysIBM.SysRels " +
                " where RelName = ? and Creator = ? and TbName = ? UNION " +
                " select SYSIBM.RTRIM(REFTBCREATOR) as Schema, REFTBNAME as Name, 'Table' as Type " +
                " from SysIBM.SysRels " +
                " where RelName = ? and Creator = ? and TbName = ? " +
                " for fetch only with UR", "DB2ZOS", "8.1");

                sqlUsesTable3 = new Sql(typeof(ConstraintDependencyTrl), "UsesTable (SYSCHECKS)", "Table Dependencies (SYSCHECKS) (Uses)",
                  " select SYSIBM.RTRIM(TBOwner) as Schema, SYSIBM.RTRIM(TbName) as Name, 'Table' as Type " +  
                 " from SysIBM.SysChecks " +
                 " where CheckName = ? and TbOwner = ? and TbName = ? " +
                 " for fetch only with UR", "DB2ZOS", "8.1");

                // Unlike the other table queries, this one returns the dependent object's own type
                // code from BType instead of the fixed label 'Table'.
                sqlUsesTable4 = new Sql(typeof(ConstraintDependencyTrl), "UsesTable (SYSCONSTDEP)", "Table Dependencies (SYSCONSTDEP) (Uses)",
                 " select SYSIBM.RTRIM(BSchema) as Schema, BName as Name, BType as Type " +
                 " from SysIBM.SysConstDep " +
                 " where DConstName = ? and DTbCreator = ? and DTbName = ? " +
                 " for fetch only with UR", "DB2ZOS", "8.1");

                sqlUsesFunction = new Sql(typeof(ConstraintDependencyTrl), "UsesFunction",
                "Function Dependencies (Uses)",
                " select BSchema as Schema, BName as Name, BType as Type " +
                " from Syscat.ConstDep " +
                " where ConstName = ? and TabSchema = ? and TabName = ? " +
                " for fetch only with UR", "DB2", "8.1");

                // Reads the parent key of a foreign key from Syscat.References. It labels the key
                // Primary Key or Unique from the TABCONST type; any other type code yields a null
                // Type.
                sqlUsesPackage = new Sql(typeof(ConstraintDependencyTrl), "UsesPackage",
                "Package Dependencies (Uses)",

                " select r.RefTabSchema as Schema, r.RefKeyName as Name, r.REFTABNAME as \"SPECIFIC NAME\", " +
                " case c.Type when 'P' then 'Primary Key' when 'U' then 'Unique' " +
                " end as Type, t.TYPE as version " +

                " from Syscat.References r " +
                " join SYSCAT.TABLES t on r.REFTABSCHEMA = t.TABSCHEMA and r.REFTABNAME = t.TABNAME " +
                 " join SYSCAT.TABCONST c on r.REFTABSCHEMA = c.TABSCHEMA and r.REFTABNAME = c.TABNAME and r.REFKEYNAME = c.CONSTNAME " +
                " where r.ConstName = ? and r.TabSchema = ? and r.TabName = ? " +
                " for fetch only with UR", "DB2", "8.1");


                // The DB2 form lists foreign keys whose RefKeyName is this constraint. "SPECIFIC
                // NAME" is quoted, so it keeps its spacing and case as a column name.
                sqlUsedByConstraint = new Sql(typeof(ConstraintDependencyTrl), "UsedByConstraint", "Constraint Dependencies (Used By)",
                " select r.TabSchema as Schema, r.ConstName as Name, r.TabName as \"SPECIFIC NAME\", 'Foreign Key' as Type, t.TYPE as version " +
                " from Syscat.References r " +
                " join SYSCAT.TABLES t on r.TABSCHEMA = t.TABSCHEMA and r.TABNAME = t.TABNAME " +
                " where r.RefKeyName = ? and r.RefTabSchema = ? and r.RefTabName = ? " +
                " for fetch only with UR", "DB2", "8.1");

                // The DB2ZOS form returns CREATOR, RELNAME and CONSTTABNAME with the type 'FK',
                // which QueryDone renames and combines. The OR branch matches a relationship to
                // the parent's primary key even when the index names differ.
                sqlUsedByConstraint.Add(" select SYSIBM.RTRIM(r.Creator) as Creator, SYSIBM.RTRIM(RelName) as RelName, r.TbName as ConstTabName, 'FK' as Type " +
                    " from SysIBM.SysRels r " +
                 " left outer join SysIBM.SystabConst c on " +
                 " ((RefTbName = c.TbName and RefTbCreator = c.TbCreator and " +
                 " r.IXName = c.IXName and r.IXOwner = c.IXOwner) " +
                 " OR " +
                 " (c.IXName IS not NULL AND C.type = 'P' and " +
                 " RefTbName = c.TbName and RefTbCreator = c.TbCreator)) " +

                 " where c.CONSTNAME = ? and c.TbCreator = ? and c.TbName = ? " +
                 " for fetch only with UR", "DB2ZOS", "8.1");

            }
        }

        public ConstraintDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
            TrlParser parser = new TrlParser(trl);
            // Both branches need an extra segment because the table name comes from Extra[0].
            if (parser.Extra != null && parser.Extra.Length > 0)
            {
                if (conn.Type == "DB2")
                {
                    parametersUses = new object[] { parser.DatabaseObject, parser.Schema, parser.Extra[0], parser.DatabaseObject, parser.Schema, parser.Extra[0], parser.DatabaseObject, parser.Schema, parser.Extra[0] };
                }
                else if (conn.Type == "DB2ZOS")
                {
                    parametersUses = new object[] { parser.DatabaseObject, parser.Schema, parser.Extra[0], parser.DatabaseObject, parser.Schema, parser.Extra[0], parser.DatabaseObject, parser.Schema, parser.Extra[0], parser.DatabaseObject, parser.Schema, parser.Extra[0] };
                }
            }
            parametersUsedBy = new object[] { parser.DatabaseObject, parser.Schema, parser.Extra[0] };
            // The constraint comes first and the table second, e.g. constraint PK_EMP on table EMP
            // gives "Constraint PK_EMP.EMP".
            Description = "Constraint " + parser.DatabaseObject + '.' + parser.Extra[0];
        }

        override protected TrlCollection GenerateDependUsedBy()
        {

            TrlCollection trlColl = new TrlCollection();
            // Used-by runs a single query, which is registered in both DB2 and DB2ZOS forms.
            trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByConstraint,
                                                parametersUsedBy, QueryDone));
            return trlColl;
        }

        override protected TrlCollection GenerateDependUses()
        {
            TrlCollection trlColl = new TrlCollection();
            // Any connection type other than "DB2" takes the set of four SYSIBM queries.
            if (Connection.Type == "DB2")
            {
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesTable1,
                                                              parametersUses, QueryDone));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQl2", Connection, sqlUsesFunction,
                                                              parametersUses, QueryDone));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesPackage,
                                                               parametersUses, QueryDone));
            }
            else
            {
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesTable1,
                                                              parametersUses, QueryDone));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesTable2,
                                                              parametersUses, QueryDone));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesTable3,
                                                              parametersUses, QueryDone));
                trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL4", Connection, sqlUsesTable4,
                                                              parametersUses, QueryDone));

            }

            return trlColl;
        }


        public void QueryDone(object sender, EventArgs e)
        {

            // If no table comes back, the callback returns without touching anything.
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null)
                return;

            // DB2 folds unquoted aliases such as "as Schema" to upper case, so the lookups use
            // upper-case names.
            TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            // Renaming TYPE to OBJECT TYPE has to happen before the CONSTTABNAME check below,
            // which looks for the new name.
            TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);

            if (table.Columns.Contains("RELNAME"))
            {
                // RELNAME becomes NAME before the loop, which reads and writes NAME.
                TrlUtil.SetColumnName(table, "RELNAME", "NAME", DB2Captions.Name);
                TrlUtil.SetColumnName(table, "CREATOR", "OWNER", DB2Captions.Owner);
            }

            if (table.Columns.Contains("CONSTTABNAME") && table.Columns.Contains("OBJECT TYPE"))
            {
                foreach (FastRow row in table.Rows)
                {
                    // Only the zOS used-by rows carry CONSTTABNAME, and they are typed 'FK'. For
                    // example, table DEPT with relation RDE gives the NAME "DEPT.RDE".
                    if (row["OBJECT TYPE"].ToString() == "PK" || row["OBJECT TYPE"].ToString() == "UC" || row["OBJECT TYPE"].ToString() == "FK" || row["OBJECT TYPE"].ToString() == "CC")
                    {
                        row["NAME"] = row["CONSTTABNAME"]?.ToString() + "." + row["NAME"]?.ToString();
                    }
                }
                // Edits are committed before the helper column is hidden.
                table.AcceptChanges();
                TrlUtil.HideColumn(table, "CONSTTABNAME");
            }
                // Runs for every result table, after all renames, so it always finds the OBJECT
                // TYPE column.
                TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
            
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // A fixed image for constraint dependency nodes. SelectedImageIndex reuses it, so
            // selection shows no different icon.
            get { return 83; }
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
