/*
 * Builds the "used by" dependency list for a DB2 for z/OS schema: the distinct types, functions,
 * procedures and triggers defined in it. Init creates four static Sql objects once, and the
 * constructor captures the schema name in a parameter array that all four share.
 * GenerateDependUsedBy turns each query into dependency entries under its own /USEDBY/SQLn
 * location, each with QueryDone as the completion callback that renames the result columns.
 * GenerateDependUses returns an empty collection, and ITrlImages supplies fixed tree image
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Schema
{
    sealed class SchemaDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        static Sql sqlUsedByDistinctType;
        static Sql sqlUsedByFunction;
        static Sql sqlUsedByProcedure;
        static Sql sqlUsedByTrigger;
        readonly object[] parameters;

        public static void Init()
        {
            // The null test on the first field guards all four, since they are always assigned
            // together; repeated Init calls leave the existing objects in place.
            if (sqlUsedByDistinctType == null)
            {
                // All four statements are registered only for platform "DB2ZOS". Each returns
                // OBJSCHEMA, OBJNAME and a literal OBJTYPE, ordered by name and then schema (order
                // by 2, 1).
                sqlUsedByDistinctType = new Sql(typeof(SchemaDependencyTrl), "UsedByDistinctType", "Used By Distinct Type",
                    " SELECT SYSIBM.RTRIM(schema) as OBJSCHEMA, SYSIBM.RTRIM(name) as OBJNAME, 'Distinct Type' as OBJTYPE " +
                    " FROM SYSIBM.SYSDATATYPES " +
                    " WHERE schema = ? " +
                    " order by 2, 1 for fetch only with ur", "DB2ZOS", "8.1");

                // Function rows carry an extra quoted SPECIFIC NAME column, which QueryDone leaves
                // with its SQL name.
                sqlUsedByFunction = new Sql(typeof(SchemaDependencyTrl), "UsedByFunction", "Used By Function",
                    " SELECT SYSIBM.RTRIM(schema) as OBJSCHEMA, SYSIBM.RTRIM(name) as OBJNAME, SYSIBM.rtrim(specificname) as \"SPECIFIC NAME\", 'Function' as OBJTYPE " +
                    " FROM SYSIBM.SYSROUTINES " +
                    " WHERE routinetype = 'F' and SCHEMA = ? AND origin != 'S' " +
                    " order by 2, 1 for fetch only with ur", "DB2ZOS", "8.1");

                sqlUsedByProcedure = new Sql(typeof(SchemaDependencyTrl), "UsedByProcedure", "Used By Procedure",
                   " SELECT SYSIBM.RTRIM(schema) as OBJSCHEMA, SYSIBM.RTRIM(name) as OBJNAME, 'Procedure' as OBJTYPE " +
                   " FROM SYSIBM.SYSROUTINES " +
                   " WHERE routinetype = 'P' and SCHEMA = ? " +
                   " order by 2, 1 for fetch only with ur", "DB2ZOS", "8.1");

                sqlUsedByTrigger = new Sql(typeof(SchemaDependencyTrl), "UsedByTrigger", "Used By Trigger",
                    " SELECT SYSIBM.RTRIM(schema) as OBJSCHEMA, SYSIBM.RTRIM(name) as OBJNAME, 'Trigger' as OBJTYPE " +
                    " FROM SYSIBM.SYSTRIGGERS " +
                    " where schema = ? " +
                    " order by 2, 1 for fetch only with ur", "DB2ZOS", "8.1");
            }
        }

        public SchemaDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
            // Description uses the base class Parser, while the next lines parse trl again to
            // build the parameter.
            Description = Global.GetString("{0} {1}", DB2.Common.GlobalString.Schema, Parser.DatabaseObject);
            var parser = new TrlParser(trl);
            // One array is shared by the four queries, and each binds its single ? to the schema
            // name.
            parameters = new object[] { parser.DatabaseObject };
        }
        
        #region DependencyTrl Implementation

        protected override TrlCollection GenerateDependUsedBy()
        {
            var usedBy = new TrlCollection();
            // The suffixes SQL1 to SQL4 keep the four child locations distinct under the same
            // USEDBY path.
            usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection
                , sqlUsedByDistinctType, parameters, QueryDone));

            usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection
                , sqlUsedByFunction, parameters, QueryDone));

            usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection
                , sqlUsedByProcedure, parameters, QueryDone));

            usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection
                , sqlUsedByTrigger, parameters, QueryDone));

            return usedBy;
        }

        protected override TrlCollection GenerateDependUses()
        {
            // Returns an empty collection, so the schema shows no "uses" dependencies.
            return new TrlCollection();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Static so it can be passed as a plain callback to TrlUtil.CreateDependencyCollection; a
        /// sender that yields no table is ignored.
        /// </summary>
        public static void QueryDone(object sender, EventArgs e)
        {
            var table = TrlUtil.GetDataTable(sender);

            if (table == null)
                return;

            // Renames the shared columns to SCHEMA, NAME and OBJECT TYPE with localized captions,
            // so the four result sets look alike.
            TrlUtil.SetColumnName(table, "OBJSCHEMA", "SCHEMA", DB2Captions.Owner);
            TrlUtil.SetColumnName(table, "OBJNAME", "NAME", DB2Captions.Name);
            TrlUtil.SetColumnName(table, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
        }

        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return 80; }
        }

        /// <summary>
        /// The selected state shows the same image as the normal state.
        /// </summary>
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
