/*
 * Picks, for one query kind on the current server kind, the SQL expressions that give each row's
 * schema, container, object name and type, and wraps them in a ClausePattern used for filtering
 * and sorting. Reference queries skip the lookup and share the static all-null array
 * s_arNullFields. Every other query goes through a two-level switch, first on m_indDB and then on
 * the query kind. Some branches also read instance state: m_bPermissionsUnderUsers,
 * GetConstraintsForTables, the first server's version, the object kind passed as indType and the
 * container-content flag. The method changes no state, and apart from the shared null array every
 * call builds a new array.
 */
using System;
using System.Data;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Data.DB2.Admin;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// DB2
	/// </summary>
	public sealed partial class CNS2Loader : CNSLoader
  {
    #region Limitations generator

    public partial class LimitationsGenerator
    {
      /// <summary>
      /// Get Query and auxiliary fields to support sorting related to this Query
      /// </summary>
			public ClausePattern GetFieldsAndClauses(SQLObject indType, QueryInd indQuery, bool bIncludeContainersContent)
			{
			  // Left unassigned on purpose: every path below either assigns the array or throws,
			  // so the compiler can prove it is set before ClausePattern is built.
			  string[] arFields;

        // Reference queries get the shared all-null field set, so no column from their SELECT is
        // used for filtering or sorting, whatever server kind is being compared.
        if (IsReferenceQuery(indQuery))
          arFields = s_arNullFields;
				else
          switch (m_indDB)
          {
            // In LUW mappings every expression is written against a table alias such as ts, t or
            // r. The SQL text of the matching query must define that alias, or the generated
            // clause will not resolve.
            case DBInd.LUW:
              // Any query kind with no case here falls to the default branch and yields a null
              // array rather than an error.
              switch (indQuery)
              {
                case QueryInd.Databases:
                  // All four slots are null, so database rows carry no filtering or sort key.
                  arFields = new string[] {null, null, null, null};
                  break;
                // A three-element array has no type slot, so partition groups are keyed by name
                // alone.
                case QueryInd.DBPartitionGroups:
                  arFields = new string[] { null, null, @"pg.dbpgname" };
                  break;
                // Bufferpools and BufferpoolsDbPartitions share this exact mapping. Per-partition
                // rows therefore get the same key as the pool they belong to.
                case QueryInd.Bufferpools:
                  arFields = new string[] { null, null, @"bp.bpname", @"'B'" };
                  break;
                case QueryInd.BufferpoolsDbPartitions:
                  arFields = new string[] { null, null, @"bp.bpname", @"'B'" };
                  break;
                // Tablespaces and Spaces_DbPartitionNums both key on ts.tbspace with the '*' type
                // literal. Partition rows therefore sort with their tablespace.
                case QueryInd.Tablespaces:
                  arFields = new string[] { null, null, @"ts.tbspace", @"'*'" };
                  break;
                case QueryInd.Spaces_DbPartitionNums:
                  arFields = new string[] { null, null, @"ts.tbspace", @"'*'" };
                  break;
                // The snapshot queries take the tablespace name from their own aliases, sgt and
                // sgtp, but keep the same '*' literal as the catalog tablespace queries.
                case QueryInd.Snap_Get_Tbsp:
                  arFields = new string[] { null, null, @"sgt.tbsp_name", @"'*'" };
                  break;
                 case QueryInd.Snap_Get_Tbsp_Part:
                  arFields = new string[] { null, null, @"sgtp.tbsp_name", @"'*'" };
                  break;
                case QueryInd.TablespaceParts:
                  // The version is read from the first server's connection only, so both databases
                  // are assumed to use the same catalog column names. From V9_0 the column is
                  // tbsp_name; older servers expose tablespace_name.
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                    arFields = new string[] { null, null, @"sc.tbsp_name", @"'*'" };
                  else
                    arFields = new string[] { null, null, @"sc.tablespace_name", @"'*'" };
                  break;

                // Federated objects (wrappers, servers, type and function mappings) have no
                // schema. Only the name slot is filled and the type slot is left out.
                case QueryInd.Wrappers:
                  arFields = new string[] {null, null, @"w.wrapname"};
                  break;

								case QueryInd.RServers:
                  arFields = new string[] { null, null, @"s.servername"};
                  break;

                case QueryInd.TypeMappings:
                  arFields = new string[] { null, null, @"tm.type_mapping"};
                  break;

                case QueryInd.FunctionMappings:
                  arFields = new string[] { null, null, @"fm.function_mapping" };
                  break;

                // Event monitors, events, event tables and event table columns all key on the
                // monitor name, each from its own alias. Every related row therefore groups under
                // its event monitor.
                case QueryInd.EventMonitors:
                  arFields = new string[] { null, null, @"em.evmonname"};
                  break;

                case QueryInd.Events:
                  arFields = new string[] { null, null, @"e.evmonname"};
                  break;

                case QueryInd.EventTables:
                  arFields = new string[] { null, null, @"et.evmonname"};
                  break;

                case QueryInd.EventTableColumns:
                  arFields = new string[] { null, null, @"et.evmonname"};
                  break;

                case QueryInd.Schemas:
                  arFields = new string[] { null, null, @"s.schemaname"};
                  break;

								// A label component and its elements use the same slc.compname
								// key, so elements sort and filter together with their component.
								case QueryInd.SecurityLabelComponents:
                  arFields = new string[] { null, null, @"slc.compname"};
                  break;

                case QueryInd.SecurityLabelComponentElements:
                  arFields = new string[] { null, null, @"slc.compname"};
                  break;
                // Security policies and their component rules both key on sp.secpolicyname. Rules
                // therefore follow the policy they belong to.
                case QueryInd.SecurityPolicies:
                  arFields = new string[] { null, null, @"sp.secpolicyname"};
                  break;
                case QueryInd.SecurityPolicyComponentRules:
                  arFields = new string[] { null, null, @"sp.secpolicyname"};
                  break;

                case QueryInd.SecurityPoliciesDictionary:
									// Security labels are keyed under their policy: the policy
									// name is the schema slot and the label name is the object
									// name.
									arFields = new string[] { @"sp.secpolicyname", null, @"sl.seclabelname"};
                  break;

								// Same mapping as SecurityPoliciesDictionary, so labels from
								// either query produce identical keys.
								case QueryInd.SecurityLabels:
                  arFields = new string[] { @"sp.secpolicyname", null, @"sl.seclabelname"};
                  break;

                // These column references are upper case, while most others are lower case. Both
                // sides of each case pair still refer to the same alias as written in the query
                // text.
                case QueryInd.AuditPolicies:
                  arFields = new string[] { null, null, @"AP.AUDITPOLICYNAME" };
                  break;

                case QueryInd.Roles:
                  arFields = new string[] { null, null, @"R.ROLENAME" };
                  break;

                case QueryInd.TrustedContexts:
                  arFields = new string[] { null, null, @"C.CONTEXTNAME" };
                  break;

                // Attributes key on the context name, but users of a trusted context key on
                // U.TRUSTEDID. User rows are therefore grouped by trusted id, not by the context.
                case QueryInd.AttributesOfTrustedContexts:
                  arFields = new string[] { null, null, @"A.CONTEXTNAME" };
                  break;
                case QueryInd.UsersOfTrustedContexts:
                  arFields = new string[] { null, null, @"U.TRUSTEDID" };
                  break;

                case QueryInd.HistogramTemplate:
                  arFields = new string[] { null, null, @"HT.TEMPLATENAME" };
                  break;

                // The column is unqualified here, so workloadname must be unambiguous in the query
                // this pattern is applied to.
                case QueryInd.WorkLoadConnectParams:
                  arFields = new string[] { null, null, @"workloadname" };
                  break;

                case QueryInd.WorkLoadAuth:
                  // With permissions shown under users, the rows are keyed by grantee and grantee
                  // type, so they group by user. Otherwise they group by workload name and leave
                  // the type slot out.
                  arFields = m_bPermissionsUnderUsers ? new string[] { null, null, @"wla.grantee", @"wla.granteetype" } : new string[] { null, null, @"workloadname" };
                  break;


                case QueryInd.WorkLoad:
                  arFields = new string[] { null, null, @"wl.workloadname" };
                  break;

                case QueryInd.Threshold:
                  arFields = new string[] { null, null, @"T.THRESHOLDNAME" };
                  break;

                case QueryInd.ServiceClass:
                  // The parent service class name fills both the schema and the container slot, so
                  // subclasses sort under their parent.
                  arFields = new string[] { @"S.PARENTSERVICECLASSNAME", @"S.PARENTSERVICECLASSNAME", @"S.SERVICECLASSNAME" };
                  break;

                // Both case labels share one mapping. Work actions therefore sort and filter under
                // the action set they belong to.
                case QueryInd.WorkActionSets:
                case QueryInd.WorkAction:
                  arFields = new string[] { null, null, @"W.ACTIONSETNAME" };
                  break;

                // A work class set, its classes and their attributes all key on
                // T.WORKCLASSSETNAME, so the whole set travels as one unit.
                case QueryInd.WorkClassSet:
                case QueryInd.WorkClass:
                case QueryInd.WorkClassAttribute:
                  arFields = new string[] { null, null, @"T.WORKCLASSSETNAME" };
                  break;

                case QueryInd.StorageGroups:
                  // Storage groups use the '!' literal as their type on both server kinds, so the
                  // type value matches across LUW and z/OS.
                  arFields = new string[] {null, null, @"s.sgname", @"'!'"};
                  break;

                case QueryInd.Variables:
                  // Module-qualified variables exist from V9_7, so only then does the module name
                  // fill the container slot. Before that the container is null and the key is
                  // schema plus name only.
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"V.VARSCHEMA", @"V.VARMODULENAME", @"V.VARNAME", @"'C'"};
                  else
                    arFields = new string[] {@"V.VARSCHEMA", null, @"V.VARNAME", @"'C'"};
                  break;

                // Follows the same V9_7 module rule as Variables. The type slot reads dt.metatype
                // from each row instead of a fixed literal, so the type can differ from row to
                // row.
                case QueryInd.Datatypes:
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"dt.typeschema", @"dt.typemodulename", @"dt.typename", @"dt.metatype"};
                  else
                    arFields = new string[] {@"dt.typeschema", null, @"dt.typename", @"dt.metatype"};
                  break;

                // The type slot is null, but the array still has four elements so the module
                // position stays at index 1.
                case QueryInd.CursorTypes:
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"T.TYPESCHEMA", @"T.TYPEMODULENAME", @"T.TYPENAME", null};
                  else
                    arFields = new string[] {@"T.TYPESCHEMA", null, @"T.TYPENAME", null};
                  break;

                // Row types use the same V9_7 module rule and null type as cursor types.
                case QueryInd.RowTypes:
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"T.TYPESCHEMA", @"T.TYPEMODULENAME", @"T.TYPENAME", null};
                  else
                    arFields = new string[] {@"T.TYPESCHEMA", null, @"T.TYPENAME", null};
                  break;

                // Field rows are keyed by the row type that owns them, read through the F alias.
                // The module slot is only filled from V9_7.
                case QueryInd.RowTypeFields:
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"F.TYPESCHEMA", @"F.TYPEMODULENAME", @"F.TYPENAME", null};
                  else
                    arFields = new string[] {@"F.TYPESCHEMA", null, @"F.TYPENAME", null};
                  break;

                // Attribute rows key on their owning type with the fixed 'R' literal, and there is
                // no module slot at any version.
                case QueryInd.DatatypesAttrs:
                  arFields = new string[] {@"atr.typeschema", null, @"atr.typename", @"'R'"};
                  break;

                case QueryInd.Aliases:
                  // These columns are unqualified, so the alias query must expose tabschema,
                  // alias_type, tabname and type without a table prefix.
                  arFields = new string[] {@"tabschema", @"alias_type", @"tabname", @"type"};
                  break;

                // Nicknames, Tables, TableSources and Views all map to the t.tabschema, t.tabname,
                // t.type layout. Rows from these queries therefore produce comparable keys.
                case QueryInd.Nicknames:
                  arFields = new string[] {@"t.tabschema", null, @"t.tabname", @"t.type"};
                  break;

                case QueryInd.Tables:
                  arFields = new string[] {@"t.tabschema", null, @"t.tabname", @"t.type"};
                  break;

                // The partition queries use the fixed 'T' literal as type instead of reading a
                // type column. They do not need the table row for that slot.
                case QueryInd.TablesPartExpressions:
                  arFields = new string[] {@"dpe.tabschema", null, @"dpe.tabname", @"'T'"};
                  break;

                case QueryInd.TablesParts:
                  arFields = new string[] {@"dp.tabschema", null, @"dp.tabname", @"'T'"};
                  break;

                // Schema and name come from the p alias but the type comes from t.type, so this
                // query must join the table row as well.
                case QueryInd.TablePeriods:
                  arFields = new string[] {@"p.tabschema", null, @"p.tabname", @"t.type"};
                  break;

                case QueryInd.TableSources:
                  arFields = new string[] {@"t.tabschema", null, @"t.tabname", @"t.type"};
                  break;

                case QueryInd.Views:
                  arFields = new string[] {@"t.tabschema", null, @"t.tabname", @"t.type"};
                  break;

                // The key uses specificname, not the routine name, so overloaded routines with the
                // same name stay separate objects. Example: two routines named F with specific
                // names SQL01 and SQL02 get different keys.
                case QueryInd.Routines:
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"r.routineschema", @"r.routinemodulename", @"r.specificname", @"r.routinetype"};
                  else
                    arFields = new string[] {@"r.routineschema", null, @"r.specificname", @"r.routinetype"};
                  break;

                // Methods are keyed by their subject type's schema and name, so all methods of a
                // type group under that type.
                case QueryInd.Methods:
                  arFields = new string[] {@"r.subject_typeschema", null, @"r.subject_typename", @"'R'"};
                  break;

                // The package version fills the container slot, so two versions of the same
                // package are kept as separate objects.
                case QueryInd.Packages:
                  arFields = new string[] {@"ps.pkgschema", @"ps.pkgversion", @"ps.pkgname"};
                  break;

                // Sequences have no container and the type slot is left out.
                case QueryInd.Sequences:
                  arFields = new string[] {@"se.seqschema", null, @"se.seqname"};
                  break;

              // Unqualified column names, so the masks-and-permissions query must expose
              // controlschema and controlname directly.
              case QueryInd.MasksPermissions:
                  arFields = new string[] { @"controlschema", null, @"controlname" };
                  break;

                // Also unqualified, so usagelistschema and usagelistname must resolve without a
                // table prefix.
                case QueryInd.UsageLists:
                  arFields = new string[] {@"usagelistschema", null, @"usagelistname"};
                  break;

                // Modules are keyed by schema and module name, which is the same value the
                // module-member queries below put in their name slot.
                case QueryInd.Modules:
                  arFields = new string[] {@"mo.moduleschema", null, @"mo.modulename"};
                  break;

                case QueryInd.ModuleVariables:
                  // For module members, the module name sits in the object-name slot. Filtering
                  // and sorting therefore happen per module, not per member.
                  arFields = new string[] {@"v.varschema", null, @"v.varmodulename"};
                  break;

                // Follows the same per-module keying as ModuleVariables, with the schema and
                // module name read from each member kind's own alias.
                case QueryInd.ModuleConditions:
                  arFields = new string[] {@"c.condschema", null, @"c.condmodulename"};
                  break;

                case QueryInd.ModuleDatatypes:
                  arFields = new string[] {@"dt.typeschema", null, @"dt.typemodulename"};
                  break;

                case QueryInd.ModuleCursorTypes:
                  arFields = new string[] {@"T.TYPESCHEMA", null, @"T.typemodulename"};
                  break;

                case QueryInd.ModuleRowTypes:
                  arFields = new string[] {@"t.typeschema", null, @"t.typemodulename"};
                  break;

                case QueryInd.ModuleRowTypeFields:
                  arFields = new string[] {@"f.typeschema", null, @"f.typemodulename"};
                  break;

                case QueryInd.ModuleRoutines:
                  arFields = new string[] {@"r.routineschema", null, @"r.routinemodulename"};
                  break;

                case QueryInd.ModuleRoutineParams:
                  // The schema comes from the parameter row but the module name comes from the
                  // routine row, so this query must join both rp and r.
                  arFields = new string[] {@"rp.routineschema", null, @"r.routinemodulename"};
                  break;

                // Federated procedures use the fixed 'P' literal as type, not a type column.
                case QueryInd.ProcFederated:
                  arFields = new string[] {@"r.routineschema", null, @"r.specificname", @"'P'"};
                  break;

                // Follows the same V9_7 module rule as Routines. The type is read from
                // r.routinetype, so the parameter query must join the routine row under alias r.
                case QueryInd.RoutineParams:
                  if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                    arFields = new string[] {@"rp.routineschema", @"rp.routinemodulename", @"rp.specificname", @"r.routinetype"};
                  else
                    arFields = new string[] {@"rp.routineschema", null, @"rp.specificname", @"r.routinetype"};
                  break;

                // Same mapping as Methods, so method parameters key under their subject type.
                case QueryInd.MethodParams:
                  arFields = new string[] {@"r.subject_typeschema", null, @"r.subject_typename", @"'R'"};
                  break;

                // Columns are keyed by their table, not per column, so all columns of one table
                // share one key.
                case QueryInd.Columns:
                  arFields = new string[] {
                                            @"ts.tabschema",
                                            null,
                                            @"ts.tabname",
                                            @"ts.type"
                                          };
                  break;

                // Schema and name come from ce while the type comes from t.type, so the dimensions
                // query must join the table under alias t.
                case QueryInd.Dimensions:
                  arFields = new string[] { @"ce.tabschema", null, @"ce.tabname", @"t.type" };
                  break;

                // Indexes, their XML patterns and their indexed columns all use index schema and
                // name with the fixed 'I' literal. Related rows line up with their index.
                case QueryInd.Indexes:
                  arFields = new string[] {@"i.indschema", null, @"i.indname", @"'I'"};
                  break;

                case QueryInd.IndexXMLPatterns:
                  arFields = new string[] {@"ixp.indschema", null, @"ixp.indname", @"'I'"};
                  break;

                case QueryInd.IndexedColumns:
                  arFields = new string[] {
                                            @"i.indschema",
                                            null,
                                            @"i.indname",
                                            @"'I'"
                                          };
                  break;

                case QueryInd.Keys:
                  // In table mode, constraints are keyed by their owning table: schema, table name
                  // and table type. In standalone mode the table name becomes the container and
                  // the constraint name becomes the object name, with no type.
                  if (GetConstraintsForTables)
                    arFields = new string[]
                    {
                      @"t.tabschema",
                      null,
                      @"t.tabname",
                      @"t.type"
                    };
                  else
                    arFields = new string[]
                    {
                      @"tc.tabschema",
                      @"tc.tabname",
                      @"tc.constname",
                      null
                    };
                  break;

                // Checks use the same two modes as Keys, switched by GetConstraintsForTables, with
                // ch as the standalone alias.
                case QueryInd.Checks:
                  if (GetConstraintsForTables)
                    arFields = new string[] { @"t.tabschema", null, @"t.tabname", @"t.type"};
                  else
                    arFields = new string[] { @"ch.tabschema", @"ch.tabname", @"ch.constname", null };
                  break;

                // Unlike Keys and Checks, this mapping ignores GetConstraintsForTables and always
                // keys by the owning table.
                case QueryInd.Checks_KeySeqs:
                  arFields = new string[] { @"t.tabschema", null, @"t.tabname", @"t.type" };
                  break;

                case QueryInd.FKeys:
                case QueryInd.FKeyColumns:
                  // FKeys and FKeyColumns share one mapping, so foreign keys and their columns
                  // keep the same key order and can be matched row for row.
                  if (GetConstraintsForTables)
                    arFields = new string[]
                    {
                      @"rf.tabschema",
                      null,
                      @"rf.tabname",
                      @"t.type"
                    };
                  else
                    arFields = new string[]
                    {
                      @"rf.tabschema",
                      @"rf.tabname",
                      @"rf.constname",
                      null
                    };
                  break;

                // Triggers use the fixed 'B' literal as type, the same literal the bufferpool
                // queries use.
                case QueryInd.Triggers:
                  arFields = new string[] {
                                            @"tr.trigschema",
                                            null,
                                            @"tr.trigname",
                                            @"'B'"
                                          };
                  break;

                // Index extensions carry the fixed 'X' literal as type.
                case QueryInd.IndexExtensions:
                  arFields = new string[] { @"ie.ieschema", null, @"ie.iename", @"'X'" };
                  break;

                case QueryInd.Transforms:
                  // An empty string literal is the type here, so every transform row has the same
                  // blank type.
                  arFields = new string[] { @"tra.typeschema", null, @"tra.typename", @"''" };
                  break;

                // Unqualified upper-case column names with a null type slot. The query must expose
                // MODULESCHEMA and MODULENAME directly.
                case QueryInd.PlSqlPackage:
                  arFields = new string[] {@"MODULESCHEMA", null, @"MODULENAME", null};
                  break;

                // On LUW, database grants are always keyed by grantee and grantee type, whatever
                // m_bPermissionsUnderUsers holds.
                case QueryInd.DBAuth:
                  arFields = new string[] { null, null, @"dba.grantee", @"dba.granteetype" };
                  break;

                case QueryInd.TBSpaceAuth:
                  // In the two branches below, the object-name slot holds different things.
                  // Grantee rows are grouped per user; tablespace rows are grouped per tablespace,
                  // with the same '*' type literal that the Tablespaces query uses.
                  if(m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"tbs.grantee", @"tbs.granteetype" };
                  else
                    arFields = new string[] { null, null, @"tbs.tbspace", @"'*'" };
                  break;

                // In object mode the array has three elements, so schema grants have no type slot.
                case QueryInd.SchemaAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"sa.grantee", @"sa.granteetype" };
                  else
                    arFields = new string[] { null, null, @"sa.schemaname" };
                  break;

                // In object mode the layout matches the Tables mapping, so a table's grants line
                // up with the table rows.
                case QueryInd.TabAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ta.grantee", @"ta.granteetype" };
                  else
                    arFields = new string[] { @"t.tabschema", null, @"t.tabname", @"t.type" };
                  break;

                // Schema and specific name come from ra but the type comes from rs.routinetype, so
                // the object-mode query must join the routine row as rs.
                case QueryInd.RoutineAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ra.grantee", @"ra.granteetype" };
                  else
                    arFields = new string[] { @"ra.schema", null, @"ra.specificname", @"rs.routinetype" };
                  break;

                // Column grants in object mode are keyed by their table, the same way the Columns
                // query keys column rows.
                case QueryInd.ColAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ca.grantee", @"ca.granteetype" };
                  else
                    arFields = new string[] { @"t.tabschema", null, @"t.tabname", @"t.type" };
                  break;

                // In object mode the layout matches Indexes, including the 'I' literal.
                case QueryInd.IndexAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ia.grantee", @"ia.granteetype" };
                  else
                    arFields = new string[] { @"ia.indschema", null, @"ia.indname", @"'I'" };
                  break;

                // In object mode there is no type slot, which matches the Sequences mapping.
                case QueryInd.SequenceAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"sa.grantee", @"sa.granteetype" };
                  else
                    arFields = new string[] { @"sa.seqschema", null, @"sa.seqname" };
                  break;

                // In object mode the layout matches Packages, including the version in the
                // container slot.
                case QueryInd.PackageAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"pa.grantee", @"pa.granteetype" };
                  else
                    arFields = new string[] { @"ps.pkgschema", @"ps.pkgversion", @"ps.pkgname" };
                  break;

                // In object mode the layout matches SecurityLabels, policy name plus label name.
                case QueryInd.SecurityLabelAccess:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"sla.grantee", @"sla.granteetype" };
                  else
                    arFields = new string[] { @"sp.secpolicyname", null, @"sl.seclabelname" };
                  break;

                // In object mode roles are keyed by name alone, with no type slot.
                case QueryInd.RoleAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"r.grantee", @"r.granteetype" };
                  else
                    arFields = new string[] { null, null, @"r.rolename" };
                  break;

                case QueryInd.SetSessionUserAuth:
                  // Trusted-context grants are keyed by trusted id when permissions are shown
                  // under users, and by surrogate authorization id otherwise. Each comes with its
                  // own id type column.
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"trustedid", @"TRUSTEDIDTYPE" };
                  else
                    arFields = new string[] { null, null, @"SURROGATEAUTHID", @"SURROGATEAUTHIDTYPE" };
                  break;

                // In object mode there is no module slot, even on servers where Variables fills
                // it.
                case QueryInd.VariableAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"va.grantee", @"va.granteetype" };
                  else
                    arFields = new string[] { @"va.varschema", null, @"va.varname"};
                  break;

                // The server name fills the schema slot and the authorization id is the name, so
                // user options group per server.
                case QueryInd.UserOptions:
                  arFields = new string[] {@"uo.servername", null, @"uo.authid"};
                  break;

                // Option queries for servers, function mappings and wrappers key on the owning
                // object's name only.
                case QueryInd.RServerOptions:
                  arFields = new string[] { null, null, @"so.servername"};
                  break;

                case QueryInd.FnMappingOptions:
                  arFields = new string[] {null, null, @"fmo.function_mapping"};
                  break;

                case QueryInd.WrapOptions:
                  arFields = new string[] {null, null, @"wo.wrapname"};
                  break;

                // Table options use the Tables layout, so options sort with their table.
                case QueryInd.TabOptions:
											arFields = new string[] { @"t.tabschema", null, @"t.tabname", @"t.type"};
										break;
              // Index options use the Indexes layout with the 'I' literal.
              case QueryInd.IndexOptions:
                arFields = new string[] { @"io.indschema", null, @"io.indname", @"'I'" };
                break;

                // Procedure options and parameter options use the procedure schema and name with
                // the fixed 'P' literal.
                case QueryInd.ProcOptions:
                  arFields = new string[] {@"po.procschema", null, @"po.procname", @"'P'"};
                  break;

                // Column options are keyed by their table, the same way the Columns query keys
                // column rows.
                case QueryInd.ColOptions:
                  arFields = new string[] {
                                            @"t.tabschema",
                                            null,
                                            @"t.tabname",
                                            @"t.type"
                                          };
                  break;

                case QueryInd.ProcParmOptions:
                  arFields = new string[] {
                                            @"ppo.procschema",
                                            null,
                                            @"ppo.procname",
                                            @"'P'"
                                          };
                  break;
                // No mapping for this query on LUW, so ClausePattern receives null.
                default:
                  arFields = null;
                  break;
              }
              // Ends the LUW case so control does not reach the z/OS mappings.
              break;

            // On z/OS the owner is taken from creator, tbcreator, tbowner or schema columns, and
            // grant rows never read a grantee-type column.
            case DBInd.ZOS:
              switch (indQuery)
              {
                // Roles and trusted contexts both read r.name, while their attributes and users
                // read c.name. The query text decides which table each alias means.
                case QueryInd.Roles:
                  arFields = new string[] { null, null, @"r.name" };
                  break;
                case QueryInd.TrustedContexts:
                  arFields = new string[] { null, null, @"r.name" };
                  break;
                case QueryInd.AttributesOfTrustedContexts:
                  arFields = new string[] { null, null, @"c.name" };
                  break;
                case QueryInd.UsersOfTrustedContexts:
                  arFields = new string[] { null, null, @"c.name" };
                  break;
                case QueryInd.StorageGroups:
                  arFields = new string[] {null, null, @"sg.name", @"'!'"};
                  break;
								// Database sets have a name only, with no schema and no type slot.
								case QueryInd.DatabaseSets:
                  arFields = new string[] {null, null, @"d.name"};
                  break;

								case QueryInd.Tablespaces:
										// On z/OS, implicit tablespaces are keyed like their
										// owning table (creator, name, type), not by database and
										// tablespace name. This lets them line up with the table
										// that created them.
										if (indType == SQLObject.IMPLICIT_TABLESPACE)
											arFields = new string[] {@"t.creator", null, @"t.name", @"t.type"};
										else
											arFields = new string[] {@"ts.dbname", null, @"ts.name", @"'*'"};
										break;

								// Follows the same implicit-tablespace rule as Tablespaces.
								// Explicit parts take their key from tp.dbname and tp.tsname.
								case QueryInd.TablespaceParts:
										if (indType == SQLObject.IMPLICIT_TABLESPACE)
											arFields = new string[] {@"t.creator", null, @"t.name", @"t.type"};
										else
											arFields = new string[] {@"tp.dbname", null, @"tp.tsname", @"'*'"};
										break;

								// Plans and their package lists, DBRMs and environments all key on
								// the plan name, so related rows group under their plan.
								case QueryInd.Plans:
                  arFields = new string[] {null, null, @"p.name"};
                  break;

                case QueryInd.PlansPkList:
                  arFields = new string[] { null, null, @"pl.planname"};
                  break;

                case QueryInd.PlansDBRMs:
                  arFields = new string[] { null, null, @"dbrm.plname" };
                  break;

                case QueryInd.PlansEnvironments:
                  arFields = new string[] { null, null, @"pls.name" };
                  break;

                case QueryInd.Packages:
                  // When container contents are included, packages collapse to their collection id
                  // with type 'C', so filtering works per collection. Otherwise each package is
                  // keyed by collection, version and name.
                  arFields = bIncludeContainersContent ?
                    new string[] {null, null, @"pk.collid", @"'C'"} :
                    new string[] {
                                   @"pk.collid",
                                   @"pk.version",
                                   @"pk.name"
                                 };
                  break;

                // Same mapping as Packages, so package environments follow the same container-mode
                // switch.
                case QueryInd.PackagesEnvironments:
                  arFields = bIncludeContainersContent ?
                    new string[] {null, null, @"pk.collid", @"'C'"} :
                    new string[] {
                                   @"pk.collid",
                                   @"pk.version",
                                   @"pk.name"
                                 };
                  break;

                // Collections are always keyed by collection id with type 'C'. That is the shape
                // Packages takes in container mode, so packages line up with their collection.
                case QueryInd.Collections:
                  arFields = bIncludeContainersContent ?
                    new string[] {null, null, @"c.collid", @"'C'"} :
                    new string[] {null, null, @"c.collid", @"'C'"};
                  break;

                // z/OS data types have no module slot and no version check. The type is still read
                // per row from dt.metatype.
                case QueryInd.Datatypes:
                  arFields = new string[] {@"dt.schema", null, @"dt.name", @"dt.metatype"};
                  break;

                // Unqualified upper-case names, so the alias query must expose CREATOR, NAME and
                // TYPE directly.
                case QueryInd.Aliases:
                  arFields = new string[] {@"CREATOR", null, @"NAME", @"TYPE"};
                  break;

                // Schema and name come from s but the type comes from t.type, so the synonym query
                // must join the base table as t.
                case QueryInd.Synonyms:
                  arFields = new string[] {@"s.creator", null, @"s.name", @"t.type"};
                  break;

                // Tables, table parts and table sources share the t.creator, t.name, t.type
                // layout, so their rows key the same way.
                case QueryInd.Tables:
                  arFields = new string[] {@"t.creator", null, @"t.name", @"t.type"};
                  break;

                case QueryInd.TablesParts:
                  arFields = new string[] {@"t.creator", null, @"t.name", @"t.type"};
                  break;

                case QueryInd.TableSources:
                  arFields = new string[] {@"t.creator", null, @"t.name", @"t.type"};
                  break;

                case QueryInd.Views:
                  arFields = new string[] {@"v.creator", null, @"v.name", @"v.type"};
                  break;

                case QueryInd.Routines:
                  // On z/OS the container-content mode takes priority over the version check. The
                  // routine version fills the container slot only from V9_0.
                  if (bIncludeContainersContent)
                    arFields = new string[] {null, null, @"collid", @"'C'"};
                  else
                    if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                      arFields = new string[] {@"r.schema", @"r.version", @"r.specificname", @"r.routinetype"};
                    else
                      arFields = new string[] {@"r.schema", null, @"r.specificname", @"r.routinetype"};
                  break;

                // Same decision order as Routines, but in the non-container mode the key comes
                // from the package row p. Example: on a V9_0 server without container mode the key
                // is collid, version, name and type.
                case QueryInd.RoutinePackage:
                  if (bIncludeContainersContent)
                    arFields = new string[] {null, null, @"collid", @"'C'"};
                  else
                    if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                      arFields = new string[] {@"p.collid", @"p.version", @"p.name", @"p.Type"};
                    else
									    arFields = new string[] {@"p.collid", null, @"p.name", @"p.Type"};
									break;

								// Routine sources and routine parameters follow exactly the
								// Routines rules, so their keys match the routine rows.
								case QueryInd.RoutineSources:
										if (bIncludeContainersContent)
											arFields = new string[] {null, null, @"collid", @"'C'"};
										else
                    if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                      arFields = new string[] { @"r.schema", @"r.version", @"r.specificname", @"r.routinetype" };
                    else
											arFields = new string[] {@"r.schema", null, @"r.specificname", @"r.routinetype"};
										break;

								case QueryInd.RoutineParams:
										if (bIncludeContainersContent)
											arFields = new string[] {null, null, @"collid", @"'C'"};
										else
                    if (m_iRootManager.ServerFirst.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                      arFields = new string[] { @"r.schema", @"r.version", @"r.specificname", @"r.routinetype" };
                    else
											arFields = new string[] {@"r.schema", null, @"r.specificname", @"r.routinetype"};
										break;

                // Sequences have no container and no type slot.
                case QueryInd.Sequences:
                  arFields = new string[] {@"s.schema", null, @"s.name"};
                  break;

                // Unqualified names, so schema and name must resolve without a prefix in the query
                // text.
                case QueryInd.MasksPermissions:
                  arFields = new string[] { @"schema", null, @"name" };
                  break;

								// Columns and field-procedure columns are keyed by their table,
								// with the type read from t.type.
								case QueryInd.Columns:
										arFields = new string[] {
																					@"t.creator",
																					null,
																					@"t.name",
																					@"t.type"
																				};
										break;

								case QueryInd.ColumnsFldProc:
                  arFields = new string[] {
                                            @"t.creator",
                                            null,
                                            @"t.name",
                                            @"t.type"
                                          };
                  break;

                // Indexes, index parts, XML patterns and indexed columns all use creator and name
                // with the 'I' literal. Related rows match their index.
                case QueryInd.Indexes:
                  arFields = new string[] {@"i.creator", null, @"i.name", @"'I'"};
                  break;

                case QueryInd.IndexParts:
                  arFields = new string[] {@"i.creator", null, @"i.name", @"'I'" };
                  break;

                case QueryInd.IndexXMLPatternsZOS:
                  arFields = new string[] { @"i.creator", null, @"i.name", @"'I'" };
                  break;

                case QueryInd.IndexedColumns:
                  arFields = new string[] {
                                            @"i.creator",
                                            null,
                                            @"i.name",
                                            @"'I'"
                                          };
                  break;

                // In table mode z/OS uses the fixed 'T' literal instead of a type column. In
                // standalone mode the table name is the container, as on LUW.
                case QueryInd.Keys:
                  if (GetConstraintsForTables)
                    arFields = new string[]
                    {
                      @"tc.tbcreator",
                      null,
                      @"tc.tbname",
                      @"'T'"
                    };
                  else
                    arFields = new string[]
                    {
                      @"tc.tbcreator",
                      @"tc.tbname",
                      @"tc.constname",
                      null
                    };
                  break;

                // Table owner comes from ch.tbowner, and in standalone mode the constraint name
                // comes from ch.checkname.
                case QueryInd.Checks:
                  if (GetConstraintsForTables)
                    arFields = new string[] { @"ch.tbowner", null, @"ch.tbname", @"'T'" };
                  else
                    arFields = new string[] { @"ch.tbowner", @"ch.tbname", @"ch.checkname", null };
                  break;

                // FKeys and FKeyColumns share one mapping keyed by the relation from rl. In
                // standalone mode rl.relname is the object name.
                case QueryInd.FKeys:
                case QueryInd.FKeyColumns:
                  if (GetConstraintsForTables)
                    arFields = new string[]
                    {
                      @"rl.creator",
                      null,
                      @"rl.tbname",
                      @"'T'"
                    };
                  else
                    arFields = new string[]
                    {
                      @"rl.creator",
                      @"rl.tbname",
                      @"rl.relname",
                      null
                    };
                  break;

                // In container mode triggers collapse to a collection id with type 'C', the same
                // shape packages use. Otherwise they key by schema and name with the 'B' literal.
                case QueryInd.Triggers:
                  if (bIncludeContainersContent)
                    arFields = new string[] {null, null, @"pk.collid", @"'C'"};
                  else
                    arFields = new string[] {
                                              @"tr.schema",
                                              null,
                                              @"tr.name",
                                              @"'B'"
                                            };
                  break;

								case QueryInd.UserAuth:
										// On z/OS every grantee gets the fixed type 'U', because
										// no grantee-type column is selected.
										arFields = new string[] {null, null, @"ua.grantee", @"'U'"};
										break;

								// Both branches use the fixed 'U' literal. In object mode the name
								// slot holds dba.name instead of the grantee.
								case QueryInd.DBAuth:
                  if (m_bPermissionsUnderUsers)
                  	arFields = new string[] {null, null, @"dba.grantee", @"'U'"};
                  else
                    arFields = new string[] { null, null, @"dba.name", @"'U'" };
                  break;

                // In object mode the array has three elements, so schema grants have no type slot.
                case QueryInd.SchemaAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"sa.grantee", @"'U'" };
                  else
                    arFields = new string[] { null, null, @"sa.schemaname" };
                  break;

                // In object mode the layout matches the z/OS Tables mapping.
                case QueryInd.TabAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ta.grantee", @"'U'" };
                  else
                    arFields = new string[] { @"t.creator", null, @"t.name", @"t.type" };
                  break;

                case QueryInd.RoutineAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ra.grantee", @"'U'" };
                  else
                  {
                    // Object-level routine grants follow the same container rule as Routines, so
                    // grants stay grouped with the collection or routine they belong to.
                    arFields = bIncludeContainersContent ?
                      new string[] { null, null, @"ra.collid", @"'C'" } :
                      new string[] { @"ra.schema", null, @"ra.specificname", @"ra.routinetype" };
                  }
                  break;

                // Column grants in object mode are keyed by their table.
                case QueryInd.ColAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"ca.grantee", @"'U'" };
                  else
                    arFields = new string[] { @"t.creator", null, @"t.name", @"t.type" };
                  break;

                // In object mode the array has three elements, which matches the z/OS Sequences
                // mapping.
                case QueryInd.SequenceAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"sa.grantee", @"'U'" };
                  else
                    arFields = new string[] { @"sa.schema", null, @"sa.name" };
                  break;

                // User mode wins first. Otherwise package grants follow the same container switch
                // as Packages.
                case QueryInd.PackageAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"pka.grantee", @"'U'" };
                  else
                    arFields = bIncludeContainersContent ?
                    new string[] { null, null, @"pk.collid", @"'C'" } :
                    new string[] { @"pk.collid", @"pk.version", @"pk.name" };
                  break;

                // In object mode the type is computed in SQL: an obtype of 'D' is reported as 'T',
                // and any other value is passed through unchanged. Example: obtype 'D' yields 'T',
                // while obtype 'X' stays 'X'.
                case QueryInd.ResAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] { null, null, @"resa.grantee", @"'U'" };
                  else
                    arFields = new string[] { @"resa.qualifier", null, @"resa.name", @"CASE WHEN resa.obtype = 'D' THEN 'T' ELSE resa.obtype END" };
                  break;

                // In object mode plan grants key on the plan name alone, with no type slot.
                case QueryInd.PlanAuth:
                  if (m_bPermissionsUnderUsers)
                    arFields = new string[] {null, null, @"pla.grantee", @"'U'"};
                  else
                    arFields = new string[] {null, null, @"pla.name"};
                  break;
                  
                // No mapping for this query on z/OS, so ClausePattern receives null.
                default:
                  arFields = null;
                  break;
              }
              break;
            default:
              // Only LUW and z/OS servers have mappings. Any other DBInd fails here, and the
              // message names the query kind, not the server kind.
              throw new ApplicationException("Unassigned QueryInd:" + indQuery.ToString());
          }

        // arFields is null for any query kind not listed under its server kind, and ClausePattern
        // receives that null as is. Otherwise the slots are, in order: schema, container, object
        // name and object type. Three-element arrays leave the type slot out.
        ClausePattern Result = new ClausePattern(arFields);

        // A new ClausePattern is built on every call; nothing here is cached between calls.
        return Result;
      }
    }
    #endregion
  }
}
