/*
 * Lists the methods of one DB2 user-defined structured type, including those inherited from its
 * supertypes, with each method's routine attributes and a formatted return type. Both constructors
 * bind the schema and type name parsed from the TRL string to the two positional markers of one
 * shared SQL statement, and Init must build that statement before any instance is created. After
 * the base class has loaded the rows into a FastTable, Done adjusts the first two columns and then
 * hands over to the base class. EncapsulateData wraps the loaded data in a DBObjectLiveCache.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    /// <summary>
    /// Sealed DB2 TRL with a fixed query. Instances differ only in the schema and type name they
    /// bind.
    /// </summary>
    public sealed class StructuredTypeMethodListTrl : DB2BaseSqlTrl
    {
        /// <summary>
        /// Shared by all instances and null until Init runs. The constructor copies whatever the
        /// field holds at that moment, so an instance built before Init gets a null statement.
        /// </summary>
        private static Sql sqlStructuredTypeMethods;
        /// <summary>
        /// The parser supplies the schema and the object name. The connection goes straight to the
        /// base class, and the TRL string is used both there and by the parser.
        /// </summary>
        public StructuredTypeMethodListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            base.Sql = sqlStructuredTypeMethods;
            // The order must match the two ? markers in the start CTE: first the schema, then the
            // type name. Both values are cast to varchar(128) in SQL.
            this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }
        /// <summary>
        /// Convenience overload: it parses the TRL string itself and then runs the main
        /// constructor, so both paths bind the same values.
        /// </summary>
        public StructuredTypeMethodListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }
        /// <summary>
        /// Must run before any instance is constructed. Static field initializers run in textual
        /// order before any static method, so strStructuredTypeMethods is already set even though
        /// it is declared further down. The last two arguments pass the platform name and the
        /// version string.
        /// </summary>
        public static void Init()
        {
            // The statement turns the two parameters into the one-row start table. The recursive
            // tmp CTE then gathers the type's hierarchy. Its seed is the hierarchy root plus the
            // start type paired with its direct supertype (nulls if it has none). Each step adds
            // the previous row's supertype paired with that type's own parent. For C under B under
            // A, tmp holds A, (C,B) and (B,A). CTE o takes the routines whose subject type is in
            // tmp and whose origin is not 'S'. mall keeps the methods that override nothing in o.
            // mloc keeps the overriding methods declared on the start type itself.
            sqlStructuredTypeMethods = new Sql(typeof(StructuredTypeMethodListTrl), "ShowStructuredTypeMethods", "User defined structured type's methods", strStructuredTypeMethods, "DB2", "8.1");
        }
        /// <summary>
        /// Runs when the query finishes. With no table it returns at once, and base.Done is then
        /// not called either.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            FastTable fastTable = FastTable;
            // A null FastTable ends the method here, before BeginLoadData, so the load bracket is
            // never left open.
            if (fastTable == null)
                return;

            // The edit is bracketed by BeginLoadData and EndLoadData. Both calls run even when the
            // table has no rows, so the pair stays balanced.
            fastTable.BeginLoadData();
            // Columns 0 and 1 are UDSDT and Overridden, in the query's select order. They are
            // passed only when at least one row came back. Reordering the select list would change
            // which columns this touches.
            if (fastTable.Rows.Count > 0)
                TrlUtil.SetBlankInsteadOfEmpty(fastTable, new int[] { 0, 1 });
            fastTable.EndLoadData();
            // Control goes back to the base class only after the table edits, so whatever runs
            // from base.Done sees the adjusted values.
            base.Done(sender, args);
        }
        /// <summary>
        /// Each load's data is wrapped in a new DBObjectLiveCache bound to this TRL.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        public override string Name
        {
            get
            {
                // The display name is passed through Global.GetString with its English text.
                return Global.GetString("Structured Type Methods");
            }
        }
        /// <summary>
        /// Each mall row is left-joined to the local override in mloc that replaces it. It is then
        /// inner-joined to syscat.routines on the subject type's schema and specific name, to the
        /// return data type, and to the ordinal-0 parameter. A method lacking any of these drops
        /// out. Overridden and Specific name come from the local override when there is one. Number
        /// of parameters is parm_count minus one. Return Type Name joins the type name
        /// (schema-qualified unless SYSIBM), a (length) or (length,scale) suffix, FOR BIT DATA and
        /// AS LOCATOR, cut to 30 characters. For example, T with length 10 and scale 2 and an
        /// unlisted id gives T(10,2).
        /// </summary>
        private static string strStructuredTypeMethods =
        "with                                                                                             \n" +
        "	start (schema,name) as (                                                                      \n" +
        "		values (                                                                                  \n" +
        "			cast( ?  as varchar(128)), cast ( ? as varchar(128))                                  \n" +
        "		)                                                                                         \n" +
        "	),                                                                                            \n" +
        "	tmp(schema,name,super_schema,super_name) as (                                                     \n" +
        "    	select * from                                                                                        (                                                                                     \n" +
        "				select                                                                            \n" +
        "					root_schema,                                                                  \n" +
        "					root_name,                                                                    \n" +
        "					cast(NULL as varchar(128)),                                                   \n" +
        "					cast(NULL as varchar(128))                                                    \n" +
        "				from                                                                              \n" +
        "					sysibm.syshierarchies                                                         \n" +
        "				where                                                                             \n" +
        "					(sub_schema,sub_name) in (select schema,name from start)                      \n" +
        "				union                                                                             \n" +
        "					select                                                                        \n" +
        "						schema,                                                                   \n" +
        "						name,                                                                     \n" +
        "						s.super_schema,                                                           \n" +
        "						s.super_name                                                              \n" +
        "					from                                                                          \n" +
        "						start                                                                     \n" +
        "					left join                                                                     \n" +
        "						sysibm.syshierarchies s                                                   \n" +
        "						on (s.sub_schema,s.sub_name)=(start.schema,start.name)                    \n" +
        "			) as T                                                                                \n" +
        "		union all                                                                                 \n" +
        "            select                                                                               \n" +
        "				s.sub_schema,                                                                     \n" +
        "				s.sub_name,                                                                       \n" +
        "				s.super_schema,                                                                   \n" +
        "				s.super_name                                                                      \n" +
        "            from                                                                                 \n" +
        "				sysibm.syshierarchies s,tmp                                                       \n" +
        "            where                                                                                \n" +
        "				s.sub_schema=tmp.super_schema                                                     \n" +
        "				and s.sub_name=tmp.super_name                                                     \n" +
        "	),                                                                                            \n" +
        "	o (                                                                                           \n" +
        "		method_id,                                                                                \n" +
        "		function_id,                                                                              \n" +
        "		methodname,                                                                               \n" +
        "		overridden_funcid,                                                                        \n" +
        "        routineschema,                                                                           \n" +
        "		specific,                                                                                 \n" +
        "		subject_typeschema,                                                                       \n" +
        "		subject_typename                                                                          \n" +
        "	) as (                                                                                            \n" +
        "    	select                                                                                    \n" +
        "    		coalesce(overridden_methodid,routine_id),                                             \n" +
        "    		routine_id,                                                                           \n" +
        "    		ROUTINENAME,                                                                          \n" +
        "    		overridden_methodid,                                                                  \n" +
        "    		routineschema,                                                                        \n" +
        "    		specificname,                                                                         \n" +
        "    		subject_typeschema,                                                                   \n" +
        "    		subject_typename                                                                      \n" +
        "    	from sysibm.sysroutines where                                                             \n" +
        "    		(subject_typeschema,subject_typename)                                                 \n" +
        "        	 in (select schema,name from tmp)                                                 \n" +
        "    		and origin <> 'S'                                                                     \n" +
        "	),                                                                                            \n" +
        "	mall as (                                                                                     \n" +
        "		select                                                                                    \n" +
        "			*                                                                                     \n" +
        "		from o o1                                                                                 \n" +
        "		where not exists                                                                          \n" +
        "			(select 1 from o o2 where o1.overridden_funcid=o2.function_id)                        \n" +
        "	),                                                                                            \n" +
        "	mloc as(                                                                                      \n" +
        "			select                                                                                \n" +
        "			*                                                                                     \n" +
        "		from o o1                                                                                 \n" +
        "		where overridden_funcid is not null                                                       \n" +
        "			and (subject_typeschema,subject_typename) in (select schema,name from start)          \n" +
        "	)                                                                                             \n" +
        "select                                                                                           \n" +
        "	substr(SYSIBM.rtrim(r.subject_typeschema)||'.'||SYSIBM.rtrim(r.subject_typename), 1, 128) \"UDSDT\",  \n" +
        "	mloc.function_id 		\"Overridden\",                                                       \n" +
        "	r.routinename			\"Method Name\",                                                         \n" +
        "	coalesce(mloc.specific,r.specificname)			\"Specific name\",                            \n" +
        "	r.parm_count-1			\"Number of parameters\",                                             \n" +
        "	r.fenced				\"FENCED\",                                                           \n" +
        "	r.nullcall				\"NULLCALL\",                                                         \n" +
        "	r.scratchpad			\"SCRATCHPAD\",                                                       \n" +
        "	r.SCRATCHPAD_LENGTH 	\"SCRATCHPAD_LENGTH\",                                                \n" +
        "	r.TYPE_PRESERVING 		\"SELF_AS_RESULT\",                                                   \n" +
        "	r.finalcall				\"FINAL_CALL\",                                                       \n" +
        "	r.language				\"LANGUAGE\",                                                         \n" +
        "	r.PARAMETER_STYLE		\"PARAM_STYLE\",                                                      \n" +
        "	r.parallel				\"PARALLELIZABLE\",                                                   \n" +
        "	r.SQL_DATA_ACCESS   	\"CONTAINS_SQL\",                                                     \n" +
        "	r.DBINFO				\"DBINFO\",                                                           \n" +
        "	case when r.external_action='E' then 'Y' else r.external_action end \"EXTERNAL_ACTION\",      \n" +
        "	case when r.spec_reg='I' then 'Y' else r.spec_reg end \"INHERIT_SPEC_REG\",                   \n" +
        "	r.deterministic			\"DETERMINISTIC\",                                                    \n" +
        "	r.threadsafe			\"THREADSAFE\",                                                        \n" +
        "	r.subject_typeschema	\"SUBJECT_TYPESCHEMA\",                                               \n" +
        "	r.subject_typename		\"SUBJECT_TYPENAME\",                                                 \n" +
        "	r.routinetype			\"FUNCTION_TYPE\",                                                    \n" +
        "	r.routineid				\"FUNCTION_ID\",                                                      \n" +
        "	d.typeid				\"Returns TypeID\",                                                   \n" +
        "	d.metatype				\"METATYPE\",                                                         \n" +
        "	r.return_typename		\"RETURN_TYPE_NAME\",                                                  \n" +
        "	sysibm.rtrim(r.return_typeschema)		\"RETURN_TYPE_SCHEMA\",                                                \n" +
        "	substr(                                                                                       \n" +
        "		case                                                                                      \n" +
        "			when (D.TYPESCHEMA='SYSIBM') then SYSIBM.rtrim(D.TYPENAME)                                   \n" +
        "			else SYSIBM.rtrim(D.TYPESCHEMA)||'.'|| SYSIBM.rtrim(D.TYPENAME)                                      \n" +
        "		end ||                                                                                    \n" +
        "		case                                                                                      \n" +
        "			when p.length=0 or d.typeid in (112, 108, 104, 100, 28, 20, 24, 10, 8) then ''                \n" +
        "			when p.scale>0 then '('|| SYSIBM.rtrim(char(p.length))||','|| SYSIBM.rtrim(char(p.scale))||')'        \n" +
        "			else '('|| SYSIBM.rtrim(char(p.length))||')'                                                  \n" +
        "		end ||                                                                                    \n" +
        "		case                                                                                      \n" +
        "			when d.typeid in (60, 56, 52) and p.codepage=0 then ' FOR BIT DATA'                     \n" +
        "			else ''                                                                               \n" +
        "		end ||                                                                                    \n" +
        "		case                                                                                      \n" +
        "			when p.locator='Y' then ' AS LOCATOR'                                                 \n" +
        "			else ''                                                                               \n" +
        "		end                                                                                       \n" +
        "	, 1, 30) 				\"Return Type Name\",                                                 \n" +
        "	p.length 				\"Param Length\",                                                     \n" +
        "	p.scale 				\"Param Scale\",                                                      \n" +
        "	case                                                                                          \n" +
        "		when d.typeid in (60, 56, 52) and p.codepage=0 then 'Y'                                     \n" +
        "		else 'N'                                                                                  \n" +
        "	end 					\"For Bit Data\",                                                     \n" +
        "	p.locator 				\"As Locator\"                                                        \n" +
        "	from                                                                                             \n" +
        "		mall                                                                                          \n" +
        "	left join                                                                                        \n" +
        "		mloc on mloc.overridden_funcid=mall.method_id                                                 \n" +
        "	inner join                                                                                       \n" +
        "		syscat.routines r on                                                                          \n" +
        "			(r.routineschema,r.specificname)=(mall.subject_typeschema,mall.specific) \n" +
        "       inner join                                                                                  \n" +
        "           syscat.datatypes d on                                                                   \n" +
        "			(r.return_typeschema,r.return_typename)=(d.typeschema,d.typename)\n" +
        "	inner join                                                                                       \n" +
        "		syscat.routineparms p on                                                                      \n" +
        "			(p.routineschema,p.specificname)=(r.routineschema,r.specificname)                         \n" +
        "			and p.ordinal=0                                                                           \n" +
        "	for fetch only with ur                                                                           ";
    }
}
