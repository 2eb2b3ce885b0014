/*
 * Lists a structured type's methods for a MethodViewControl. Each row carries its return type, its
 * origin (Introduced, Inherited or Overridden) and a one-line parameter signature built in SQL.
 * The constructor binds the parsed schema and type name to the shared statement, which Init must
 * build first. When loading finishes, Done hides bookkeeping columns and lets DBUtil add parameter
 * data. If the live cache found for this TRL is a FollowChildCache, as EncapsulateData creates,
 * Done gives it one subroutine location per row before releasing the lock. Show reuses the
 * previous control when it is already a MethodViewControl.
 */
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Cache;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    public sealed class StructuredTypeMethodTrl : DB2BaseSqlTrl, ITrlShowExtended
    {
        private static Sql sqlMethods;
        /// <summary>
        /// Name, Description and the parameters all come from one parse of the TRL string.
        /// Description formats the schema into the "Methods{0}" resource string.
        /// </summary>
        public StructuredTypeMethodTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser trlParser = new TrlParser(trl);
            this.Name = Global.GetString("Methods");
            // The order must match the two markers in the start CTE: the schema first, then the
            // type name.
            this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            this.Description = Global.GetString("Methods{0}", trlParser.Schema);
            base.Sql = sqlMethods;
        }
        /// <summary>
        /// Reusing a previous MethodViewControl keeps one control alive across calls; only a newly
        /// made control is built here.
        /// </summary>
        public override Control Show(Control previous)
        {
            MethodViewControl oivc;
            if (previous is MethodViewControl)
                oivc = (MethodViewControl)previous;
            else
            {
                oivc = new MethodViewControl();
                // Runs only for a new control, so a reused control is never wrapped a second time.
                new SimpleExtensible(oivc, this.Connection);
            }
            // The control is pointed at this TRL on both paths, so a reused control switches to
            // the new data source.
            oivc.Trl = this;
            return oivc;
        }
        /// <summary>
        /// null is never a MethodViewControl, so this path always creates and wraps a new control.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }
        protected override void Done(object sender, System.EventArgs args)
        {
            FastTable ft = this.FastTable;
            // The names are the select aliases of strMethods_New. The columns stay in the table
            // and are only hidden, so SubroutineLocation can still read SPECIFICNAME.
            TrlUtil.HideColumn(ft, "ORDINAL");
            TrlUtil.HideColumn(ft, "ROWTYPE");
            TrlUtil.HideColumn(ft, "TYPESCHEMA");
            TrlUtil.HideColumn(ft, "ROUTINETYPE");
            TrlUtil.HideColumn(ft, "SPECIFICNAME");
            TrlUtil.HideColumn(ft, "PARAMCOUNT");
            TrlUtil.HideColumn(ft, "LANGUAGE");
            TrlUtil.HideColumn(ft, "FUNCTIONTYPE");
            // Runs after the columns are hidden and before the rows are turned into cache paths.
            DBUtil.AddParamsToDataTable(ft);
            // The cache found here is expected to be the FollowChildCache made by EncapsulateData.
            // Any other type just skips the listen paths.
            ILiveCache c = global::Quest.Toad.Cache.LiveCache.FindAndLockCache(this);
            FollowChildCache fc = c as FollowChildCache;
            // A null cache skips both the paths and Release. A non-null cache is always released
            // in the finally block, even if building a path throws.
            if (c != null)

            {
                try
                {
                    if (fc != null)
                    {
                        // One slot per row, filled by index in row order, so paths[i] belongs to
                        // the i-th row.
                        string[] paths = new string[ft.Rows.Count];
                        int i = 0;
                        foreach (FastRow row in ft.Rows)
                        {
                            // Each path depends on the row's SCHEMA and SPECIFICNAME, which hold
                            // the local override's values when there is one.
                            paths[i] = this.SubroutineLocation(this, row);
                            i++;
                        }
                        // Replaces the cache's listen paths with the full set for this load.
                        fc.SetListenPaths(paths);
                    }
                }
                finally
                {
                    c.Release();
                }
            }
            // Runs only after the cache lock has been released.
            base.Done(sender, args);
        }
        /// <summary>
        /// Done relies on this type: only a FollowChildCache gets listen paths.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FollowChildCache(this, data);
        }
        public static void Init()
        {
            // The statement reuses the start, tmp, o, mall and mloc chain, with o also carrying
            // parm_count. The final select joins start on 1=1 so each row can compare its subject
            // type with the requested one. A row with a local override is 'Overridden', one whose
            // subject type is the requested type is 'Introduced', and all others are 'Inherited'.
            sqlMethods = new Sql(typeof(StructuredTypeMethodTrl), "ShowMethods", "User defined methods", strMethods_New, "DB2", "8.1");
        }
        /// <summary>
        /// Builds a location of kind "METHOD" from the row's SCHEMA and SPECIFICNAME, with the last
        /// two arguments null.
        /// </summary>
        internal string SubroutineLocation(ITrl parentTrl, FastRow row)
        {
            return SubroutineTrl.GetTrlLocation(this.Connection, "METHOD", row["SCHEMA"].ToString(), row["SPECIFICNAME"].ToString(), null, null);
        }
        public string HelpTopic
        {
            get
            {
                return "1003";
            }
        }
        public string HelpFile
        {
            get
            {
                return "Toad.chm";
            }
        }
        /// <summary>
        /// PAR_TOAD builds each routine's signature recursively. The seed takes parameter ordinal 2
        /// with rowtype 'P' as 'name [schema.]type', adding a length or length,scale suffix for
        /// listed type ids, FOR BIT DATA and AS LOCATOR. Each step appends the next ordinal of the
        /// same routine after ', '. The final left join keeps only the row whose ordinal equals
        /// parm_count, the complete list. With parm_count 3 and SYSIBM types X INTEGER and Y T with
        /// no suffix, ordinal 2 holds 'X INTEGER', and ordinal 3, the one picked, holds 'X INTEGER,
        /// Y T'. A method without an ordinal-2 parameter gets a null PARAMS.
        /// </summary>
        private static string strMethods_New =
        "with\n" +
        "	start (schema,name) as (\n" +
        "		values (\n" +
        "			cast( ?  as varchar(128)), cast ( ? as varchar(128))\n" +
        "		)\n" +
        "	),\n" +
        "	tmp(schema,name,super_schema,super_name) as (\n" +
        "    	select * from\n" +
        "            (\n" +
        "				select\n" +
        "					root_schema,\n" +
        "					root_name,\n" +
        "					cast(NULL as varchar(128)),\n" +
        "					cast(NULL as varchar(128))\n" +
        "				from\n" +
        "					sysibm.syshierarchies\n" +
        "				where\n" +
        "					(sub_schema,sub_name) in (select schema,name from start)\n" +
        "				union\n" +
        "					select\n" +
        "						schema,\n" +
        "						name,\n" +
        "						s.super_schema,\n" +
        "						s.super_name\n" +
        "					from\n" +
        "						start\n" +
        "					left join\n" +
        "						sysibm.syshierarchies s\n" +
        "						on (s.sub_schema,s.sub_name)=(start.schema,start.name)\n" +
        "			) as T\n" +
        "		union all\n" +
        "            select\n" +
        "				s.sub_schema,\n" +
        "				s.sub_name,\n" +
        "				s.super_schema,\n" +
        "				s.super_name\n" +
        "            from\n" +
        "				sysibm.syshierarchies s,tmp\n" +
        "            where\n" +
        "				s.sub_schema=tmp.super_schema\n" +
        "				and s.sub_name=tmp.super_name\n" +
        "	),\n" +
        "	o (\n" +
        "		method_id,\n" +
        "		function_id,\n" +
        "		methodname,\n" +
        "		overridden_funcid,\n" +
        "        routineschema,\n" +
        "		specific,\n" +
        "		subject_typeschema,\n" +
        "		subject_typename,\n" +
        "       parm_count\n" +
        "	) as (\n" +
        "    	select\n" +
        "    		coalesce(overridden_methodid,routine_id),\n" +
        "    		routine_id,\n" +
        "    		ROUTINENAME,\n" +
        "    		overridden_methodid,\n" +
        "    		routineschema,\n" +
        "    		specificname,\n" +
        "    		subject_typeschema,\n" +
        "    		subject_typename,\n" +
        "           parm_count\n" +
        "    	from sysibm.sysroutines where\n" +
        "    		(subject_typeschema,subject_typename)\n" +
        "            	 in (select schema,name from tmp)\n" +
        "		and origin <> 'S'\n" +
        "	),\n" +
        "	mall as (\n" +
        "		select\n" +
        "			*\n" +
        "		from o o1\n" +
        "		where not exists\n" +
        "			(select 1 from o o2 where o1.overridden_funcid=o2.function_id)\n" +
        "	),\n" +
        "	mloc as(\n" +
        "			select\n" +
        "			*\n" +
        "		from o o1\n" +
        "		where overridden_funcid is not null\n" +
        "			and (subject_typeschema,subject_typename) in (select schema,name from start)\n" +
        "	),\n" +
        "    PAR_TOAD	(rowtype,routineschema,specificname,ordinal,typeid,typeschema,typename,result)\n" +
        "    as (\n" +
        "select\n" +
        "    p.rowtype,\n" +
        "p.routineschema,\n" +
        "p.specificname,\n" +
        "p.ordinal,\n" +
        "p.typeid,\n" +
        "p.typeschema,\n" +
        "p.typename,\n" +
        "SYSIBM.rtrim(p.parmname) || ' ' ||\n" +
        "case\n" +
        "when p.typeschema='SYSIBM' then ''\n" +
        "else SYSIBM.rtrim(p.typeschema)||'.'\n" +
        "end ||\n" +
        "SYSIBM.rtrim(p.typename) ||\n" +
        "case\n" +
        "when p.typeid in (60, 124, 44, 56, 92, 88) then '(' || SYSIBM.rtrim(char(length)) || ')'\n" +
        "when p.typeid=16 then '('|| SYSIBM.rtrim(char(length))||','|| SYSIBM.rtrim(char(scale))||')'\n" +
        "else ''\n" +
        "end ||\n" +
        "case\n" +
        "when p.typeid in (60, 56) and p.codepage=0 then ' FOR BIT DATA'\n" +
        "else ''\n" +
        "end ||\n" +
        "case\n" +
        "when p.locator='Y' then ' AS LOCATOR'\n" +
        "else ''\n" +
        "end\n" +
        "    from\n" +
        "    sysibm.sysroutineparms p,o\n" +
        "        where\n" +
        "        (p.routineschema,p.specificname,p.ordinal,p.rowtype)=(o.routineschema,o.specific,2,'P')\n" +
        "union all\n" +
        "    select\n" +
        "        p.rowtype,\n" +
        "p.routineschema,\n" +
        "p.specificname,\n" +
        "p.ordinal,\n" +
        "p.typeid,\n" +
        "p.typeschema,\n" +
        "p.typename,\n" +
        "PAR_TOAD.result||', '||\n" +
        "SYSIBM.rtrim(p.parmname) || ' ' ||\n" +
        "case\n" +
        "when p.typeschema='SYSIBM' then ''\n" +
        "else SYSIBM.rtrim(p.typeschema)||'.'\n" +
        "end ||\n" +
        "SYSIBM.rtrim(p.typename) ||\n" +
        "case\n" +
        "when p.typeid in (60, 124, 44, 56, 92, 88) then '(' ||SYSIBM.RTRIM(char(length)) || ')'\n" +
        "when p.typeid=16 then '('|| SYSIBM.rtrim(char(length))||','|| SYSIBM.rtrim(char(scale))||')'\n" +
        "else ''\n" +
        "end ||\n" +
        "case\n" +
        "when p.typeid in (60, 56) and p.codepage=0 then ' FOR BIT DATA'\n" +
        "else ''\n" +
        "end ||\n" +
        "case\n" +
        "when p.locator='Y' then ' AS LOCATOR'\n" +
        "else ''\n" +
        "end\n" +
        "    from\n" +
        "    sysibm.sysroutineparms p,\n" +
        "        PAR_TOAD\n" +
        "        where\n" +
        "        (p.specificname,p.routineschema,p.ordinal,p.rowtype)=\n" +
        "(PAR_TOAD.specificname,PAR_TOAD.routineschema,PAR_TOAD.ordinal+1,p.rowtype)\n" +
        ")\n" +
        "select\n" +
        "	coalesce(mloc.routineschema,r.routineschema) \"SCHEMA\",\n" +
        "	mall.methodname     \"NAME\",\n" +
        "	p.ordinal           \"ORDINAL\",\n" +
        "	p.rowtype           \"ROWTYPE\",\n" +
        "	r.return_typeschema \"TYPESCHEMA\",\n" +
        "	r.return_typename   \"TYPENAME\",\n" +
        "	r.routinetype       \"ROUTINETYPE\",\n" +
        "	coalesce(mloc.specific,r.specificname) \"SPECIFICNAME\",\n" +
        "	r.PARM_COUNT-1      \"PARAMCOUNT\",\n" +
        "	r.language          \"LANGUAGE\",\n" +
        "	r.FUNCTIONTYPE      \"FUNCTIONTYPE\",\n" +
        "	case\n" +
        "		when mloc.overridden_funcid is not NULL then 'Overridden'\n" +
        "		when (r.subject_typeschema=start.schema\n" +
        "				and r.subject_typename=start.name) then 'Introduced'\n" +
        "		else 'Inherited'\n" +
        "	end OVERRIDDEN,\n" +
        "   PAR_TOAD.result \"PARAMS\"\n" +
        "from\n" +
        "	mall\n" +
        "inner join start on 1=1\n" +
        "left join mloc on mloc.overridden_funcid=mall.method_id\n" +
        "inner join\n" +
        "	syscat.routines r on\n" +
        "		(r.routineschema,r.specificname)=(mall.subject_typeschema,mall.specific)\n" +
        "inner join\n" +
        "    syscat.datatypes d on\n" +
        "		(r.return_typeschema,r.return_typename)=(d.typeschema,d.typename)\n" +
        "inner join\n" +
        "	syscat.routineparms p on\n" +
        "		(p.routineschema,p.specificname)=(r.routineschema,r.specificname)\n" +
        "		and p.ordinal=0\n" +
        "left join\n" +
        "   PAR_TOAD on (mall.routineschema,mall.specific,mall.parm_count)=\n" +
        "   (PAR_TOAD.routineschema,PAR_TOAD.specificname,PAR_TOAD.ordinal)\n" +
        "for fetch only with ur";
    }
}
