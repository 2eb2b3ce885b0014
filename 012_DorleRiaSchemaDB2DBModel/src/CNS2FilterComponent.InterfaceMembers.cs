/*
 * Implements the filter component's interface for DB2 on LUW and z/OS: saving and loading, cache
 * refresh, a default schema filter, building DevExpress criteria from selected node ids, and
 * listing pairs of chosen objects with their tablespace, bufferpool or storage group. Criteria are
 * built from the tree generated for the selected ids, plus one equality or IN term per content
 * kind, all ORed in one group. The pair lists start from the filter processor's preview and keep
 * items by migration flags and type. They then generate WHERE clauses in batches of 500 and hand
 * them to loaders chosen by the root manager's DB type. ClearCache and RefreshList check the
 * processor for null, while the preview-based methods use it directly. Version 3 is stamped before
 * serialization, and data saved as version 0 is upgraded after loading.
 */
using System;
using DevExpress.Data.Filtering;
using CriteriaOperator = DevExpress.Data.Filtering.CriteriaOperator;
using BinaryOperator = DevExpress.Data.Filtering.BinaryOperator;
using InOperator = DevExpress.Data.Filtering.InOperator;
using GroupOperator = DevExpress.Data.Filtering.GroupOperator;
using GroupOperatorType = DevExpress.Data.Filtering.GroupOperatorType;
using BinaryOperatorType = DevExpress.Data.Filtering.BinaryOperatorType;
using System.Collections;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
    {
        #region IFilterComponent Members

        /// <summary>
        /// Delegates to SaveInternal, passing this instance as the object written to the file.
        /// </summary>
        public void Save(string file)
        {
            SaveInternal(file, this);
        }

        public IFilterComponent LoadAndSetToRootManager(string file)
        {
            IFilterComponent filterComponent = LoadInternal(file);
            // Only a CNS2 filter replaces the root manager's filter; any other loaded type is
            // still returned but not applied.
            if (filterComponent is CNS2FilterComponent)
            {
                m_iRootMngr.FilterComponent = filterComponent;
            }
            return filterComponent;
        }

        /// <summary>
        /// Any exception from the processor's cache clear is swallowed, so callers never see a
        /// failure here; a null processor makes this a no-op.
        /// </summary>
        public void ClearCache()
        {
            try
            {
                if (m_oFilterProcessor != null)
                {
                    m_oFilterProcessor.ClearCache();
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Unlike ClearCache, exceptions propagate here. Clearing first means AssembleIDs starts
        /// from an emptied cache.
        /// </summary>
        public void RefreshList()
        {
            if (m_oFilterProcessor != null)
            {
                m_oFilterProcessor.ClearCache();
                m_oFilterProcessor.AssembleIDs();
            }
        }

        /// <summary>
        /// Exposes IsAbortingLoad through the interface method.
        /// </summary>
        public bool GetAbortLoad()
        {
            return IsAbortingLoad;
        }



        /// <summary>
        /// LUW and z/OS get the same default: the schema-name field must equal the first server's
        /// login in upper case, so login dbuser gives a schema value of 'DBUSER'.
        /// </summary>
        public void ApplyDefaultFilter()
        {
            DBInd dbType = m_iRootMngr.DBType;
            CriteriaOperator[] filterCriterias = new CriteriaOperator[1];
            switch (dbType)
            {
                case DBInd.LUW:
                    filterCriterias[0] = new BinaryOperator(FIELD_SCHEMA_NAME, m_iRootMngr.ServerFirst.Connection.Parameters.Login.ToUpperInvariant(), BinaryOperatorType.Equal);
                    break;
                case DBInd.ZOS:
                    filterCriterias[0] = new BinaryOperator(FIELD_SCHEMA_NAME, m_iRootMngr.ServerFirst.Connection.Parameters.Login.ToUpperInvariant(), BinaryOperatorType.Equal);
                    break;
            }
            // For any other DB type the array slot stays null, so FilterString is set to null.
            FilterString = filterCriterias[0]?.ToString();
            // The migration options are reset to their defaults together with the filter string.
            DependenciesKind = this.DefaultDependenciesKind;
            IncludeStatistic = this.DefaultIncludeStatistic;
            MigrateData = this.DefaultMigrateData;
            MigrateStructure = this.DefaultMigrateStructure;
        }

        /// <summary>
        /// Without content IDs the result is just the tree built from listIDs.
        /// </summary>
        public CriteriaOperator ExtractNodeFromCollection(IList<NodeId> listIDs)
        {
            return ExtractNodeFromCollection(listIDs, null);
        }

        public CriteriaOperator ExtractNodeFromCollection(IList<NodeId> listIDs, IList<NodeId> ilistIDsContent)
        {
            // The tree may be null; with no content IDs it is returned unchanged.
            FilterTreeGenerator treeGenerator = new FilterTreeGenerator(listIDs);
            CriteriaOperator filter = treeGenerator.CreateTree();
            if (ilistIDsContent != null && ilistIDsContent.Count > 0)
            {
                List<NodeId> listTables = new List<NodeId>(ilistIDsContent.Count);
                List<string> listDbNames = new List<string>(ilistIDsContent.Count);
                List<string> listSchemas = new List<string>(ilistIDsContent.Count);
                List<string> listStoGroups = new List<string>(ilistIDsContent.Count);
                // Content IDs of types other than these four are ignored and add no criterion.
                foreach (NodeId objectId in ilistIDsContent)
                {
                    switch (objectId.Type)
                    {
                        case SQLObject.Tablespace:
                            listTables.Add(objectId);
                            break;
                        case SQLObject.Database:
                            listDbNames.Add(objectId.Name);
                            break;
                        case SQLObject.Schema:
                            listSchemas.Add(objectId.Name);
                            break;
                        case SQLObject.Storage_Group:
                            listStoGroups.Add(objectId.Name);
                            break;
                    }
                }

                ArrayList listOperatorCombine = new ArrayList();

                // The tree criterion comes first; a null tree is skipped, so the group may hold
                // only content criteria.
                AddContainedCriteria(listOperatorCombine, filter);

                // Outside z/OS, tablespace names are not grouped by database, so one term covers
                // them all: TS1 and TS2 give (type = FIELD_SPACE_NAME AND name IN (TS1, TS2)), and
                // a single name gives an equality.
                if (listTables.Count > 0)
                {
                    if (RootManager.DBType == DBInd.ZOS)
                    {
                        Dictionary<string, List<string>> dicOfTablesInTSOfDBs = new Dictionary<string, List<string>>();
                        foreach (NodeId tsId in listTables)
                        {
                            // On z/OS a tablespace name is only unique within its database, so
                            // names are grouped by the owning database taken from Owner.
                            string dbName = tsId.Owner;
                            if (!dicOfTablesInTSOfDBs.ContainsKey(dbName))
                                dicOfTablesInTSOfDBs.Add(dbName, new List<string>());
                            string tsName = tsId.Name;
                            dicOfTablesInTSOfDBs[dbName].Add(tsName);
                        }
                        List<CriteriaOperator> listOfOperators = new List<CriteriaOperator>();
                        foreach (KeyValuePair<string, List<string>> itemOfTabList in dicOfTablesInTSOfDBs)
                        {
                            // Each z/OS clause pairs a database with its tablespaces, e.g. DB1
                            // with TS1 and TS2 gives (database = DB1 AND name IN (TS1, TS2)); the
                            // clauses are then ORed.
                            listOfOperators.Add(CriteriaOperator.And(new BinaryOperator(FIELD_TSFROMDBSET_NAME, itemOfTabList.Key),
                                                                     ExtractContentCriteria(itemOfTabList.Value, FIELD_OBJECT_NAME)));
                        }
                        // The ORed per-database clauses are ANDed with the object type test,
                        // giving type = FIELD_SPACE_NAME AND (clause1 OR clause2 ...).
                        AddContainedCriteria(listOperatorCombine, CriteriaOperator.And(new BinaryOperator(FIELD_OBJECT_TYPE, FIELD_SPACE_NAME),
                                                                                       CriteriaOperator.Or(listOfOperators.ToArray())));

                    }
                    else
                        AddContainedCriteria(listOperatorCombine, CriteriaOperator.And(
                                                                      new BinaryOperator(FIELD_OBJECT_TYPE, FIELD_SPACE_NAME),
                                                                      ExtractContentCriteria(listTables.ConvertAll<string>(delegate(NodeId id) { return id.Name; }), FIELD_OBJECT_NAME)));
                }

                // Databases, schemas and storage groups each add one equality or IN term on their
                // own field, and empty lists add nothing.
                if (listDbNames.Count > 0)
                    AddContainedCriteria(listOperatorCombine, ExtractContentCriteria(listDbNames, FIELD_DBSET_NAME));

                if (listSchemas.Count > 0)
                    AddContainedCriteria(listOperatorCombine, ExtractContentCriteria(listSchemas, FIELD_SCHEMA_NAME));

                if (listStoGroups.Count > 0)
                    AddContainedCriteria(listOperatorCombine, ExtractContentCriteria(listStoGroups, FIELD_STGR_NAME));


                // If no content ID has one of the four handled types and the tree is null, this
                // group is empty.
                filter = new GroupOperator(GroupOperatorType.Or, listOperatorCombine);


            }
            // With content IDs the result is always a GroupOperator, even when it holds only one
            // criterion.
            return filter;
        }


        /// <summary>
        /// Stamps the current format version, 3, so a later load does not treat the data as version
        /// 0.
        /// </summary>
        public override void BeforeSerilization()
        {
            m_nVersion = 3;
        }

        /// <summary>
        /// Only version 0 data is upgraded: its boolean m_bIncludeDependencies becomes Two_Nested
        /// when true and None when false. Any other version is left unchanged.
        /// </summary>
        public void AfterDeserilization()
        {
            switch (m_nVersion)
            {
                case 0:
                    m_indDependenciesKind = m_bIncludeDependencies ? ReferencesKindInd.Two_Nested : ReferencesKindInd.None;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Null criteria are dropped here, so callers can pass a null tree or an empty content
        /// result without checking.
        /// </summary>
        static void AddContainedCriteria(IList criteriaList, CriteriaOperator containOperator)
        {
            if (containOperator != null)
                criteriaList.Add(containOperator);
        }

        /// <summary>
        /// Returns null for an empty list, an equality for one value and an IN for several; [A]
        /// gives field = A and [A, B] gives field In (A, B).
        /// </summary>
        static CriteriaOperator ExtractContentCriteria(List<string> listContent, string contentName)
        {
            CriteriaOperator tableOperator = null;
            if (listContent.Count == 1)
                tableOperator = new BinaryOperator(contentName, listContent[0]);
            else if (listContent.Count > 1)
                tableOperator = new InOperator(contentName, listContent);
            return tableOperator;
        }

        #region CNS public interface

        /// <summary>
        /// Sets the allowed types on the processor before the IDs are fetched; a null collection is
        /// passed through as is.
        /// </summary>
        public List<NodeId> GetObjectsFromSchemas(ICollection<SQLObject> possibleTypes = null) {
            m_oFilterProcessor.PossibleTypes = possibleTypes;
            return m_oFilterProcessor.GetFullId();
        }
        

        /// <summary>
        /// Returns null, not an empty list, for null or empty input;
        /// GetFullIDListObjects_Bufferpool turns that into an empty list.
        /// </summary>
        IList<ObjectAndItsSpace> GetListTablespacesAndTheirBufferpools(ICollection<NodeId> ilistObjects)
        {
            if (ilistObjects == null || ilistObjects.Count == 0)
                return null;

            // The WHERE clauses are generated with a batch size of 500 for the first server's DB
            // type.
            Dictionary<SQLObject, IList<CNS2Loader.LimitationsGenerator.WhereClauseFormat>> dicWhereClauses =
                CNS2Loader.LimitationsGenerator.WhereClauseGenerator.GenerateWHEREClauses(
                ilistObjects, false, m_iRootMngr.ServerFirst.DBType, 500);


            List<ObjectsAndTheirSpacesLoader> listLoaders = new List<ObjectsAndTheirSpacesLoader>();
            // z/OS and LUW read bufferpool data from different catalogs, so each has its own
            // loader.
            if (m_iRootMngr.DBType == DBInd.ZOS)
                listLoaders.Add(ObjectsAndTheirBufferpoolLoader_TablespaceZOS.Instance);
            else
                listLoaders.Add(ObjectsAndTheirBufferpoolLoader_TablespaceLUW.Instance);

            // AssembleTableTablespacePairs combines the chosen loaders with the per-type WHERE
            // clauses to produce the pairs returned.
            IList<ObjectAndItsSpace> listTablesAndTablespaces = AssembleTableTablespacePairs(listLoaders, dicWhereClauses);
            return listTablesAndTablespaces;
        }

        /// <summary>
        /// Follows the same flow as the bufferpool lookup with the same 500-item clause batches;
        /// only the loader differs.
        /// </summary>
        IList<ObjectAndItsSpace> GetListTablespacesAndTheirStorageGroup(ICollection<NodeId> ilistObjects)
        {
            if (ilistObjects == null || ilistObjects.Count == 0)
                return null;

            Dictionary<SQLObject, IList<CNS2Loader.LimitationsGenerator.WhereClauseFormat>> dicWhereClauses =
                CNS2Loader.LimitationsGenerator.WhereClauseGenerator.GenerateWHEREClauses(
                ilistObjects, false, m_iRootMngr.ServerFirst.DBType, 500);


            List<ObjectsAndTheirSpacesLoader> listLoaders = new List<ObjectsAndTheirSpacesLoader>();
            // Only z/OS gets a storage-group loader; on other servers the loader list stays empty.
            if (m_iRootMngr.DBType == DBInd.ZOS)
                listLoaders.Add(ObjectsAndTheirStoGroupLoader_TablespaceZOS.Instance);

            IList<ObjectAndItsSpace> listTablesAndTablespaces = AssembleTableTablespacePairs(listLoaders, dicWhereClauses);
            return listTablesAndTablespaces;
        }


        /// <summary>
        /// Returns null on empty input; otherwise objects are paired with their spaces using one
        /// loader on z/OS and two on LUW.
        /// </summary>
        private IList<ObjectAndItsSpace> GetListObjectsAndTheirSpace(ICollection<NodeId> ilistObjects)
        {
            if (ilistObjects == null || ilistObjects.Count == 0)
                return null;

            Dictionary<SQLObject, IList<CNS2Loader.LimitationsGenerator.WhereClauseFormat>> dicWhereClauses =
                CNS2Loader.LimitationsGenerator.WhereClauseGenerator.GenerateWHEREClauses(
                ilistObjects, false, m_iRootMngr.ServerFirst.DBType, 500);


            List<ObjectsAndTheirSpacesLoader> listLoaders = new List<ObjectsAndTheirSpacesLoader>();
            // On LUW, indexes have their own loader next to tables; z/OS uses only the table
            // loader.
            if (m_iRootMngr.DBType == DBInd.ZOS)
                listLoaders.Add(ObjectsAndTheirSpacesLoader_TableZOS.Instance);
            else
            {
                listLoaders.Add(ObjectsAndTheirSpacesLoader_TableLUW.Instance);
                listLoaders.Add(ObjectsAndTheirSpacesLoader_IndexLUW.Instance);
            }

            IList<ObjectAndItsSpace> listTablesAndTablespaces = AssembleTableTablespacePairs(listLoaders, dicWhereClauses);
            return listTablesAndTablespaces;
        }

        /// <summary>
        /// Only tablespaces whose structure is migrated are sent. Each match is cast to NodeId, and
        /// that cast throws InvalidCastException for an item that is not a NodeId.
        /// </summary>
        public IList<ObjectAndItsSpace> GetListTablespacesAndTheirBufferpools()
        {
            IList<NodeId> listObjects = new List<NodeId>();
            foreach (INodeMigrationInfo nodeInfo in m_oFilterProcessor.AssembleIDsPreview())
            {
                if (nodeInfo.MigrateStructure)
                {
                    if (nodeInfo.Type == SQLObject.Tablespace)
                        listObjects.Add((NodeId)nodeInfo);
                }
            }
            return GetListTablespacesAndTheirBufferpools(listObjects);
        }

        /// <summary>
        /// Selects the same tablespaces as the bufferpool list but asks for their storage groups
        /// instead.
        /// </summary>
        public IList<ObjectAndItsSpace> GetListTablespacesAndTheirStorageGroup()
        {
            IList<NodeId> listObjects = new List<NodeId>();
            foreach (INodeMigrationInfo nodeInfo in m_oFilterProcessor.AssembleIDsPreview())
            {
                if (nodeInfo.MigrateStructure)
                {
                    if (nodeInfo.Type == SQLObject.Tablespace)
                        listObjects.Add((NodeId)nodeInfo);
                }
            }
            return GetListTablespacesAndTheirStorageGroup(listObjects);
        }

        /// <summary>
        /// Unlike the two tablespace lists, this one passes each item's KeyObject rather than the
        /// item itself, and counts statistics or data migration too.
        /// </summary>
        public IList<ObjectAndItsSpace> GetListObjectsAndTheirSpace()
        {
            IList<NodeId> listObjects = new List<NodeId>();
            // Any server with major version 9 or higher counts here, and for those indexes are
            // also collected.
            bool isLUW96 = m_iRootMngr.ServerFirst.Connection.ServerVersion.Major >= 9;
            foreach (INodeMigrationInfo nodeInfo in m_oFilterProcessor.AssembleIDsPreview())
            {
                // An object counts if any of structure, statistics or data is migrated; its key
                // object is collected.
                if (nodeInfo.MigrateStructure || nodeInfo.MigrateStatistics || nodeInfo.MigrateData)
                {
                    if (nodeInfo.Type == SQLObject.Table ||
                        (isLUW96 && (nodeInfo.Type == SQLObject.Index)))
                        listObjects.Add((nodeInfo as FilterNodeInfo).KeyObject);
                }
            }
            return GetListObjectsAndTheirSpace(listObjects);
        }

        /// <summary>
        /// IList&lt;T&gt; is invariant, so the pairs are copied one by one into a list of the
        /// interface type; a null pair list gives an empty result.
        /// </summary>
        public IList<ICNSFullIDPair> GetFullIDListObjects()
        {
            IList<ObjectAndItsSpace> list = GetListObjectsAndTheirSpace();
            List<ICNSFullIDPair> listRes = new List<ICNSFullIDPair>();

            if (list != null)
            {
                foreach (ObjectAndItsSpace pairTableTablespace in list)
                {
                    listRes.Add(pairTableTablespace);
                }
            }
            return listRes;
        }

        /// <summary>
        /// Applies the same copy as GetFullIDListObjects to tablespace and bufferpool pairs.
        /// </summary>
        public IList<ICNSFullIDPair> GetFullIDListObjects_Bufferpool()
        {
            IList<ObjectAndItsSpace> list = GetListTablespacesAndTheirBufferpools();
            List<ICNSFullIDPair> listRes = new List<ICNSFullIDPair>();

            if (list != null)
            {
                foreach (ObjectAndItsSpace pairTableTablespace in list)
                {
                    listRes.Add(pairTableTablespace);
                }
            }
            return listRes;
        }

        /// <summary>
        /// Applies the same copy to tablespace and storage-group pairs, returning an empty list
        /// when none were found.
        /// </summary>
        public IList<ICNSFullIDPair> GetFullIDListObjects_StorageGroup()
        {
            IList<ObjectAndItsSpace> list = GetListTablespacesAndTheirStorageGroup();
            List<ICNSFullIDPair> listRes = new List<ICNSFullIDPair>();

            if (list != null)
            {
                foreach (ObjectAndItsSpace pairTableTablespace in list)
                {
                    listRes.Add(pairTableTablespace);
                }
            }
            return listRes;
        }

        #endregion

    }
}
