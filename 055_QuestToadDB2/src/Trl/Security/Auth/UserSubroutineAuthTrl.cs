/*
 * Lists the execute privileges that one grantee holds on DB2 functions, procedures or methods, for
 * both LUW and z/OS connections. Init must run once before any instance is built, because it
 * creates the shared static Sql objects that the constructor picks from by Parser.Extra[0]. When a
 * fetch completes, Done reshapes the result table through ProcessDone: parameter rows are folded,
 * grants are condensed on z/OS, technical columns are hidden and captions are set. Show binds the
 * result to a grid control. In copy mode for a new object it builds an empty table from the static
 * column arrays and runs the same ProcessDone, so its layout matches a fetched one.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.FastData;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    /// <summary>
    /// Implements ITrlShowCopy through the Show overload that takes a copy flag, and ITrlHelpTopic
    /// through the two fixed help properties at the end.
    /// </summary>
    public sealed class UserSubroutineAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
    {
        /// <summary>
        /// Schema of an LUW function result, with the same names and order as the aliases in
        /// StrFunctionAuth. It is only used to build the empty table in copy mode, and
        /// InitLuwColumns later marks its parameter columns nullable.
        /// </summary>
        static readonly FastColumn[] FunctionAuthColumns = new FastColumn[] {
            new FastColumn("SCHEMA", typeof(String)),
            new FastColumn("NAME", typeof(String)),
            new FastColumn("GRANTOR", typeof(String)),
            new FastColumn("ORDINAL", typeof(System.Int16)),
            new FastColumn("ROWTYPE", typeof(System.String)),
            new FastColumn("TYPESCHEMA", typeof(System.String)),
            new FastColumn("TYPENAME", typeof(System.String)),
            new FastColumn("ROUTINETYPE", typeof(System.String)),
            new FastColumn("SPECIFICNAME", typeof(System.String)),
            new FastColumn("PARAMCOUNT", typeof(System.Int16)),
            new FastColumn("FUNCTIONTYPE", typeof(System.String)),
            new FastColumn("EXECUTEAUTH", typeof(System.String)),
            new FastColumn("SUBJECT_TYPESCHEMA", typeof(System.String)),
            new FastColumn("SUBJECT_TYPENAME", typeof(System.String)),
            new FastColumn("LENGTH", typeof(System.Int32)),
            new FastColumn("SCALE", typeof(System.Int16))
        };
        /// <summary>
        /// z/OS counterpart of FunctionAuthColumns. It adds GRANTEE, which ProcessDone hides after
        /// condensing, and the SYSPARMS fields selected by StrFunctionAuthZos. SCALE is Int32 here
        /// but Int16 in the LUW arrays.
        /// </summary>
        static readonly FastColumn[] FunctionAuthColumnsZos = new FastColumn[] {
            new FastColumn("SCHEMA", typeof(String)),
            new FastColumn("NAME", typeof(String)),
            new FastColumn("GRANTOR", typeof(String)),
            new FastColumn("GRANTEE", typeof(String)),
            new FastColumn("ORDINAL", typeof(System.Int16)),
            new FastColumn("ROWTYPE", typeof(System.String)),
            new FastColumn("TYPESCHEMA", typeof(System.String)),
            new FastColumn("TYPENAME", typeof(System.String)),
            new FastColumn("ROUTINETYPE", typeof(System.String)),
            new FastColumn("SPECIFICNAME", typeof(System.String)),
            new FastColumn("PARAMCOUNT", typeof(System.Int16)),
            new FastColumn("FUNCTION_TYPE", typeof(System.String)),
            new FastColumn("EXECUTEAUTH", typeof(System.String)),
            new FastColumn("SOURCESCHEMA", typeof(System.String)),
            new FastColumn("SOURCESPECIFIC", typeof(System.String)),
            new FastColumn("LENGTH", typeof(System.Int32)),
            new FastColumn("SCALE", typeof(System.Int32)),
            new FastColumn("DATATYPEID", typeof(System.Int32)),
            new FastColumn("SOURCETYPEID", typeof(System.Int32)),
            new FastColumn("SUBTYPE", typeof(System.String)),
            new FastColumn("ENCODING_SCHEME", typeof(System.String)),
            new FastColumn("LOCATOR", typeof(System.String)),
            new FastColumn("TABLE", typeof(System.String)),
            new FastColumn("TABLE_COLNO", typeof(System.Int16))
      };

        /// <summary>
        /// Same columns as FunctionAuthColumns, matching the select list of StrProcedureAuth.
        /// </summary>
        static readonly FastColumn[] ProcedureAuthColumns = new FastColumn[] {
            new FastColumn("SCHEMA", typeof(String)),
            new FastColumn("NAME", typeof(String)),
            new FastColumn("GRANTOR", typeof(String)),
            new FastColumn("ORDINAL", typeof(System.Int16)),
            new FastColumn("ROWTYPE", typeof(System.String)),
            new FastColumn("TYPESCHEMA", typeof(System.String)),
            new FastColumn("TYPENAME", typeof(System.String)),
            new FastColumn("ROUTINETYPE", typeof(System.String)),
            new FastColumn("SPECIFICNAME", typeof(System.String)),
            new FastColumn("PARAMCOUNT", typeof(System.Int16)),
            new FastColumn("FUNCTIONTYPE", typeof(System.String)),
            new FastColumn("EXECUTEAUTH", typeof(System.String)),
            new FastColumn("SUBJECT_TYPESCHEMA", typeof(System.String)),
            new FastColumn("SUBJECT_TYPENAME", typeof(System.String)),
            new FastColumn("LENGTH", typeof(System.Int32)),
            new FastColumn("SCALE", typeof(System.Int16))
        };

        /// <summary>
        /// Same columns as FunctionAuthColumnsZos, matching the select list of StrProcedureAuthZos.
        /// </summary>
        static readonly FastColumn[] ProcedureAuthColumnsZos = new FastColumn[] {
            new FastColumn("SCHEMA", typeof(String)),
            new FastColumn("NAME", typeof(String)),
            new FastColumn("GRANTOR", typeof(String)),
            new FastColumn("GRANTEE", typeof(String)),
            new FastColumn("ORDINAL", typeof(System.Int16)),
            new FastColumn("ROWTYPE", typeof(System.String)),
            new FastColumn("TYPESCHEMA", typeof(System.String)),
            new FastColumn("TYPENAME", typeof(System.String)),
            new FastColumn("ROUTINETYPE", typeof(System.String)),
            new FastColumn("SPECIFICNAME", typeof(System.String)),
            new FastColumn("PARAMCOUNT", typeof(System.Int16)),
            new FastColumn("FUNCTION_TYPE", typeof(System.String)),
            new FastColumn("EXECUTEAUTH", typeof(System.String)),
            new FastColumn("SOURCESCHEMA", typeof(System.String)),
            new FastColumn("SOURCESPECIFIC", typeof(System.String)),
            new FastColumn("LENGTH", typeof(System.Int32)),
            new FastColumn("SCALE", typeof(System.Int32)),
            new FastColumn("DATATYPEID", typeof(System.Int32)),
            new FastColumn("SOURCETYPEID", typeof(System.Int32)),
            new FastColumn("SUBTYPE", typeof(System.String)),
            new FastColumn("ENCODING_SCHEME", typeof(System.String)),
            new FastColumn("LOCATOR", typeof(System.String)),
            new FastColumn("TABLE", typeof(System.String)),
            new FastColumn("TABLE_COLNO", typeof(System.Int16))
      };

        /// <summary>
        /// Matches StrMethodAuth. Methods have no z/OS query or z/OS array in this class.
        /// </summary>
        static readonly FastColumn[] MethodAuthColumns = new FastColumn[] {
            new FastColumn("SCHEMA", typeof(String)),
            new FastColumn("NAME", typeof(String)),
            new FastColumn("GRANTOR", typeof(String)),
            new FastColumn("ORDINAL", typeof(System.Int16)),
            new FastColumn("ROWTYPE", typeof(System.String)),
            new FastColumn("TYPESCHEMA", typeof(System.String)),
            new FastColumn("TYPENAME", typeof(System.String)),
            new FastColumn("ROUTINETYPE", typeof(System.String)),
            new FastColumn("SPECIFICNAME", typeof(System.String)),
            new FastColumn("PARAMCOUNT", typeof(System.Int16)),
            new FastColumn("FUNCTIONTYPE", typeof(System.String)),
            new FastColumn("EXECUTEAUTH", typeof(System.String)),
            new FastColumn("SUBJECT_TYPESCHEMA", typeof(System.String)),
            new FastColumn("SUBJECT_TYPENAME", typeof(System.String)),
            new FastColumn("LENGTH", typeof(System.Int32)),
            new FastColumn("SCALE", typeof(System.Int16)),
        };

        #region SQL

        /// <summary>
        /// LUW function query. The two ? markers are bound in order to GRANTEETYPE and GRANTEE. The
        /// left outer join keeps a routine that has no rows in RoutineParms, giving one row whose
        /// parameter columns are null; that is why InitLuwColumns makes those columns nullable.
        /// Ordering by schema, specific name, grantor and ordinal keeps all rows of one grant
        /// adjacent, with the parameters in ordinal order. FOR FETCH ONLY with UR reads through a
        /// read-only cursor at uncommitted-read isolation.
        /// </summary>
        const string StrFunctionAuth = @"Select r.RoutineSchema as Schema, r.ROUTINENAME as Name, a.Grantor, 
	p.Ordinal, p.rowtype, p.TypeSchema as TYPESCHEMA, p.TypeName as TYPENAME,
	r.ROUTINETYPE, r.SPECIFICNAME, r.Parm_Count as PARAMCOUNT,
	r.FUNCTIONTYPE,
	a.ExecuteAuth,
      r.subject_typeschema, r.subject_typename
      , p.Length as Length, p.Scale as Scale
  from
	syscat.routineAuth a, syscat.routines r
	left outer join
	Syscat.RoutineParms p on
	(r.RoutineSchema = p.RoutineSchema and r.SPECIFICNAME = p.SPECIFICNAME)
where
	r.RoutineSchema = a.Schema and r.SPECIFICNAME = a.SPECIFICNAME
	and  r.RoutineType = 'F' AND
	-----------------------------
	r.ORIGIN !='N' AND r.ORIGIN !='S' AND
	-----------------------------
	a.GRANTEETYPE = ? AND a.GRANTEE = ? and
    -- exclude all column descriptions for table functions with params
	(not ( r.FUNCTIONTYPE = 'T' and p.ROWTYPE ='R' and r.Parm_Count > 0))
order by r.RoutineSchema, r.SPECIFICNAME, a.grantor, p.Ordinal
FOR FETCH ONLY with UR";

        /// <summary>
        /// z/OS function query against the SYSIBM catalog. Names are RTRIMmed so trailing blanks do
        /// not reach the grid, and the grantee is compared after RTRIM, so the bound value is
        /// matched without trailing blanks. P.ROWTYPE is tested in WHERE without an IS NULL branch,
        /// so a function that has no SYSPARMS row yields no row here. GRANTEE is selected so that
        /// CondenseGrants has it available later.
        /// </summary>
        const string StrFunctionAuthZos = @"SELECT SYSIBM.RTRIM(R.SCHEMA) AS SCHEMA, SYSIBM.RTRIM(R.NAME) AS NAME, 
  SYSIBM.RTRIM(A.GRANTOR) as GRANTOR, SYSIBM.RTRIM(A.GRANTEE) AS GRANTEE,  
		  P.ORDINAL, P.ROWTYPE, SYSIBM.RTRIM(P.TYPESCHEMA) AS TYPESCHEMA, SYSIBM.RTRIM(P.TYPENAME) AS TYPENAME,  
		  R.ROUTINETYPE, SYSIBM.RTRIM(R.SPECIFICNAME) AS SPECIFICNAME, R.PARM_COUNT AS PARAMCOUNT,  
		  R.FUNCTION_TYPE, 
		  A.EXECUTEAUTH,  
  SYSIBM.RTRIM(R.SOURCESCHEMA) AS SOURCESCHEMA, SYSIBM.RTRIM(R.SOURCESPECIFIC) AS SOURCESPECIFIC,
  P.LENGTH AS LENGTH,
  P.SCALE AS SCALE,
  P.DATATYPEID, P.SOURCETYPEID,
  P.SUBTYPE, P.ENCODING_SCHEME, P.LOCATOR,
  P.TABLE, P.TABLE_COLNO   
FROM SYSIBM.SYSROUTINEAUTH A, SYSIBM.SYSROUTINES R  
		LEFT OUTER JOIN SYSIBM.SYSPARMS P ON  
		  (R.SCHEMA = P.SCHEMA AND R.SPECIFICNAME = P.SPECIFICNAME)  
	  WHERE  
		  R.SCHEMA = A.SCHEMA AND R.SPECIFICNAME = A.SPECIFICNAME  
		  AND  R.ROUTINETYPE = 'F' AND  
		  R.ORIGIN != 'S' AND P.ROWTYPE NOT IN ('S', 'X', 'R') AND 
		  GRANTEETYPE = ? AND SYSIBM.RTRIM(A.GRANTEE) = ? AND 
		  (NOT ( R.FUNCTION_TYPE = 'T' AND R.PARM_COUNT > 0 AND P.ROWTYPE = 'C' ))
		ORDER BY R.SCHEMA, R.SPECIFICNAME, A.GRANTOR, A.EXECUTEAUTH, P.ORDINAL
FOR FETCH ONLY WITH UR;";

        /// <summary>
        /// LUW procedure query. It differs from StrFunctionAuth only in routine type 'P' and a
        /// narrower ORIGIN filter, and it keeps the same table-function exclusion text.
        /// </summary>
        const string StrProcedureAuth = @"Select r.RoutineSchema as Schema, r.ROUTINENAME as Name, a.Grantor,
p.Ordinal, p.rowtype, p.TypeSchema as TYPESCHEMA, p.TypeName as TYPENAME,
r.ROUTINETYPE, r.SPECIFICNAME, r.Parm_Count as PARAMCOUNT,
r.FUNCTIONTYPE,
a.ExecuteAuth,
r.subject_typeschema, r.subject_typename
, p.Length as Length, p.Scale as Scale
from
syscat.routineAuth a, syscat.routines r
left outer join
Syscat.RoutineParms p on
(r.RoutineSchema = p.RoutineSchema and r.SPECIFICNAME = p.SPECIFICNAME)
where
r.RoutineSchema = a.Schema and r.SPECIFICNAME = a.SPECIFICNAME
and  r.RoutineType = 'P' AND
-----------------------------
r.ORIGIN !='N' AND
-----------------------------
a.GRANTEETYPE = ? AND a.GRANTEE = ? and
-- exclude all column descriptions for table functions with params
(not ( r.FUNCTIONTYPE = 'T' and p.ROWTYPE ='R' and r.Parm_Count > 0))
order by r.RoutineSchema, r.SPECIFICNAME, a.Grantor, p.Ordinal
FOR FETCH ONLY with UR";

        /// <summary>
        /// z/OS procedure query. The IS NULL branch keeps procedures that have no SYSPARMS row,
        /// while the ROWTYPE list limits the joined parameter rows to the three codes given.
        /// </summary>
        const string StrProcedureAuthZos = @"SELECT SYSIBM.RTRIM(R.SCHEMA) AS SCHEMA , SYSIBM.RTRIM(R.NAME) AS NAME, SYSIBM.RTRIM(A.GRANTOR) AS GRANTOR,     
			SYSIBM.RTRIM(A.GRANTEE) AS GRANTEE,
			P.ORDINAL, P.ROWTYPE, SYSIBM.RTRIM(P.TYPESCHEMA) AS TYPESCHEMA, SYSIBM.RTRIM(P.TYPENAME) AS TYPENAME,  
			R.ROUTINETYPE, SYSIBM.RTRIM(R.SPECIFICNAME) AS SPECIFICNAME, R.PARM_COUNT AS PARAMCOUNT,  
			R.FUNCTION_TYPE, A.EXECUTEAUTH,  
			SYSIBM.RTRIM(R.SOURCESCHEMA) AS SOURCESCHEMA, SYSIBM.RTRIM(R.SOURCESPECIFIC) AS SOURCESPECIFIC,
			P.LENGTH AS LENGTH, P.SCALE AS SCALE,
  P.DATATYPEID, P.SOURCETYPEID,
  P.SUBTYPE, P.ENCODING_SCHEME, P.LOCATOR,
  P.TABLE, P.TABLE_COLNO     
	  FROM SYSIBM.SYSROUTINEAUTH A, SYSIBM.SYSROUTINES R  
	  LEFT OUTER JOIN  SYSIBM.SYSPARMS P ON  
			(R.SCHEMA = P.SCHEMA AND R.SPECIFICNAME = P.SPECIFICNAME)  
	  WHERE  
		  R.SCHEMA = A.SCHEMA AND R.SPECIFICNAME = A.SPECIFICNAME AND 
		  R.ROUTINETYPE = 'P' AND  				
  R.ORIGIN != 'S' AND
		  A.GRANTEETYPE = ? AND SYSIBM.RTRIM(A.GRANTEE) = ? AND   	
  (P.ROWTYPE IS NULL OR P.ROWTYPE IN ('P', 'O', 'B')) 
	  ORDER BY R.SCHEMA, R.SPECIFICNAME, A.GRANTOR, P.ORDINAL 
	  FOR FETCH ONLY WITH UR";

        /// <summary>
        /// LUW method query. It uses routine type 'M' and an ORIGIN list, and it drops the SELF
        /// parameter while still keeping methods whose joined PARMNAME is null. Unlike the other
        /// LUW queries, it does not order by grantor.
        /// </summary>
        const string StrMethodAuth = @"
Select r.RoutineSchema as Schema, r.ROUTINENAME as Name, a.Grantor,
p.Ordinal, p.rowtype, p.TypeSchema as TYPESCHEMA, p.TypeName as TYPENAME,
r.ROUTINETYPE, r.SPECIFICNAME, r.Parm_Count as PARAMCOUNT,
r.FUNCTIONTYPE,
a.ExecuteAuth,
r.subject_typeschema, r.subject_typename
, p.Length as Length, p.Scale as Scale
from
syscat.routineAuth a, syscat.routines r
left outer join
Syscat.RoutineParms p on
(r.RoutineSchema = p.RoutineSchema and r.SPECIFICNAME = p.SPECIFICNAME)
where
r.RoutineSchema = a.Schema and r.SPECIFICNAME = a.SPECIFICNAME
and  r.RoutineType = 'M' AND
-----------------------------
r.ORIGIN in ('E', 'Q') AND
-----------------------------
a.GRANTEETYPE = ? AND a.GRANTEE = ? and
-- to exclude self params
( p.PARMNAME <> 'SELF' or p.PARMNAME is null ) and
-- exclude all column descriptions for table functions with params
(not ( r.FUNCTIONTYPE = 'T' and p.ROWTYPE ='R' and r.Parm_Count > 0))
order by r.RoutineSchema, r.SPECIFICNAME, p.Ordinal FOR FETCH ONLY with UR";

        /// <summary>
        /// Shared by all instances and assigned only in Init, so they stay null until Init has run.
        /// </summary>
        private static Sql _sqlFunctionAuth;
        private static Sql _sqlProcedureAuth;
        private static Sql _sqlMethodAuth;

        /// <summary>
        /// Registers each query under a key and a title, with its LUW text tagged "DB2" and "8.1".
        /// It adds z/OS text where one exists, then relaxes the nullability of the LUW column
        /// arrays.
        /// </summary>
        public static void Init()
        {
            _sqlFunctionAuth = new Sql(typeof(UserSubroutineAuthTrl), "ShowPrivilegesOnFunction",
                                       "Show Privileges on Functions", StrFunctionAuth, "DB2", "8.1");
            // Adds the z/OS text under the "DB2ZOS" tag, the same value that ProcessDone and Show
            // compare Connection.Type against.
            _sqlFunctionAuth.Add(StrFunctionAuthZos, "DB2ZOS", "8.1");

            _sqlProcedureAuth = new Sql(typeof(UserSubroutineAuthTrl), "ShowPrivilegesOnProcedure",
                                        "Show Privileges on Procedure", StrProcedureAuth, "DB2", "8.1");
            _sqlProcedureAuth.Add(StrProcedureAuthZos, "DB2ZOS", "8.1");

            // Only LUW text is registered for methods.
            _sqlMethodAuth = new Sql(typeof(UserSubroutineAuthTrl), "ShowPrivilegesOnMethod",
                                     "Show Privileges on Method", StrMethodAuth, "DB2", "8.1");

            // Only the LUW arrays are changed; the z/OS arrays are left as constructed. These
            // calls modify the shared static FastColumn objects, so the change carries into every
            // table later built from them.
            InitLuwColumns(FunctionAuthColumns);
            InitLuwColumns(ProcedureAuthColumns);
            InitLuwColumns(MethodAuthColumns);
        }

        /// <summary>
        /// Sets AllowDBNull on the listed columns, which covers the parameter columns a left outer
        /// join can leave null. Columns not in the list, such as SCHEMA or EXECUTEAUTH, are left as
        /// constructed.
        /// </summary>
        private static void InitLuwColumns(FastColumn[] columns)
        {
            foreach (FastColumn c in columns)
            {
                switch (c.ColumnName)
                {
                    case "ORDINAL":
                    case "ROWTYPE":
                    case "TYPESCHEMA":
                    case "TYPENAME":
                    case "SUBJECT_TYPESCHEMA":
                    case "SUBJECT_TYPENAME":
                    case "LENGTH":
                    case "SCALE":
                        c.AllowDBNull = true;
                        break;
                }
            }

        }

        #endregion

        /// <summary>
        /// Picks the display name and the query from the first extra token of the parsed trl. A
        /// value other than PROCEDURE, FUNCTION or METHOD leaves Name and Sql as the base
        /// constructor set them.
        /// </summary>
        public UserSubroutineAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            switch (Parser.Extra[0])
            {
                case "PROCEDURE":
                    Name = GlobalString.Procedures;
                    Sql = _sqlProcedureAuth;
                    break;
                case "FUNCTION":
                    Name = GlobalString.Functions;
                    Sql = _sqlFunctionAuth;
                    break;
                case "METHOD":
                    Name = GlobalString.Methods;
                    Sql = _sqlMethodAuth;
                    break;
            }
        }


        /// <summary>
        /// ProcessDone runs before base.Done, so the base completion handling sees the reshaped
        /// table.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        /// <summary>
        /// Post-processing shared by fetched results and the empty copy-mode table. The platform
        /// branch runs first because it works on the raw query columns; hiding, captions and
        /// ReplaceGrant follow. The hide list names columns from both the LUW and the z/OS queries,
        /// so any one table holds only some of them.
        /// </summary>
        private void ProcessDone(FastTable table)
        {
            // Any other connection type skips parameter folding and gets only the hiding, captions
            // and grant replacement below.
            if (Connection.Type == "DB2")
            {
                // LUW parameter rows are folded by AddParamsToDataTable; no grant condensing is
                // done on this path.
                DBUtil.AddParamsToDataTable(table);
            }
            else if (Connection.Type == "DB2ZOS")
            {
                // On z/OS the parameter rows are folded first and then rows are condensed on NAME.
                // AcceptChanges commits those edits before GRANTEE is hidden.
                DBUtil.AddZOSParamsToDataTable(table, true);
                DBUtil.CondenseGrants(table, true, true, "NAME");
                table.AcceptChanges();
                TrlUtil.HideColumn(table, "GRANTEE");
            }


            string[] columns = new string[] {
                "ORDINAL",
                "ROWTYPE",
                "TYPESCHEMA",
                "TYPENAME",
                "ROUTINETYPE",
                "SPECIFICNAME",
                "PARAMCOUNT",
                "FUNCTIONTYPE",
                "SUBJECT_TYPESCHEMA",
                "SUBJECT_TYPENAME",
                "LENGTH",
                "SCALE",
                "FUNCTION_TYPE",
                "SOURCESCHEMA",
                "SOURCESPECIFIC",
                "DATATYPEID", "SOURCETYPEID",
                "SUBTYPE", "ENCODING_SCHEME", "LOCATOR",
                "TABLE", "TABLE_COLNO"
            };

            foreach (string column in columns)
                TrlUtil.HideColumn(table, column);

            // PARAMS is not selected by any query here, so its caption takes effect only if a
            // column of that name exists after the DBUtil calls above.
            TrlUtil.SetColumnCaptions(table, new System.Collections.Generic.Dictionary<string, string>
                                                 {
                                                     {"GRANTOR", DB2Captions.Grantor},
                                                     {"SCHEMA", DB2Captions.Schema},
                                                     {"NAME", DB2Captions.Name},
                                                     {"EXECUTEAUTH", DB2Captions.Execute},
                                                     {"PARAMS", DB2Captions.Parameters}
                                                 });

            // ReplaceGrant runs last, after the captions are set, and only on EXECUTEAUTH.
            string[] colReplace = new string[] { "EXECUTEAUTH" };
            DBUtil.ReplaceGrant(table, colReplace);
        }

        /// <summary>
        /// Plain Show never copies, so the grid is bound to this object.
        /// </summary>
        public override Control Show(Control previous)
        {
            return this.Show(previous, false);
        }

        /// <summary>
        /// Reuses previous when it is already a BaseGridViewControl and otherwise creates one. With
        /// copy false, the control is given this trl. With copy true, a new object shows an empty
        /// table with the right layout, while an existing one is bound to FastTable.Copy() rather
        /// than to FastTable itself.
        /// </summary>
        public Control Show(Control previous, bool copy)
        {
            BaseGridViewControl result;

            if (previous is BaseGridViewControl)
                result = (BaseGridViewControl)previous;
            else
                result = new BaseGridViewControl();

            // These settings are applied on every path, including when an existing control is
            // reused.
            BackgroundProcessing = false;
            result.Grid.AllowOpenInReportDesigner = false;
            result.Grid.AllowOpenInTableBrowser = false;
            result.Grid.ShowNavigatorPanel = SettingOverride.Hide;
            result.Grid.ColumnAutoWidth = false;

            if (!copy)
            {
                result.Trl = this;
            }
            else if (IsNew)
            {
                // Columns come from the static array that matches the connection type and
                // Parser.Extra[0]. Combinations with no match, such as METHOD on z/OS, leave the
                // table with no columns before ProcessDone runs.
                FastTable newTable = new FastTable();
                if (Connection.Type == "DB2")
                {
                    if (Parser.Extra[0] == "FUNCTION")
                    {
                        newTable.Columns.AddRange(FunctionAuthColumns);
                    }
                    else if (Parser.Extra[0] == "PROCEDURE")
                    {
                        newTable.Columns.AddRange(ProcedureAuthColumns);
                    }
                    else if (Parser.Extra[0] == "METHOD")
                    {
                        newTable.Columns.AddRange(MethodAuthColumns);
                    }
                }
                else if (Connection.Type == "DB2ZOS")
                {
                    if (Parser.Extra[0] == "FUNCTION")
                    {
                        newTable.Columns.AddRange(FunctionAuthColumnsZos);
                    }
                    else if (Parser.Extra[0] == "PROCEDURE")
                    {
                        newTable.Columns.AddRange(ProcedureAuthColumnsZos);
                    }
                }

                // process the new table to take into account the replaced 
                // or added columns (grants etc)
                ProcessDone(newTable);

                result.Grid.DataSource = newTable;

            }
            else
                result.Grid.DataSource = FastTable.Copy();

            return result;
        }


        #region ITrlShow Members

        /// <summary>
        /// The explicit interface form passes no previous control, so the overload always creates a
        /// new grid control bound to this object.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion

        #region ITrlHelpTopic Members

        /// <summary>
        /// Returns a fixed topic key, which is read together with HelpFile.
        /// </summary>
        public string HelpTopic
        {
            get { return "1003"; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion
    }
}
