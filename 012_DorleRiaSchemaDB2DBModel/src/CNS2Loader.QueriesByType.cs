/*
 * Works out, for one catalog object type and one planned script action, the ordered list of
 * catalog queries to run, using one switch for the mainframe catalog and another for
 * Linux/Unix/Windows. Three shared flags steer every branch: m_bCatchPermissions decides whether
 * authorization queries are wanted at all, m_bPermissionsUnderUsers decides whether they come from
 * the user and role branches or from each object's branch, and m_bCatchPackages gates plans and
 * packages. Container and dependent types reuse other branches, either by calling the same method
 * recursively or by jumping into the shared constraint case with goto. Each call returns its own
 * fresh list, which the caller merges.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using Quest.Data.DB2;
using DorleRia.General.Sys;

using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {
        public partial class LimitationsGenerator
        {
            /// <summary>
            /// Builds the ordered list of catalog queries needed to load objects of indType on the
            /// current platform for the planned script action. The result is always a new list and
            /// is empty for any type the platform's switch does not handle, or when a gate such as
            /// m_bCatchPackages is off. Duplicates are possible: recursion, the shared constraint
            /// branch and the permission lists can all add the same query twice, so callers must
            /// tolerate repeated entries.
            /// </summary>
            protected List<QueryInd> GetQueries(ScriptActionInd indAction, SQLObject indType, bool bIncludeContainersContent)
            {
                // Each call, including every recursive one, builds its own list, and recursive
                // results are merged with AddRange. The final order follows the order of the calls
                // and additions below, and the list is never sorted or de-duplicated.
                List<QueryInd> lInd = new List<QueryInd>();

                // Mainframe (ZOS) and Linux/Unix/Windows use separate switches because the
                // catalogs differ. A type present in both, such as TABLES or ROLES, can need a
                // different set of queries on each side.
                if (m_indDB == DBInd.ZOS)
                {
                    // This switch is taken only when m_indDB equals DBInd.ZOS, and every other
                    // DBInd value falls to the second switch. Types with no case here, such as
                    // BUFFERPOOLS or MODULES, leave the list empty.
                    switch (indType)
                    {
                        // Storage groups keep their permission query even when dropping, because
                        // the ResAuth condition sits outside any action check. With permissions on
                        // and not under users, a drop still yields StorageGroups then ResAuth.
                        case SQLObject.STOGROUPS: //STOGROUP
                            lInd.Add(QueryInd.StorageGroups);
                            // Object-level permission queries are added only when permissions are
                            // collected and are not gathered under users. When
                            // m_bPermissionsUnderUsers is true, the same Auth queries come instead
                            // from the user and role branches, so each authorization is loaded in
                            // one place only.
                            if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                lInd.Add(QueryInd.ResAuth);
                            break;
                        // Database sets have the same shape as storage groups: the main query,
                        // plus DBAuth for any action, including dropping, when permissions are
                        // collected per object.
                        case SQLObject.DATABASE_SETS: //DBASE
                            lInd.Add(QueryInd.DatabaseSets);
                            if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                lInd.Add(QueryInd.DBAuth);
                            break;
                        // Example: creating with permissions on and not under users gives
                        // Tablespaces, TablespaceParts, ResAuth, DatasetsTemplates in that order,
                        // while dropping gives only Tablespaces. The TABLES case below reuses this
                        // case when altering and when dropping.
                        case SQLObject.TABLESPACES: //TABLESPACE
                            lInd.Add(QueryInd.Tablespaces);
                            // Dropping needs only the object's identity from its main query.
                            // Detail queries (parts, columns, options, permissions) are skipped to
                            // save round trips, a pattern repeated throughout both switches.
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.TablespaceParts);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.ResAuth);

                                // DatasetsTemplates is also in the TABLES detail list, so a table
                                // alter, which appends this tablespace list, carries it twice.
                                lInd.Add(QueryInd.DatasetsTemplates);
                            }
                            break;
                        // On the mainframe, users are loaded from UserAuth. When permissions are
                        // attached to users, every authorization catalog is loaded here, so object
                        // branches must not also add them, or each grant would be loaded twice.
                        case SQLObject.Usersids: //GRANTOR
                            // UserAuth is added for any action and whatever the permission flags,
                            // because it is the main query for this type. Only the twelve
                            // authorization queries depend on the flags.
                            lInd.Add(QueryInd.UserAuth);
                            // This condition mirrors the per-object checks that require
                            // m_bPermissionsUnderUsers to be false. With m_bCatchPermissions on,
                            // each Auth query therefore comes either from a user or role list or
                            // from the object branches, never from both sides. With
                            // m_bCatchPermissions off, neither side adds anything.
                            if (m_bPermissionsUnderUsers == true && m_bCatchPermissions == true)
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.SchemaAuth,
                                        QueryInd.DBAuth,
                                        QueryInd.TabAuth, 
                                        QueryInd.TBSpaceAuth, 
                                        QueryInd.IndexAuth, 
                                        QueryInd.RoutineAuth, 
                                        QueryInd.ColAuth, 
                                        QueryInd.SequenceAuth, 
                                        QueryInd.PackageAuth, 
                                        QueryInd.PlanAuth,
                                        QueryInd.ResAuth,
                                        QueryInd.SetSessionUserAuth
                                    }
                                );
                            break;
                        // Audit policies need a single query, the same for every action and
                        // unaffected by the permission flags. The other platform's case is
                        // identical.
                        case SQLObject.AUDITPOLICIES://AUDIT policy
                            lInd.AddRange(
                                new List<QueryInd>
                                    {
                                        QueryInd.AuditPolicies
                                    }
                                );
                            break;
                        // Example: with both permission flags true and any action, including
                        // dropping, the result is Roles followed by eleven Auth queries, twelve
                        // entries in all. UserAuth is among them, so a role load also reads
                        // UserAuth.
                        case SQLObject.ROLES: //ROL
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.Roles,
                                }
                            );
                            // Unlike the other platform, this permission list is added even when
                            // dropping, and no Auth query is added when permissions are not under
                            // users.
                            if (m_bPermissionsUnderUsers == true && m_bCatchPermissions == true)
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.RoleAuth, 
                                        QueryInd.UserAuth,
                                        QueryInd.DBAuth,
                                        QueryInd.SchemaAuth, 
                                        QueryInd.TabAuth, 
                                        QueryInd.SequenceAuth, 
                                        QueryInd.RoutineAuth, 
                                        QueryInd.ResAuth, 
                                        QueryInd.PlanAuth,
                                        QueryInd.PackageAuth,
                                        QueryInd.ColAuth
                                    }
                                ); 
                            break;
                        // Trusted contexts load the same three queries on both platforms. Their
                        // attributes and users are skipped when dropping.
                        case SQLObject.TRUSTEDCONTEXTS:// TRUSTED CONTEXT
                            lInd.AddRange(new List<QueryInd> { QueryInd.TrustedContexts });
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.AddRange(new List<QueryInd> {QueryInd.AttributesOfTrustedContexts, QueryInd.UsersOfTrustedContexts});
                            break;
                        case SQLObject.SCHEMAS: //SCHEMA
                            // On the mainframe, schemas have no catalog query of their own here.
                            // With permissions off, or gathered under users, this branch yields an
                            // empty list.
                            if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                lInd.Add(QueryInd.SchemaAuth);
                            break;
                        // Example: creating with packages on and permissions collected per object
                        // gives Plans, PlansPkList, PlansDBRMs, PlansEnvironments, PlanAuth, five
                        // entries. Dropping with packages on gives just Plans.
                        case SQLObject.PLAN://PLAN
                            // Plans and packages are loaded only when package collection is on;
                            // otherwise the list stays empty for every action, including dropping.
                            if (m_bCatchPackages)
                            {
                                lInd.Add(QueryInd.Plans);
                                if (indAction != ScriptActionInd.Dropping)
                                {
                                    lInd.AddRange(
                                        new List <QueryInd>
                                        {
                                            QueryInd.PlansPkList,
                                            QueryInd.PlansDBRMs,
                                            QueryInd.PlansEnvironments
                                        }
                                    );
                                    if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                        lInd.Add(QueryInd.PlanAuth);
                                }
                            }
                            break;
                        // Mainframe packages mirror plans. They are gated by m_bCatchPackages, and
                        // once enabled the main query is always added. PackagesEnvironments and,
                        // per object, PackageAuth are added only when not dropping. Example:
                        // altering with permissions per object gives Packages,
                        // PackagesEnvironments, PackageAuth.
                        case SQLObject.PACKAGES: //PACKAGE
                            if (m_bCatchPackages)
                            {
                                lInd.Add(QueryInd.Packages);
                                if (indAction != ScriptActionInd.Dropping)
                                {
                                    lInd.Add(QueryInd.PackagesEnvironments);
                                    if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                        lInd.Add(QueryInd.PackageAuth);
                                }
                            }
                            break;
                        case SQLObject.COLLECTIONS:
                            // With bIncludeContainersContent, a collection expands into itself
                            // plus the routines, packages and triggers it contains. The recursive
                            // calls pass false, so COLLECTIONS recurses exactly one level and
                            // takes the else branch the second time. Without that false flag the
                            // recursion would never end. For example, with package collection off,
                            // the PACKAGES call adds nothing, and the result is only the
                            // collection and routine queries plus triggers.
                            if (bIncludeContainersContent)
                            {
                                // indType is COLLECTIONS here, and passing it with false lands in
                                // the else branch below. The collection's own queries therefore
                                // come first in the merged list.
                                lInd.AddRange(GetQueries(indAction, indType, false));
                                lInd.AddRange(GetQueries(indAction, SQLObject.FUNCTIONS, false));
                                // FUNCTIONS and STORPROCS share one case, so these two calls add
                                // the identical Routines block twice. Example: creating with
                                // packages on and permissions per object gives Collections,
                                // ResAuth, then five routine queries, the same five again, then
                                // Packages, PackagesEnvironments, PackageAuth, then Triggers:
                                // sixteen entries.
                                lInd.AddRange(GetQueries(indAction, SQLObject.STORPROCS	, false));
                                lInd.AddRange(GetQueries(indAction, SQLObject.PACKAGES		, false));
                                // The TRIGGERS case adds only Triggers, whatever the action, so
                                // Triggers is always the last entry of an expanded collection.
                                lInd.AddRange(GetQueries(indAction, SQLObject.TRIGGERS, false));
                            }
                            else
                            {
                                // Without container expansion, a collection is just its catalog
                                // query plus, per object, ResAuth, for any action including
                                // dropping.
                                lInd.Add(QueryInd.Collections);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.ResAuth);
                            }
                            break;
                        // Mainframe types read the Datatypes query. Their per-object ResAuth is
                        // skipped when dropping, unlike storage groups and collections, where it
                        // is kept.
                        case SQLObject.TYPES:
                            lInd.Add(QueryInd.Datatypes);
                            if (indAction != ScriptActionInd.Dropping &&
                                m_bPermissionsUnderUsers == false && 
                                m_bCatchPermissions == true)
                                lInd.Add(QueryInd.ResAuth);
                            break;
                        // Example: altering with permissions per object and
                        // GetConstraintsForTables set gives Tables, five detail queries, TabAuth,
                        // ColAuth, then Tablespaces, TablespaceParts, ResAuth, DatasetsTemplates
                        // from the recursive call, then Checks, Keys, FKeys, FKeyColumns from the
                        // constraint case: sixteen entries.
                        case SQLObject.TABLES:
                            lInd.Add(QueryInd.Tables);
                            // When dropping, the else branch asks for the tablespace queries as
                            // Creation, not Dropping, so the full tablespace detail set is loaded.
                            // Example: dropping with permissions per object gives Tables,
                            // Tablespaces, TablespaceParts, ResAuth, DatasetsTemplates, and no
                            // constraint queries, because the goto sits inside this block.
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.TablesParts,
                                        QueryInd.TableSources,
                                        QueryInd.Columns,
                                        QueryInd.ColumnsFldProc,
                                        QueryInd.DatasetsTemplates,
                                    }
                                );
                                // TabAuth and ColAuth come as a pair, and VIEWS adds the same
                                // pair. Loading tables and views in one run therefore reads both
                                // queries twice.
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.TabAuth, 
                                            QueryInd.ColAuth
                                        }
                                    );
                                // Altering a table on the mainframe may require changes to its
                                // tablespace, so the tablespace queries for the same action are
                                // appended after the table's own queries.
                                if (indAction == ScriptActionInd.Altering)
                                    lInd.AddRange(GetQueries(indAction, SQLObject.TABLESPACES, false));
                                // goto case jumps into the shared constraint branch, appending the
                                // four constraint queries after the table queries. It is reached
                                // only when not dropping. The final break of this case is then
                                // skipped, which is legal because the target case ends with its
                                // own break.
                                if (GetConstraintsForTables)
                                    goto case SQLObject.CNSTS;
                            }
                            else 
                                lInd.AddRange(GetQueries(ScriptActionInd.Creation, SQLObject.TABLESPACES, false));
                            break;
                        // Mainframe views read Views, the shared Columns query and, per object,
                        // the same TabAuth and ColAuth pair that tables use. Dropping keeps only
                        // Views.
                        case SQLObject.VIEWS:
                            lInd.Add(QueryInd.Views);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.Columns);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.TabAuth, 
                                            QueryInd.ColAuth
                                        }
                                    );
                            }
                            break;
                        // Aliases and synonyms take one query each for every action, with no
                        // permission queries. The other platform's ALIASES case also adds options
                        // and TabAuth.
                        case SQLObject.ALIASES:
                            lInd.Add(QueryInd.Aliases);
                            break;
                        case SQLObject.SYNONYMS:
                            lInd.Add(QueryInd.Synonyms);
                            break;
                        // Example: creating with permissions per object gives Sequences,
                        // SequenceAuth. Dropping, or collecting permissions under users, gives
                        // Sequences alone.
                        case SQLObject.SEQUENCES:
                            lInd.Add(QueryInd.Sequences);
                            if (indAction != ScriptActionInd.Dropping &&
                                m_bPermissionsUnderUsers == false &&
                                m_bCatchPermissions == true)
                                lInd.Add(QueryInd.SequenceAuth);
                            break;
                        case SQLObject.FUNCTIONS:
                        case SQLObject.STORPROCS:
                            // Functions and stored procedures share the Routines catalog on the
                            // mainframe, so both types yield the same query list.
                            lInd.Add(QueryInd.Routines);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                // RoutinePackage is added whatever the value of m_bCatchPackages,
                                // unlike the PLAN and PACKAGES cases, which add nothing when that
                                // flag is off.
                                lInd.Add(QueryInd.RoutineSources);
                                lInd.Add(QueryInd.RoutinePackage);
                                lInd.Add(QueryInd.RoutineParams);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.RoutineAuth);
                            }
                            break;
                        // Mainframe indexes get no IndexAuth in this case. On this platform,
                        // IndexAuth enters only through the user list, when permissions are under
                        // users.
                        case SQLObject.INDEXES:
                            lInd.Add(QueryInd.Indexes);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.IndexParts);
                                // The mainframe uses its own XML index pattern query,
                                // IndexXMLPatternsZOS. The other platform uses IndexXMLPatterns.
                                lInd.Add(QueryInd.IndexXMLPatternsZOS);
                                lInd.Add(QueryInd.IndexedColumns);
                            }
                            break;
                        // Triggers load one query for every action, the same on both platforms.
                        case SQLObject.TRIGGERS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.Triggers });
                            break;
                        case SQLObject.MASKS: //Data Masking
                        // Masks and permissions (row and column access control) are read from one
                        // combined query for both types.
                        case SQLObject.PERMISSIONS: //Data Masking
                            lInd.AddRange(new List<QueryInd> { QueryInd.MasksPermissions });
                            break;
                        case SQLObject.CHECKS:// CHECK CONSTRAINT
                        case SQLObject.PKCNSTS:// PRIMARY KEY CONSTRAINT
                        case SQLObject.FKCNSTS:// FOREIGN KEY CONSTRAINT
                        case SQLObject.CNSTS:// CONSTRAINT
                            // All constraint kinds load the full set of check, key, foreign key
                            // and foreign key column queries, whichever single kind was asked for.
                            // The goto from TABLES or NICKNAMES lands here as well.
                            lInd.AddRange(new List<QueryInd> { QueryInd.Checks, QueryInd.Keys, QueryInd.FKeys, QueryInd.FKeyColumns });
                            break;
                    }
                }
                else
                {
                    // This second switch handles every non-ZOS value of m_indDB. Types known only
                    // to the mainframe switch, such as PLAN, COLLECTIONS, DATABASE_SETS or
                    // Usersids, have no case here and return an empty list.
                    switch (indType)
                    {
                        // Partition groups need only their catalog query, for every action.
                        case SQLObject.PARTITION_GROUP:
                            lInd.Add(QueryInd.DBPartitionGroups);
                            break;
                        case SQLObject.BUFFERPOOLS: // BUFFER POOL
                            lInd.Add(QueryInd.Bufferpools);
                            //the total memory for bufferpool conssits of :
                            //sum(pageCount * pageSize) from syscat.bufferpooldbpartitions
                            //and spacemappages (pagecount*pagesize*numnodes) from syscat.bufferpools
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.Add(QueryInd.BufferpoolsDbPartitions);
                            break;
                        // Example: creating with permissions per object gives Tablespaces, the
                        // five snapshot and part queries, TBSpaceAuth, Databases: eight entries.
                        // Dropping gives only Tablespaces.
                        case SQLObject.TABLESPACES: //TABLESPACE
                            lInd.Add(QueryInd.Tablespaces);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                // The order matters here: Exists_SNAP_GET_functions comes before
                                // the Snap_Get queries, and the partition numbers come before the
                                // per-partition snapshot. The loader works through the list in
                                // sequence.
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.Exists_SNAP_GET_functions,
                                        QueryInd.Spaces_DbPartitionNums,
                                        QueryInd.Snap_Get_Tbsp,
                                        QueryInd.Snap_Get_Tbsp_Part,
                                        QueryInd.TablespaceParts,
                                    }
                                );
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.TBSpaceAuth);
                                // The Databases query is appended after tablespace permissions, so
                                // every non-drop tablespace load also reads database data.
                                lInd.Add(QueryInd.Databases);
                            }
                            break;
                        // RESTRICTIONS reads RServers and, unless dropping, RServerOptions.
                        // REMOTESVRS below reads Wrappers and WrapOptions in the same two-step
                        // way.
                        case SQLObject.RESTRICTIONS: //Servers and Wrappers restrictions 
                            lInd.Add(QueryInd.RServers);
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.Add(QueryInd.RServerOptions);
                            break;
                        case SQLObject.REMOTESVRS: //SERVER
                            lInd.Add(QueryInd.Wrappers);
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.Add(QueryInd.WrapOptions);
                            break;
                        case SQLObject.AUTHIDS: //Users
                        // On Linux/Unix/Windows, users and grantors both start from DBAuth. When
                        // permissions are under users, every object-level authorization is
                        // attached here. This list adds security label, role, workload and
                        // variable permissions, which the mainframe list does not have.
                        case SQLObject.GRANTORIDS:
                            // DBAuth is added for any action and whatever the flags, as the main
                            // query for both user types. It is also the per-object permission
                            // query of DATABASES, which adds it only when permissions are not
                            // under users.
                            lInd.Add(QueryInd.DBAuth);
                            // With both flags true, the list grows by thirteen Auth queries,
                            // fourteen entries counting DBAuth. With permissions off, or collected
                            // per object, it stays at DBAuth alone.
                            if (m_bPermissionsUnderUsers == true && m_bCatchPermissions == true)
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.SchemaAuth,
                                        QueryInd.TabAuth, 
                                        QueryInd.TBSpaceAuth, 
                                        QueryInd.RoutineAuth, 
                                        QueryInd.ColAuth, 
                                        QueryInd.IndexAuth, 
                                        QueryInd.SequenceAuth, 
                                        QueryInd.PackageAuth,
                                        
                                        QueryInd.SecurityLabelAccess,
                                        QueryInd.RoleAuth,
                                        QueryInd.SetSessionUserAuth,
                                        QueryInd.WorkLoadAuth,
                                        QueryInd.VariableAuth,
                                    }
                                );
                            break;

                        // User options and type mappings each read a single query, with no
                        // dependence on the action or the permission flags.
                        case SQLObject.USEROPTIONS: //DB2 User Option
                            lInd.Add(QueryInd.UserOptions);
                            break;
                        case SQLObject.TYPEMAPPINGS: //Type Mapping
                            lInd.Add(QueryInd.TypeMappings);
                            break;
                        // Function mappings skip their options query when dropping, the same
                        // pattern as servers and wrappers.
                        case SQLObject.FUNCTIONMAPPINGS: //Function Mapping
                            lInd.Add(QueryInd.FunctionMappings);
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.Add(QueryInd.FnMappingOptions);
                            break;
                        // Example: creating gives EventMonitors, Events, EventTables,
                        // EventTableColumns. Dropping gives EventMonitors only.
                        case SQLObject.EVENTMONITORS: //EVENT MONITOR
                            lInd.AddRange(
                                new List<QueryInd>{
                                    QueryInd.EventMonitors,
                                }
                            );
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.AddRange(
                                    new List<QueryInd>{
                                        QueryInd.Events,
                                        QueryInd.EventTables,
                                        QueryInd.EventTableColumns
                                    }
                                );
                            break;
                        case SQLObject.AUDITPOLICIES://AUDIT policy
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.AuditPolicies,
                                });
                            break;
                        // Example: creating with permissions on and under users gives Roles,
                        // RoleAuth and ten object Auth queries, twelve entries. With permissions
                        // per object it gives Roles, RoleAuth. Compared with the user list, this
                        // list omits SetSessionUserAuth and WorkLoadAuth.
                        case SQLObject.ROLES: //ROL
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.Roles,
                                });
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                // Roles load RoleAuth whenever permissions are collected, whether
                                // or not they are attached to users. The broader object Auth list
                                // is added only when they are under users. Nothing beyond Roles is
                                // added when dropping.
                                if (m_bCatchPermissions)
                                {
                                    lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.RoleAuth
                                        });
                                    if (m_bPermissionsUnderUsers)
                                        lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.SchemaAuth,
                                            QueryInd.TabAuth, 
                                            QueryInd.TBSpaceAuth, 
                                            QueryInd.RoutineAuth, 
                                            QueryInd.ColAuth, 
                                            QueryInd.IndexAuth,
                                            QueryInd.SequenceAuth, 
                                            QueryInd.PackageAuth,
                                            QueryInd.SecurityLabelAccess,
                                            QueryInd.VariableAuth
                                        }
                                    );
                                }
                            }
                            break;
                        // Histogram templates, thresholds and service classes each read a single
                        // query, for every action.
                        case SQLObject.HISTOGRAMTEMPLATES:
                            lInd.AddRange(new List<QueryInd> { QueryInd.HistogramTemplate });
                            break;
                        case SQLObject.THRESHOLD:// THRESHOLD
                            lInd.Add(QueryInd.Threshold);
                            break;

                        case SQLObject.SERVICECLASSES:
                            lInd.AddRange(new List<QueryInd> { QueryInd.ServiceClass });
                            break;
                        case SQLObject.TRUSTEDCONTEXTS:// TRUSTED CONTEXT
                            lInd.AddRange(new List<QueryInd> { QueryInd.TrustedContexts });
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.AddRange(new List<QueryInd> { QueryInd.AttributesOfTrustedContexts, QueryInd.UsersOfTrustedContexts });
                            break;
                        // Unlike the mainframe, schemas here have their own Schemas query, which
                        // is kept when dropping. The per-object SchemaAuth is skipped when
                        // dropping.
                        case SQLObject.SCHEMAS: //SCHEMA
                            lInd.Add(QueryInd.Schemas);
                            if (indAction != ScriptActionInd.Dropping &&
                                m_bPermissionsUnderUsers == false && 
                                m_bCatchPermissions == true)
                                lInd.Add(QueryInd.SchemaAuth);
                            break;
                        // Example: creating gives SecurityLabelComponents,
                        // SecurityLabelComponentElements, while dropping gives the first alone.
                        // POLICIES below has the same two-step shape.
                        case SQLObject.LABELCOMPONENTS:
                            lInd.Add(QueryInd.SecurityLabelComponents);
                            if (indAction != ScriptActionInd.Dropping)
                            lInd.Add(QueryInd.SecurityLabelComponentElements);
                            break;
                        case SQLObject.POLICIES:
                            lInd.Add(QueryInd.SecurityPolicies);
                            if (indAction != ScriptActionInd.Dropping)
                            lInd.Add(QueryInd.SecurityPolicyComponentRules);
                            break;
                        case SQLObject.LABELS:
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.SecurityPoliciesDictionary,
                                    QueryInd.SecurityLabels
                                }
                            );
                            // Labels load the policy dictionary and the labels even when dropping.
                            // Only access permissions depend on the permission settings.
                            if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                lInd.Add(QueryInd.SecurityLabelAccess);
                            break;
                        // Example: creating with permissions per object gives WorkLoad,
                        // WorkLoadConnectParams, WorkLoadAuth, while dropping gives WorkLoad only.
                        // With permissions under users, WorkLoadAuth comes from the user list
                        // instead.
                        case SQLObject.WORKLOADS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.WorkLoad });
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.AddRange(new List<QueryInd> { QueryInd.WorkLoadConnectParams });

                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.WorkLoadAuth);
                            }
                            break;
                        // Work class sets and work action sets take no permission queries. Only
                        // their detail queries depend on the action.
                        case SQLObject.WORKCLASSSETS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.WorkClassSet });
                            if (indAction != ScriptActionInd.Dropping)
                            lInd.AddRange(new List<QueryInd> { QueryInd.WorkClass, QueryInd.WorkClassAttribute });
                            break;
                        case SQLObject.WORKACTIONSETS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.WorkActionSets });
                            if (indAction != ScriptActionInd.Dropping)
                            lInd.AddRange(new List<QueryInd> { QueryInd.WorkAction });
                            break;

                        // Storage groups on this platform read one query for every action and add
                        // no permission query, unlike the mainframe case.
                        case SQLObject.STOGROUPS: //STOGROUP
                            lInd.AddRange(new List<QueryInd> { QueryInd.StorageGroups });
                            break;
                        // VariableAuth follows the usual per-object rule here. When permissions
                        // are under users, it appears in the user and role lists instead.
                        case SQLObject.VARIABLES: //VARIABLE
                            lInd.Add(QueryInd.Variables);
                            if (indAction != ScriptActionInd.Dropping &&
                                m_bPermissionsUnderUsers == false && 
                                m_bCatchPermissions == true)
                                lInd.Add(QueryInd.VariableAuth);
                            break;
                        case SQLObject.TYPES: //DATATYPES
                        // Plain and distinct types need only the Datatypes query. Struct types
                        // below add attributes and methods.
                        case SQLObject.DISTINCT_TYPES:
                            lInd.AddRange(new List<QueryInd> { QueryInd.Datatypes });
                            break;
                        // Cursor types need a single query, for every action.
                        case SQLObject.CURSORTYPES:
                            lInd.Add(QueryInd.CursorTypes);
                            break;
                        // A module loads its main query and, unless dropping, eight detail queries
                        // in a fixed order. No permission query is ever added for modules.
                        case SQLObject.MODULES:
                            lInd.Add(QueryInd.Modules);
                            if (indAction != ScriptActionInd.Dropping)
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.ModuleVariables,
                                    QueryInd.ModuleConditions,
                                    QueryInd.ModuleDatatypes,
                                    QueryInd.ModuleCursorTypes,
                                    QueryInd.ModuleRowTypes,
                                    QueryInd.ModuleRowTypeFields,
                                    QueryInd.ModuleRoutines,
                                    QueryInd.ModuleRoutineParams,
                                }
                            );
                            break;
                        // Row types read RowTypes and, unless dropping, RowTypeFields, with no
                        // permission queries.
                        case SQLObject.ROWTYPES:
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.RowTypes
                                }
                            );
                            if (indAction != ScriptActionInd.Dropping)
                            lInd.Add(QueryInd.RowTypeFields);
                            break;
                        // Struct types share the Datatypes main query with TYPES and
                        // DISTINCT_TYPES. Example: creating gives Datatypes, DatatypesAttrs,
                        // Methods, MethodParams, while dropping gives Datatypes alone.
                        case SQLObject.STRUCT_TYPES: //STRUCT
                            lInd.Add(QueryInd.Datatypes);
                            if (indAction != ScriptActionInd.Dropping)
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.DatatypesAttrs,
                                        QueryInd.Methods,
                                        QueryInd.MethodParams
                                    }
                                );
                            break;
                        // Aliases here add TabOptions and, per object, TabAuth when not dropping,
                        // whereas the mainframe case reads Aliases alone.
                        case SQLObject.ALIASES:
                            lInd.AddRange(
                                new List<QueryInd>
                                {
                                    QueryInd.Aliases,
                                }
                            );
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.TabOptions);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.TabAuth);
                            }
                            break;
                        // Example: creating with permissions per object and
                        // GetConstraintsForTables set gives Nicknames, Columns, TabOptions,
                        // ColOptions, TabAuth, ColAuth, then the four constraint queries: ten
                        // entries. Dropping gives Nicknames only.
                        case SQLObject.NICKNAMES:
                            lInd.Add(QueryInd.Nicknames);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.Columns);
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.TabOptions,
                                        QueryInd.ColOptions
                                    }
                                );
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.TabAuth, 
                                            QueryInd.ColAuth
                                        }
                                    );
                                // A nickname can carry constraints like a table, so it reuses the
                                // shared constraint branch through goto when
                                // GetConstraintsForTables is set.
                                if (GetConstraintsForTables)
                                    goto case SQLObject.CNSTS;
                            }
                            break;
                        // Example: creating with permissions per object and constraints on gives
                        // Tables, nine detail queries, TabAuth, ColAuth and the four constraint
                        // queries: sixteen entries. Unlike the mainframe, no tablespace queries
                        // are appended, and dropping yields Tables alone.
                        case SQLObject.TABLES:
                            lInd.Add(QueryInd.Tables);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                // Checks_KeySeqs is loaded with every non-drop table load, even
                                // when GetConstraintsForTables is off.
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.TablesPartExpressions,
                                        QueryInd.TablesParts,
                                        QueryInd.TableSources,
                                        QueryInd.Columns,
                                        QueryInd.Dimensions,
                                        QueryInd.TabOptions,
                                        QueryInd.ColOptions,
                                        QueryInd.TablePeriods,
                                        QueryInd.Checks_KeySeqs
                                    }
                                );
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.TabAuth, 
                                            QueryInd.ColAuth
                                        }
                                    );
                                if (GetConstraintsForTables)
                                    goto case SQLObject.CNSTS;
                            }
                            break;
                        // Views include Keys among their detail queries. Loading a view alongside
                        // constraints therefore puts Keys in the merged list twice.
                        case SQLObject.VIEWS:
                            lInd.Add(QueryInd.Views);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.Columns,
                                        QueryInd.Keys,
                                        QueryInd.TabOptions,
                                        QueryInd.ColOptions
                                    }
                                );
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.AddRange(
                                        new List<QueryInd>
                                        {
                                            QueryInd.TabAuth, 
                                            QueryInd.ColAuth
                                        }
                                    );
                            }
                            break;
                        // SQL procedures read Routines, RoutineParams and, per object, RoutineAuth
                        // when not dropping. FUNCTIONS and STORPROCS have no case on this
                        // platform, so they return an empty list here.
                        case SQLObject.PROCS: //PROCEDURE
                            lInd.Add(QueryInd.Routines);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.RoutineParams);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.RoutineAuth);
                            }
                            break;
                        // Example: creating with permissions per object gives Routines,
                        // ProcFederated, RoutineParams, ProcOptions, ProcParmOptions, RoutineAuth:
                        // six entries. Dropping gives Routines only.
                        case SQLObject.NSPROCS: //NON-SQL PROCEDURE
                            lInd.Add(QueryInd.Routines);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                // Non-SQL procedures add federated, option and parameter-option
                                // queries on top of the plain procedure set.
                                lInd.Add(QueryInd.ProcFederated);
                                lInd.Add(QueryInd.RoutineParams);
                                lInd.AddRange(
                                    new List<QueryInd>
                                    {
                                        QueryInd.ProcOptions, 
                                        QueryInd.ProcParmOptions
                                    }
                                );
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.RoutineAuth);
                            }
                            break;
                        // Unlike the mainframe, packages here have no environments query. Only the
                        // per-object PackageAuth is added when not dropping, and nothing at all is
                        // added when m_bCatchPackages is off.
                        case SQLObject.PACKAGES: //PACKAGE
                            if (m_bCatchPackages)
                            {
                                lInd.Add(QueryInd.Packages);
                                if (indAction != ScriptActionInd.Dropping &&
                                    m_bPermissionsUnderUsers == false && 
                                    m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.PackageAuth);
                            }
                            break;
                        // Indexes here add a per-object IndexAuth, which the mainframe index case
                        // does not. Example: creating with permissions per object gives Indexes,
                        // IndexXMLPatterns, IndexedColumns, IndexOptions, IndexAuth.
                        case SQLObject.INDEXES:
                            lInd.Add(QueryInd.Indexes);
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                lInd.Add(QueryInd.IndexXMLPatterns);
                                lInd.Add(QueryInd.IndexedColumns);
                                lInd.Add(QueryInd.IndexOptions);
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.Add(QueryInd.IndexAuth);
                            }
                            break;
                        case SQLObject.TRIGGERS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.Triggers });
                            break;
                        // Masks and permissions share the MasksPermissions query on this platform
                        // too, for every action.
                        case SQLObject.MASKS: //Data Masking
                        case SQLObject.PERMISSIONS: //Data Masking
                            lInd.AddRange(new List<QueryInd> { QueryInd.MasksPermissions });
                            break;
                        case SQLObject.SEQUENCES:
                            lInd.AddRange(new List<QueryInd> { QueryInd.Sequences });
                            if (indAction != ScriptActionInd.Dropping &&
                                m_bPermissionsUnderUsers == false && 
                                m_bCatchPermissions == true)
                                lInd.Add(QueryInd.SequenceAuth);
                            break;
                        // Index extensions, transforms, PLSQL_PACKAGE and usage lists read one
                        // query each, with no dependence on the action or the permission flags.
                        case SQLObject.IDXEXTENSIONS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.IndexExtensions });
                            break;
                        case SQLObject.TRANSFORMS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.Transforms });
                            break;
                        case SQLObject.PLSQL_PACKAGE:
                            lInd.Add(QueryInd.PlSqlPackage);
                            break;
                        case SQLObject.USAGELISTS:
                            lInd.AddRange(new List<QueryInd> { QueryInd.UsageLists });
                            break;
                        case SQLObject.CHECKS:// CHECK CONSTRAINT
                        case SQLObject.PKCNSTS:// PRIMARY KEY CONSTRAINT
                        case SQLObject.FKCNSTS:// FOREIGN KEY CONSTRAINT
                        case SQLObject.CNSTS:// CONSTRAINT
                            // These are the same four constraint queries, in the same order, as on
                            // the mainframe. NICKNAMES and TABLES jump here with goto case when
                            // GetConstraintsForTables is set and the action is not dropping.
                            lInd.AddRange(new List<QueryInd> { QueryInd.Checks, QueryInd.Keys, QueryInd.FKeys, QueryInd.FKeyColumns });
                            break;
                        case SQLObject.TABLEPERIODS:
                            // TablePeriods is also in the TABLES detail list, so requesting table
                            // periods together with tables reads it twice.
                            lInd.Add(QueryInd.TablePeriods);
                            break;
                        case SQLObject.DATABASES:
                            // Databases yield nothing at all when dropping. Every other type
                            // always adds at least its main query.
                            if (indAction != ScriptActionInd.Dropping)
                            {
                                // Example: creating with permissions per object gives Databases,
                                // DatabasesPaths, DatabasesTS, DatabasesTSContainers, DBAuth: five
                                // entries. The Databases query alone is also appended by every
                                // non-drop TABLESPACES load, so the two types together read it
                                // twice.
                                lInd.AddRange(new List<QueryInd>
                                    { 
                                        QueryInd.Databases,
                                        QueryInd.DatabasesPaths,
                                        QueryInd.DatabasesTS,
                                        QueryInd.DatabasesTSContainers 
                                    }
                                );
                                if (m_bPermissionsUnderUsers == false && m_bCatchPermissions == true)
                                    lInd.AddRange(new List<QueryInd>
                                    { 
                                        QueryInd.DBAuth
                                    }
                                );
                            }
                            break;
                    }
                }
                // The caller owns the returned list. An unhandled type or a failed gate returns it
                // empty, never null.
                return lInd;
            }
        }
    }
}
