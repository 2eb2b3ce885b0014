/*
 * Works out which DB2 objects a filter selects and prepares them as a migration preview. The
 * constructor builds per-object-type filter queries for UDB and z/OS servers from the server
 * version, and RefineObjectsSubtypes runs those queries against the selection dictionaries.
 * Control flows from AssembleIDsPreview to AssembleIDs to AssembleSelectedIDs. AssembleSelectedIDs
 * builds the selection only when none is cached. The two higher stages rebuild when the stage
 * below rebuilt, when a compared option differs from the value recorded at the last build, or when
 * their cache is null. AssembleIDs widens the selection through a CNS2Loader reference graph
 * cached in m_oRefsTable, and RefreshFilterString clears the caches so the next preview call
 * rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public partial class CNS2FilterComponent
    {
        private partial class FilterProcessor
        {
            /// <summary>
            /// Owning component, read on every call for the selection, the options, the root
            /// manager and the server connection.
            /// </summary>
            private readonly CNS2FilterComponent m_filterComponent;
            /// <summary>
            /// Filter queries for UDB servers, built once in the constructor; CompileQueryFilter
            /// can overwrite their Active flags.
            /// </summary>
            private readonly List<FilterQuery> m_listQueries_UDB;
            /// <summary>
            /// Filter queries for z/OS servers; RefineObjectsSubtypes uses this list for any server
            /// DBType other than UDB.
            /// </summary>
            private readonly List<FilterQuery> m_listQueries_ZOS;

            /// <summary>
            /// Cached reference graph; GetRefsTab builds it only while it is null, and AssembleIDs
            /// nulls it before each dependency rebuild.
            /// </summary>
            private CNS2Loader.ReferenceGraph m_oRefsTable;
            /// <summary>
            /// IncludeStatistic value last applied to the preview, compared by
            /// IncludeStatisticsOptionChanged.
            /// </summary>
            private bool m_bIncludeStatistic;
            /// <summary>
            /// MigrateData value last applied to the preview, compared by MigrateDataOptionChanged.
            /// </summary>
            public bool m_bMigrateData;
            /// <summary>
            /// Dependency kind used for the last full build of m_ilistIDsFull.
            /// </summary>
            public ReferencesKindInd m_indDependenciesKind;

            /// <summary>
            /// Filter string and current schema captured by RefreshFilterString and compared by
            /// FilterStringChanged.
            /// </summary>
            private string m_sFilterString;
            private string m_sCurrentSchema;
            /// <summary>
            /// Selected objects keyed by id; null until AssembleSelectedIDs builds it, and null
            /// again after RefreshFilterString.
            /// </summary>
            public Dictionary<NodeId, INodeMigrationInfo> m_ilistIDsSelected;
            /// <summary>
            /// Selection plus the objects reached through the reference graph, rebuilt by
            /// AssembleIDs.
            /// </summary>
            public Dictionary<NodeId, INodeMigrationInfo> m_ilistIDsFull;
            /// <summary>
            /// Preview list derived from m_ilistIDsFull without Source items, cached between calls.
            /// </summary>
            public IList<INodeMigrationInfo> m_ilistIDsFullPreview;

            /// <summary>
            /// Matches #yyyy-mm-dd# literals; ExplicitCapture keeps only the named date_iso group,
            /// which DateEvaluator wraps in a sysibm.date call.
            /// </summary>
            [NonSerialized]
            private readonly Regex m_regexDate = new Regex(@"#(?<date_iso>\d{4}-\d{2}-\d{2})#", RegexOptions.ExplicitCapture);
            /// <summary>
            /// Matches Between(x, y) where each operand is a #...# or '...' literal, read lazily up
            /// to the first closing delimiter, with exactly a comma and one space between them; the
            /// operands are captured as left and right.
            /// </summary>
            [NonSerialized]
            private readonly Regex m_regexBetween = new Regex(@"Between\(((?<left>(#.*?#)|('.*?'))), ((?<right>(#.*?#)|('.*?')))\)", RegexOptions.ExplicitCapture);
            [NonSerialized]
            private readonly MatchEvaluator m_matchevaluatorBetween = new MatchEvaluator(BetweenEvaluator);
            [NonSerialized]
            private readonly MatchEvaluator m_matchevaluatorDate = new MatchEvaluator(DateEvaluator);

            /// <summary>
            /// Builds both query lists from the first server's version, and list order is the order
            /// RefineObjectsSubtypes runs them. Example: on a 9.5 UDB server, tables use
            /// FilterTables_UDB and routines and types use the pre-9.7 queries. The security and
            /// workload queries are added along with FilterVariables_UDB, while modules and the
            /// 10.0 queries are left out.
            /// </summary>
            public FilterProcessor(CNS2FilterComponent filterComponent)
            {
                m_filterComponent = filterComponent;

                m_listQueries_UDB = new List<FilterQuery>()
                   {
                      new FilterTablespaces_UDB(),
                   };
                CNSVersion dbVersion = (CNSVersion)m_filterComponent.RootManager.ServerFirst.Connection.ServerVersion;
                m_listQueries_UDB.Add(dbVersion >= "9" ? (FilterQuery)new FilterTables_UDB() : new FilterTables_UDB_V8());
                m_listQueries_UDB.Add(dbVersion >= "9.7" ? (FilterQuery)new FilterRoutines_UDB_V97() : new FilterRoutines_UDB());
                m_listQueries_UDB.Add(dbVersion >= "9.7" ? (FilterQuery)new FilterTypes_UDB_V97() : new FilterTypes_UDB());
                m_listQueries_UDB.Add(new FilterTriggers_UDB());
                m_listQueries_UDB.Add(new FilterIndexes_UDB());
                m_listQueries_UDB.Add(new FilterSequences_UDB());
                m_listQueries_UDB.Add(new FilterTransforms_UDB());
                m_listQueries_UDB.Add(new FilterIExtensions_UDB());
                m_listQueries_UDB.Add(new FilterPackages_UDB());
                m_listQueries_UDB.Add(new FilterWrappers_UDB());
                m_listQueries_UDB.Add(new FilterEventMonitors_UDB());
                m_listQueries_UDB.Add(new FilterRemoteServers_UDB());
                m_listQueries_UDB.Add(new FilterUserMappings_UDB());
                m_listQueries_UDB.Add(new FilterBufferpools_UDB());
                m_listQueries_UDB.Add(new FilterTypeMapping_UDB());
                m_listQueries_UDB.Add(new FilterFunctionMapping_UDB());
                m_listQueries_UDB.Add(new FilterDBPartitionGroup_UDB());
                // Security-label and later queries are added only for version 9 and up; each
                // nested block adds the queries of a higher version.
                if (m_filterComponent.RootManager.ServerFirst != null && dbVersion >= "9")
                {
                    m_listQueries_UDB.Add(new FilterSecurityLabelComponents_UDB());
                    m_listQueries_UDB.Add(new FilterSecurityLabels_UDB());
                    m_listQueries_UDB.Add(new FilterSecurityPolicies_UDB());

                    if (dbVersion >= "9.5")
                    {
                        m_listQueries_UDB.Add(dbVersion >= "9.7" ? (FilterQuery)new FilterVariables_UDB_V97() : new FilterVariables_UDB());
                        m_listQueries_UDB.Add(new FilterAuditPolicies_UDB());
                        m_listQueries_UDB.Add(new FilterThresholds_UDB());
                        m_listQueries_UDB.Add(new FilterHistogramTemplates_UDB());
                        m_listQueries_UDB.Add(new FilterWorkloads_UDB());
                        m_listQueries_UDB.Add(new FilterWorkclasSets_UDB());
                        m_listQueries_UDB.Add(new FilterTrustedContexts_UDB());
                        m_listQueries_UDB.Add(new FilterRoles_UDB());
                        m_listQueries_UDB.Add(new FilterWorkActionSets_UDB());
                        m_listQueries_UDB.Add(new FilterServiceClasses_UDB());
                        if (dbVersion >= "9.7")
                        {
                            m_listQueries_UDB.Add(new FilterModules_UDB());
                            if (dbVersion >= "10.0")
                            {
                                m_listQueries_UDB.Add(new FilterMaskRowPermission_UDB_V10());
                                m_listQueries_UDB.Add(new FilterStorageGroup_UDP_V10());
                                m_listQueries_UDB.Add(new FilterUsageList_UDP_V10());
                            }

                        }
                    }

                }

                // The z/OS list starts with thirteen queries, and only the routine query depends
                // on the version.
                m_listQueries_ZOS = new List<FilterQuery>()
                   {
                      new FilterTablespaces_ZOS(), 
                      new FilterTables_ZOS(), 
                      dbVersion >= "9" ? (FilterQuery)new FilterRoutines_ZOS_V9() : new FilterRoutines_ZOS(),
                      new FilterTypes_ZOS(), 
                      new FilterTriggers_ZOS(),
                      new FilterIndexes_ZOS(), 
                      new FilterSequences_ZOS(), 
                      new FilterSynonyms_ZOS(),
                      new FilterSTOGROUP_ZOS(),
                      new FilterDatabaseSet_ZOS(),
                      new FilterCollection_ZOS(),
                      new FilterPackage_ZOS(),
                      new FilterPlan_ZOS()
                   };
                // Roles are added for z/OS servers at 9.0 or later, and masks and row permissions
                // are added from 10.0.
                if (m_filterComponent.RootManager.ServerFirst != null && m_filterComponent.RootManager.ServerFirst.Connection.ServerVersion >= new CNSVersion(9, 0))
                {
                    m_listQueries_ZOS.Add(new FilterRoles_ZOS());

                    if (dbVersion >= "10.0")
                    {
                        m_listQueries_ZOS.Add(new FilterMaskRowPermission_ZOS_V10());
                    }

                }
            }

            /// <summary>
            /// Returns the cached preview, rebuilding it when AssembleIDs rebuilt the full list or
            /// no preview exists. Otherwise only changed IncludeStatistic and MigrateData values
            /// are pushed into the cached items; RunStatistic and MigrateStructure are applied only
            /// on a rebuild.
            /// </summary>
            public IList<INodeMigrationInfo> AssembleIDsPreview()
            {
                // AssembleIDs runs on every call, even with a cached preview, so selection and
                // dependency changes are picked up before anything is returned.
                if (AssembleIDs() || m_ilistIDsFullPreview == null)
                {
                    // Capacity matches the full list; with no full list, an empty preview is
                    // produced.
                    var result = new List<INodeMigrationInfo>(m_ilistIDsFull == null ? 0 : m_ilistIDsFull.Count);
                    DBInd dbType = DBInd.Default;
                    if(m_filterComponent != null)
                    {
                       dbType = m_filterComponent.m_iRootMngr.DBType;
                    }
                    foreach (INodeMigrationInfo pair in (m_ilistIDsFull ?? new Dictionary<NodeId, INodeMigrationInfo>()).Values)
                    {
                        // Source items are left out of the preview.
                        var itemOption = pair.Type != SQLObject.Source ? pair : null;

                        if (itemOption != null)
                        {
                            var processedItem = itemOption;

                            // Statistics and data flags are set only on items that report having
                            // them; other items keep their values.
                            if (m_filterComponent != null && processedItem.HasStatistics)
                            {
                                processedItem.MigrateStatistics = m_filterComponent.IncludeStatistic;
                                processedItem.RunStatistics = m_filterComponent.RunStatistic;
                            }

                            if(m_filterComponent != null && processedItem.HasData)
                            {
                                processedItem.MigrateData = m_filterComponent.MigrateData;
                            }

                           // On z/OS servers, packages and routines get MigrateStructure false and
                           // bypass the component's MigrateStructure setting.
                           if (processedItem.Type == SQLObject.Package || processedItem.Type == SQLObject.Routine)
                           {
                              if (m_filterComponent != null && m_filterComponent.RootManager.DBType == DBInd.zOS)
                              {
                                 processedItem.MigrateStructure = false;
                                 result.Add(processedItem);
                                 continue;
                              }
                           }

                            if (m_filterComponent != null)
                            {
                                processedItem.MigrateStructure = m_filterComponent.MigrateStructure;
                            }

                            result.Add(processedItem);
                        }
                    }
                    // Recording the applied options lets later calls detect which option changed.
                    m_ilistIDsFullPreview = result;
                    if (m_filterComponent != null)
                    {
                        m_bIncludeStatistic = m_filterComponent.IncludeStatistic;
                        m_bMigrateData = m_filterComponent.MigrateData;
                    }
                }
                else
                {
                    // Each changed option is pushed to the cached items.
                    if (IncludeStatisticsOptionChanged())
                    {
                        foreach (INodeMigrationInfo processedItem in m_ilistIDsFullPreview)
                        {
                            if (m_filterComponent != null && processedItem.HasStatistics)
                            {
                                processedItem.MigrateStatistics = m_filterComponent.IncludeStatistic;
                            }
                        }
                        // Recording the new value keeps the same change from being applied again
                        // on the next call.
                        if (m_filterComponent != null)
                        {
                            m_bIncludeStatistic = m_filterComponent.IncludeStatistic;
                        }
                    }
                    if (MigrateDataOptionChanged())
                    {
                        foreach (INodeMigrationInfo processedItem in m_ilistIDsFullPreview)
                        {
                            if (m_filterComponent != null && processedItem.HasData)
                            {
                                processedItem.MigrateData = m_filterComponent.MigrateData;
                            }
                        }
                        if (m_filterComponent != null)
                        {
                            m_bMigrateData = m_filterComponent.MigrateData;
                        }
                    }
                }
                // A rebuild replaces this list, but until then later calls change flags on the
                // items in it, and callers holding it see those changes.
                return m_ilistIDsFullPreview;
            }

            /// <summary>
            /// Binary search; the list must be sorted ascending by NodeId.CompareTo or matches can
            /// be missed. Example: for ids [a, c, e] and c, low 0 and high 2 give mid 1, which
            /// compares equal and returns true. An empty list gives high -1 and returns false at
            /// once.
            /// </summary>
            private static bool Exist(IList<NodeId> list, NodeId id)
            {
                var low = 0;
                var high = list.Count - 1;
                while (low <= high)
                {
                    var mid = (low + high) / 2;
                    var comp = list[mid].CompareTo(id);
                    if (comp < 0)
                        low = mid + 1;
                    else if (comp > 0)
                        high = mid - 1;
                    else
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Rebuilds m_ilistIDsFull and returns true only when the selection was just rebuilt,
            /// the dependency kind differs from the recorded one, or no full list exists.
            /// AssembleSelectedIDs comes first in the condition, so it runs on every call.
            /// </summary>
            internal bool AssembleIDs()
            {
                if (AssembleSelectedIDs() || IncludeDependenciesOptionChanged() || m_ilistIDsFull == null)
                {
                    CNS2Loader.ReferenceGraph refs = null;
                    // The two DependenciesKind flags choose the graph directions, and Multiple off
                    // limits the graph to the first level.
                    bool dependent = (m_filterComponent.DependenciesKind & ReferencesKindInd.WhatMayDependOnSelected) > 0;
                    bool referenced = (m_filterComponent.DependenciesKind & ReferencesKindInd.ObjectsSelectedMayRefer) > 0;
                    bool bFirstLevelOnly = !m_filterComponent.Multiple;

                    // With neither flag set, both directions are requested at first level only;
                    // with None no graph is fetched, so this fallback matters only for other
                    // kinds.
                    if (!dependent && !referenced)
                    {
                        dependent = referenced = true;
                        bFirstLevelOnly = true;
                    }
                    // The selection is null when SelectedItems is null; then nothing is rebuilt
                    // and the recorded dependency kind stays unchanged.
                    if(m_ilistIDsSelected == null)
                    {
                        return false;
                    }
                    var temp1 = m_ilistIDsSelected.Where(p => !string.IsNullOrEmpty(p.Key.Version)).ToList();
                    temp1.ToString();
                    if (m_filterComponent.DependenciesKind != ReferencesKindInd.None)
                    {
                        // Clearing the cache makes GetRefsTab build a new graph for the current
                        // selection.
                        m_oRefsTable = null;
                        refs = GetRefsTab(m_filterComponent.m_iRootMngr.ServerFirst.Connection,
                                 m_ilistIDsSelected.Keys, dependent, referenced, bFirstLevelOnly, m_filterComponent.GetAbortLoad);

                    }
                    // With DependenciesKind None, or no graph, m_ilistIDsFull holds only the
                    // selection.
                    if (m_filterComponent.DependenciesKind != ReferencesKindInd.None && refs != null)
                    {
                        m_ilistIDsFull = refs.GetDetailedLinkedObjectList(
                              m_ilistIDsSelected.Keys,
                              m_filterComponent.DependenciesKind,
                              false,
                              m_filterComponent.Multiple,
                              (m_filterComponent.m_iRootMngr.ManageMode == ManageModeInd.ModeDiff ||
                              m_filterComponent.m_iRootMngr.ManageMode == ManageModeInd.ModeSync),
                              m_filterComponent.m_iRootMngr.DBType
                        );
                        
                        // The selected items are added to the linked list from the graph;
                        // Dictionary.Add throws ArgumentException if that list already holds a
                        // selected id.
                        foreach (var selected in m_ilistIDsSelected)
                        {
                            m_ilistIDsFull.Add(selected.Key, selected.Value);
                        }
                        // Because == binds tighter than ^ and ^ tighter than &&, a bufferpool is
                        // removed when being on z/OS differs from being named IBMDEFAULTBP. On
                        // z/OS every bufferpool except IBMDEFAULTBP is dropped, and elsewhere only
                        // IBMDEFAULTBP is dropped. ToList copies the keys so that removal does not
                        // disturb the enumeration.
                        foreach (var nodeId in m_ilistIDsFull.Keys.Where(id => id.Type == SQLObject.Bufferpool && m_filterComponent.RootManager.DBType == DBInd.zOS ^ id.Name == "IBMDEFAULTBP").ToList())
                        {
                            m_ilistIDsFull.Remove(nodeId);
                        }

                        // Subtype queries run over the whole widened set, selected and linked
                        // items alike.
                        RefineObjectsSubtypes(m_ilistIDsFull);
                    }
                    else
                    {
                        // A copy, so later changes to the full list leave the selection dictionary
                        // untouched.
                        m_ilistIDsFull = new Dictionary<NodeId, INodeMigrationInfo>(m_ilistIDsSelected);
                    }
                    // IncludeDependenciesOptionChanged compares this recorded kind with the
                    // component's m_indDependenciesKind field.
                    m_indDependenciesKind = m_filterComponent.DependenciesKind;
                    return true;
                }
                return false;
            }
           
            /// <summary>
            /// The graph is built once and then cached until AssembleIDs clears it before a
            /// rebuild.
            /// </summary>
            private CNS2Loader.ReferenceGraph GetRefsTab(ICNSConnection iConnection, IEnumerable<NodeId> arObjs, bool bDependent, bool bReferenced, bool bFirstLevelOnly, CNS2Loader.AbortLoad abortLoad)
            {
                if (m_oRefsTable == null)
                {
                    try
                    {
                        m_oRefsTable = CNS2Loader.CreateGraph(iConnection, arObjs, bDependent, bReferenced, bFirstLevelOnly, m_filterComponent.RootManager, abortLoad, null);
                    }
                    catch (Exception ex)
                    {
                        // If building fails, an empty graph is cached and the exception is
                        // reported. Later calls until the next rebuild get the empty graph.
                        m_oRefsTable = new CNS2Loader.ReferenceGraph();
                        Quest.Toad.Notification.NotificationManager.Exception(this, ex.GetBaseException());
                    }
                }
                return m_oRefsTable;
            }

            /// <summary>
            /// Copies the Active flag from saved queries onto the built-in ones with the same Name
            /// and VersionObject. Built-in queries without a match keep their flag, and with
            /// several matches the last one in the saved list wins. The foreach casts every element
            /// of UDB and ZOS to FilterQuery, so any other element type throws
            /// InvalidCastException.
            /// </summary>
            public void CompileQueryFilter(System.Collections.IList UDB, System.Collections.IList ZOS)
            {
                foreach (FilterQuery xmlQuery in m_listQueries_UDB)
                {
                    foreach (FilterQuery existQuery in UDB)
                    {
                        if (existQuery.Name == xmlQuery.Name && existQuery.VersionObject == xmlQuery.VersionObject)
                        {
                            xmlQuery.Active = existQuery.Active;
                        }
                    }
                }
                foreach (FilterQuery xmlQuery in m_listQueries_ZOS)
                {
                    foreach (FilterQuery existQuery in ZOS)
                    {
                        if (existQuery.Name == xmlQuery.Name && existQuery.VersionObject == xmlQuery.VersionObject)
                        {
                            xmlQuery.Active = existQuery.Active;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns a copy of the selected ids. If SelectedItems is null and no selection is
            /// cached, m_ilistIDsSelected stays null and reading Keys throws
            /// NullReferenceException.
            /// </summary>
            public List<NodeId> GetFullId()
            {
                AssembleSelectedIDs();
                return m_ilistIDsSelected.Keys.ToList();
            }
            /// <summary>
            /// Builds the selection once from SelectedItems and returns true only when it did; an
            /// existing selection is kept until RefreshFilterString clears it.
            /// </summary>
            private bool AssembleSelectedIDs()
            {
                if (m_ilistIDsSelected != null || m_filterComponent.SelectedItems == null)
                {
                    return false;
                }
                if (m_filterComponent.m_iRootMngr == null)
                {
                    throw new NullReferenceException("Root manager in filter wasn't set.");
                }
                // Each selected id maps to a new FilterNodeInfo for the server's DBType with
                // DependencyKind None; ToDictionary throws ArgumentException on duplicate ids.
                m_ilistIDsSelected = m_filterComponent.SelectedItems.ToDictionary(id => id, id => (INodeMigrationInfo)new FilterNodeInfo(m_filterComponent.m_iRootMngr.DBType, id) { DependencyKind = ReferencesKindInd.None });
                RefineObjectsSubtypes(m_ilistIDsSelected);
                var snapshot = m_filterComponent.RootManager.Snapshot;
                if (snapshot != null)
                {
                    var sn = snapshot.ForRead;
                }
                return true;
            }

            /// <summary>
            /// Passed to every query Exec call in RefineObjectsSubtypes.
            /// </summary>
            public ICollection<SQLObject> PossibleTypes { get; internal set; }

            /// <summary>
            /// Runs the first server's filter queries over the dictionary in place. Nothing runs
            /// for fake or nonexistent connections, or when the dictionary holds no table in Impact
            /// mode, or no table or function in the other modes.
            /// </summary>
            private void RefineObjectsSubtypes(Dictionary<NodeId, INodeMigrationInfo> objectsToRefine)
            {
                var filterServer = (CNS2Database)m_filterComponent.m_iRootMngr.ServerFirst;
                if (!filterServer.Connection.Parameters.IsFake && !filterServer.Connection.Parameters.NotExists)
                {
                    IEnumerable<NodeId> packages = objectsToRefine.Keys;

                    packages = m_filterComponent.m_iRootMngr.ManageMode == ManageModeInd.ModeImpact ? packages.Where(id => id.Type == SQLObject.Table)
                      : packages.Where(id => id.Type == SQLObject.Table || id.Type == SQLObject.Function);

                    if (packages.Any())
                    {

                        // UDB servers use the UDB list and any other DBType uses the z/OS list;
                        // outside Impact mode, only Active queries run.
                        IEnumerable<FilterQuery> listQueries = filterServer.DBType == DBInd.UDB ? m_listQueries_UDB : m_listQueries_ZOS;
                        if (m_filterComponent.m_iRootMngr.ManageMode != ManageModeInd.ModeImpact)
                            listQueries = listQueries.Where(q => q.Active);

                        foreach (FilterQuery query in listQueries)
                        {
                            // Exceptions from one query are swallowed so the remaining queries
                            // still run.
                            try
                            {
                                query.Exec(objectsToRefine, filterServer.Connection, filterServer.DBType, false, PossibleTypes);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Turns #yyyy-mm-dd# into sysibm.date('yyyy-mm-dd').
            /// </summary>
            private static string DateEvaluator(Match match)
            {
                return string.Format("sysibm.date('{0}')", match.Groups["date_iso"].Value);
            }

            /// <summary>
            /// Rewrites Between('A', 'M') as BETWEEN 'A' AND 'M'; date operands keep their # marks
            /// here for the later date pass.
            /// </summary>
            private static string BetweenEvaluator(Match match)
            {
                if (match.Groups["left"].Success)
                {
                    return string.Format("BETWEEN {0} AND {1}", match.Groups["left"].Value, match.Groups["right"].Value);
                }
                else
                {
                    return match.Value;
                }
            }

            /// <summary>
            /// Returns null for a null filter string. The Between pass must run first, because its
            /// pattern needs #...# or quoted operands, which the date pass would replace. Example:
            /// Between(#yyyy-mm-dd#, #yyyy-mm-dd#) becomes BETWEEN #yyyy-mm-dd# AND #yyyy-mm-dd#,
            /// and each date then becomes sysibm.date('yyyy-mm-dd').
            /// </summary>
            private string AdaptFilterString()
            {
                var sResult = m_filterComponent.FilterString;
                if (sResult == null)
                {
                    return null;
                }
                sResult = m_regexBetween.Replace(sResult, m_matchevaluatorBetween);
                sResult = m_regexDate.Replace(sResult, m_matchevaluatorDate);
                return sResult;
            }

            /// <summary>
            /// True when no selection is cached, when the raw filter string differs from the
            /// captured one, or when the current schema went from empty to set or back; switching
            /// between two non-empty schemas does not count.
            /// </summary>
            private bool FilterStringChanged()
            {

                return m_ilistIDsSelected == null
                    || (m_sFilterString != m_filterComponent.m_sFilterString)
                    || (string.IsNullOrEmpty(m_sCurrentSchema) != string.IsNullOrEmpty(m_filterComponent.m_iRootMngr.ServerFirst.Connection.Parameters.CurrentSchema));
            }

            private bool IncludeDependenciesOptionChanged()
            {
                return m_indDependenciesKind != m_filterComponent.m_indDependenciesKind;
            }

            private bool IncludeStatisticsOptionChanged()
            {
                return m_bIncludeStatistic != m_filterComponent.IncludeStatistic;
            }

            private bool MigrateDataOptionChanged()
            {
                return m_bMigrateData != m_filterComponent.MigrateData;
            }

            /// <summary>
            /// Captures the filter string and schema and clears the selection and the preview. When
            /// SelectedItems is set, the next AssembleIDsPreview then rebuilds the selection, the
            /// full list and the preview in turn, because AssembleSelectedIDs returns true.
            /// </summary>
            public void RefreshFilterString()
            {
                m_sFilterString = m_filterComponent.m_sFilterString;
                m_sCurrentSchema = m_filterComponent.m_iRootMngr.ServerFirst.Connection.Parameters.CurrentSchema;
                m_ilistIDsSelected = null;
                m_ilistIDsFullPreview = null;
            }

        }
    }
}
