/*
 * Builds the "Uses" and "Used By" dependency folders for a DB2 structured type. Each folder is a
 * collection of query-backed trls made by TrlUtil.CreateDependencyCollection. Init creates five
 * catalog queries, and each one is created only if it is still null. The constructor stores the
 * type's schema and name as one parameter array, and that array is passed to every query. Each
 * query's completion goes to a static handler that renames captions. The used-by handler also
 * hides the specific name and folds it into the displayed name.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    /// <summary>
    /// Class to show the dependency list of a structured type.
    /// Contains information about the Uses Schema and 
    /// the UsedBy list.
    /// </summary>
    internal sealed class StructuredTypeDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        //A SQL sentence for retrieve uses information about a structured type
        static Sql sqlUsesSchema;
        //A SQL sentence for retrieve uses information about a structured type
        static Sql sqlUsesType;
        
        //A SQL sentence for retrieve used by information about a structured type
        static Sql sqlUsedByType;
        //A SQL sentence for retrieve used by information about a structured type
        static Sql sqlUsedByTable;
        //ASQL sentence for retrieve used by information about a structured type
        static Sql sqlUsedByTransform;
 
        /// <summary>
        /// Holds the schema followed by the type name. Each of the five queries opens with two
        /// markers in that same order, so one array serves all of them.
        /// </summary>
        readonly object[] parameters;

        public static void Init()
        {
            // Because of the null checks, calling Init again keeps the queries that already exist.
            if (sqlUsesSchema == null)
            {
                // Returns at most the one row that names the type's own schema, and only if the
                // type exists with MetaType 'R'. SCHEMA is a typed null so the result has the same
                // columns as the other dependency lists.
                sqlUsesSchema = new Sql(typeof(StructuredTypeDependencyTrl),
                    "UsesSchema",
                    "Uses Schema",
                    " select cast(null as varchar(128)) as SCHEMA, TYPESCHEMA as NAME, 'Schema' as \"OBJECT TYPE\"  from SysCat.Datatypes  where METATYPE = 'R'  and  TYPESCHEMA = ? and  TYPENAME = ?  for fetch only with UR",
                    "DB2",
                    "8.1");
            }
            if (sqlUsesType == null)
            {
                // type_schema_name holds the parameter pair. The first branch takes the type's
                // direct supertypes from syscat.hierarchies. The second takes the source type of
                // attributes whose attribute type is this type. Each branch casts name and an
                // empty specific name to fixed widths so the UNION ALL columns line up.
                sqlUsesType = new Sql(typeof(StructuredTypeDependencyTrl),
                    "UsesType",
                    "Uses Type",
                    "with type_schema_name (schema, name, metatype) as (values(cast(? as varchar(128)), cast(? as varchar(128)), 'R') ), uses_types (schema, name, specificname, metatype) as ( select\th.super_schema, cast(h.super_name as varchar(254)), cast('' as varchar(128)), h.metatype   from syscat.hierarchies h, type_schema_name p  where (h.sub_schema, h.sub_name, h.metatype)=(p.schema, p.name, 'R') union all select a.source_typeschema, cast(a.source_typename as varchar(254)), cast('' as varchar(128)), 'R'   from syscat.attributes a, type_schema_name p  where (a.attr_typeschema, a.attr_typename) = (p.schema, p.name) ) select schema, name, specificname, 'Structured Type' as \"OBJECT TYPE\"   from uses_types for fetch only with UR",
                    "DB2",
                    "8.1");
            }
            if (sqlUsedByType == null)
            {
                // sub_types walks syscat.hierarchies downward from the type recursively, covering
                // subtypes at every depth. type_attributes adds types with an attribute or
                // reference target among them. simpleobj gathers tables using those types in
                // columns or row types, plus index extensions. It also gathers routines, except
                // origins 'S' and 'N', whose parameters or return type match the original type.
                // result adds packages named schema-free as name.version with a hex specific name,
                // and triggers on those tables. The final CASE maps the one-letter codes to
                // labels.
                sqlUsedByType = new Sql(typeof(StructuredTypeDependencyTrl),
                    "UsedByType",
                    "Used By Type",
                    "with type_schema_name (schema, name, metatype) as ( values(cast(? as varchar(128)), cast(? as varchar(128)), 'R') ), sub_types (schema, name, specificname, metatype) as ( select\th.sub_schema, cast(h.sub_name as varchar(254)), cast('' as varchar(128)), h.metatype   from syscat.hierarchies h, type_schema_name p  where (h.super_schema, h.super_name, h.metatype) = (p.schema, p.name, 'R') union all select h.sub_schema, cast(h.sub_name as varchar(254)), cast('' as varchar(128)), h.metatype   from syscat.hierarchies h, sub_types r  where (h.super_schema, h.super_name, h.metatype) = (r.schema, r.name, 'R') ), type_attributes (schema, name, specificname, metatype) as ( select typeschema, cast(typename as varchar(254)), cast('' as varchar(128)), 'R'   from syscat.attributes a, sub_types r  where (a.attr_typeschema, a.attr_typename) = (r.schema, r.name)     or (a.target_typeschema, a.target_typename) = (r.schema, r.name) union select schema, cast(name as varchar(254)), cast('' as varchar(128)), metatype   from sub_types ), simpleobj (schema, name, specificname, objtype) as ( select\tt.tabschema, cast(t.tabname as varchar(254)), cast('' as varchar(128)), t.type   from syscat.columns c, syscat.tables t  where ((c.typeschema, c.typename) in (select schema, name from type_attributes)     or (c.target_typeschema, c.target_typename) in (select schema, name from type_attributes))    and (c.tabschema, c.tabname) = (t.tabschema, t.tabname) union select\tt.tabschema, cast(t.tabname as varchar(254)), cast('' as varchar(128)), t.type from syscat.tables t where (t.rowtypeschema, t.rowtypename) in (select schema, name from type_attributes) union select\tr.routineschema, cast(r.routinename as varchar(254)), r.specificname, r.routinetype   from syscat.routineparms p, syscat.routines r  where (p.typeschema, p.typename) in (select schema, name from type_schema_name)    and (p.routineschema, p.specificname) = (r.routineschema, r.specificname)    and origin <> 'S' and r.Origin != 'N' union select\tr.routineschema, cast(r.routinename as varchar(254)), r.specificname, r.routinetype   from syscat.routines r  where (return_typeschema, return_typename) in (select schema, name from type_schema_name)    and origin <> 'S' and r.Origin != 'N' union select\tieschema, cast(iename as varchar(254)), cast('' as varchar(128)), 'X'   from syscat.indexextensionparms  where (typeschema, typename) in (select schema, name from type_attributes) ), result (schema, name, specificname, objtype) as ( select pkgschema, cast(SYSIBM.rtrim(pkgname) || '.' ||SYSIBM.rtrim(pkgversion) as varchar(254)), cast('X''' || HEX(unique_id) || '''' as varchar(128)), 'K'   from syscat.packagedep  where (bschema, bname, btype) in (select schema ,name, objtype from simpleobj)     or (bschema, bname, btype) in (select schema, name, 'R' from type_attributes) union select trigschema, cast(trigname as varchar(254)), cast('' as varchar(128)), 'G'   from syscat.triggers  where (tabschema, tabname) in (select schema, name from simpleobj) union select * from simpleobj union select * from type_attributes ) select\tschema,\tname, specificname, case when objtype='X' then 'Index Extension' when objtype='H' then 'Hierarchy Table' when objtype='V' then 'View' when objtype='W' then 'Typed View' when objtype='U' then 'Typed Table' when objtype='T' then 'Table' when objtype='F' then 'Function' when objtype='M' then 'Method' when objtype='P' then 'Procedure' when objtype='K' then 'Package' when objtype='G' then 'Trigger' when objtype='R' then 'Structured Type' end \"OBJECT TYPE\" from result for fetch only with ur",
                    "DB2",
                    "8.1");
            }

            if (sqlUsedByTable == null)
            {
                // Finds tables with a column declared directly as this type; the join to Datatypes
                // keeps only structured types ('R'). ORDER BY 4, 1, 2 sorts by object type, then
                // schema, then name.
                sqlUsedByTable = new Sql(typeof(StructuredTypeDependencyTrl),
                    "UsedByTable",
                    "Used By Table",
                    " select C.TabSchema as schema, cast(C.TabName as varchar(254)) as name,  cast('' as varchar(128)) as specificname, 'Table' as \"OBJECT TYPE\"   from Syscat.DataTypes D, Syscat.Columns C  where C.TypeSchema = ? and C.TypeName = ?  and D.MetaType = 'R'  and C.TypeName = D.TypeName and C.TypeSchema = D.TypeSchema  order by 4, 1, 2  for fetch only with UR", "DB2", "8.1");
            }


            if (sqlUsedByTransform == null)
            {
                // Lists the transform functions defined for the type, in the same column layout as
                // the other used-by queries.
                sqlUsedByTransform = new Sql(typeof(StructuredTypeDependencyTrl),
                    "UsedByTransform",
                    "Used By Transform",
                    " select T.FuncSchema as schema, cast(T.FuncName as varchar(254)) as name,  cast(T.SpecificName as varchar(128)) as specificname, 'Transform' as \"OBJECT TYPE\"   from Syscat.DataTypes D, Syscat.Transforms T  where T.TypeSchema = ? and T.TypeName = ?  and D.MetaType = 'R'  and T.TypeName = D.TypeName and T.TypeSchema = D.TypeSchema  order by 4, 1, 2  for fetch only with UR", "DB2", "9.5");
            }
        }

        /// <summary>
        /// Constructor for the trl.
        /// </summary>
        public StructuredTypeDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = @"Toad.chm";            
            HelpTopic = "1003";
            // The description reads the inherited Parser, while the parameters below come from a
            // fresh TrlParser over the same trl string.
            Description = Global.GetString("{0} {1}.{2}", GlobalString.StructuredType, Parser.Schema, Parser.DatabaseObject);
            var parser = new TrlParser(trl);
            parameters = new[] {parser.Schema, parser.DatabaseObject};
        }

        /// <summary>
        /// Generates the UsedBy folder.
        /// </summary>
        /// <returns>TrlCollection with trl for each DependUsedBy trl</returns>
        protected override TrlCollection GenerateDependUsedBy()
        {
            var result = new TrlCollection();
            // Each query gets its own location suffix (SQL1 to SQL3) under USEDBY so the children
            // stay distinct. Results join the folder in the order type, table, transform, and all
            // three share UsedByQueryDone.
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByType, parameters, 
                new QueryDoneProcessing(UsedByQueryDone)));
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByTable, parameters,
                new QueryDoneProcessing(UsedByQueryDone)));
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByTransform, parameters,
                new QueryDoneProcessing(UsedByQueryDone)));
            return result;
        }

        /// <summary>
        /// Creates the Uses folder
        /// </summary>
        /// <returns>List of Trl's for each Uses folder</returns>
        protected override TrlCollection GenerateDependUses()
        {
            var result = new TrlCollection();
            // The Uses folder has two children, schema then type, both handled by UsesQueryDone.
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesSchema, parameters,
                new QueryDoneProcessing(UsesQueryDone)));
            result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesType, parameters,
                new QueryDoneProcessing(UsesQueryDone)));
            return result;
        }

        /// <summary>
        /// Done handler for the uses query. Renames the captions.
        /// </summary>
        /// <param name="sender">FastTable which holds the query results</param>
        /// <param name="e">Event args</param>
        public static void UsesQueryDone(object sender, EventArgs e)
        {
            // When no table can be got from the sender the handler returns without changing
            // anything.
            FastTable results = TrlUtil.GetDataTable(sender);

            if (results == null)
                return;
            // SCHEMA and NAME match DB2's upper-cased unquoted aliases, while "OBJECT TYPE" is a
            // quoted alias and keeps its space and case.
            FastUtil.RenameCaption(results, "SCHEMA", DB2Captions.Schema);
            FastUtil.RenameCaption(results, "NAME", DB2Captions.Name);
            FastUtil.RenameCaption(results, "OBJECT TYPE", DB2Captions.ObjectType);


        }
        
        /// <summary>
        /// Done handler for the UsedBy queries. Renames the columns and shows/hide the scpecif name and build the *name
        /// </summary>
        /// <param name="sender">FastTable which holds the query results</param>
        /// <param name="e">Event args</param>
        public static void UsedByQueryDone(object sender, EventArgs e)
        {
            FastTable results = TrlUtil.GetDataTable(sender);
            if (results == null)
                return;

            FastUtil.RenameCaption(results, "SCHEMA", DB2Captions.Schema);
            FastUtil.RenameCaption(results, "NAME", DB2Captions.Name);
            FastUtil.RenameCaption(results, "OBJECT TYPE", DB2Captions.ObjectType);
            
            //Hide all specific name columns and update the object name to include the specific id, if needed
            if (results.Columns.Contains("SPECIFICNAME"))
            {
                // All three used-by queries produce this column, but the check skips tables
                // without it. The later steps use the new name "SPECIFIC NAME", so the rename must
                // come first.
                TrlUtil.SetColumnName(results, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                results.AcceptChanges();
                TrlUtil.HideColumn(results, "SPECIFIC NAME");
                // NAME is rebuilt in place from itself, the specific name and the object type.
                // Routines carry a real specific name, packages a hex literal, and other objects
                // an empty string.
                TrlUtil.BuildNameWithSpecificID(results, "NAME",
                    "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }
        }
        
        /// <summary>
        /// The ImageIndex property for ITrlImages interface.
        /// </summary>
        public int ImageIndex
        {
            get { return 231; }
        }
        
        /// <summary>
        /// The SelectedImageIndex property for ITrlImages interface
        /// </summary>
        public int SelectedImageIndex
        {
            // The selected node shows the same image as the unselected one.
            get { return ImageIndex; }
        }

        /// <summary>
        /// The StateImageIndex property for ITrlImages interface
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }
    }
}
