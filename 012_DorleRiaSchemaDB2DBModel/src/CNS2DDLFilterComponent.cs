/*
 * Filters the objects of a database model that is loaded from DDL script files, and supplies the
 * items chosen for migration. Init creates a LoaderDDL only when the database has a connection
 * path. GetRoutinesOnSource runs that loader to fill the model the first time the model has no
 * nodes. RefreshList selects every model node when nothing is selected yet. GetIDsListPreview
 * turns SelectedItems into migration-info entries, cached in listIDsFull so that repeated calls
 * hand back the same objects and their flags. GetCheckedIDsListSource and GetListIDs both rebuild
 * that preview and then filter it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Loader.DDL;


namespace DorleRia.Schema.DB2.DBModel
{
    [Serializable]
    public sealed class CNS2DDLFilterComponent : CNS2FilterComponentBase, IFilterComponent, IHasRootManager
    {
        #region Constructors

        public CNS2DDLFilterComponent(CNS2Database database)
        {
            // Both IncludeStatistic and RunStatistic read only this field, and their setters
            // discard the value, so both return true from construction on.
            m_bIncludeStatistic = MigrateStatiscticType.Current;
            this.database = database;
        }

        #endregion

        #region Data

        /// <summary>
        /// The database and the loader are not written when the component is serialized.
        /// </summary>
        [NonSerialized]
        private CNS2Database database;
        [NonSerialized]
        private LoaderDDL loader;

        private List<string> ddlScriptPaths = new List<string>();

        /// <summary>
        /// Maps each NodeId to its migration info across calls, so flags set on an entry survive
        /// each rebuild of the preview.
        /// </summary>
        public Dictionary<NodeId, INodeMigrationInfo> listIDsFull = new Dictionary<NodeId, INodeMigrationInfo>();
        /// <summary>
        /// GetIDsListPreview returns this same list instance, so a caller's reference is cleared
        /// and refilled by the next call.
        /// </summary>
        public IList<INodeMigrationInfo> listIDsFullPreview = new List<INodeMigrationInfo>();

        #endregion

        #region Implementation of IFilterComponent

        public void Init()
        {
            // Without a database or with an empty path, loader stays null, and GetRoutinesOnSource
            // then calls Fill on it when the model is empty.
            if (database != null && !string.IsNullOrEmpty(database.Connection.Parameters.Path))
            {
                loader = new LoaderDDL(database,
                    new CNSPLProgress(RootManager),
                    new CNS2Loader.LimitationsPack());
            }
        }

        public bool IncludeStatistic
        {
            get { return m_bIncludeStatistic == MigrateStatiscticType.Current; }
            set { }
        }

       
        public bool RunStatistic
        {
            get { return m_bIncludeStatistic == MigrateStatiscticType.Current; }
            set { }
        }
     

        public override void BeforeSerilization()
        {
        }

        public void Save(string file)
        {
            SaveInternal(file, this);
        }

        public IFilterComponent LoadAndSetToRootManager(string file)
        {
            return LoadInternal(file);
        }

        public IList<INodeMigrationInfo> GetIDsListPreview()
        {
            // The preview is refilled in SelectedItems order, and cache entries for items that are
            // no longer selected stay in listIDsFull.
            this.listIDsFullPreview.Clear();
            foreach (var item in SelectedItems)
            {
                INodeMigrationInfo fidPKPreview = null;

                if (listIDsFull.ContainsKey(item))
                {
                    fidPKPreview = listIDsFull[item];
                }
                else
                {
                    fidPKPreview = new FilterNodeInfo(database.DBType, item);
                    // A schema node with an empty owner starts with MigrateStructure false, so
                    // GetCheckedIDsListSource leaves it out unless the flag is later set.
                    if (item.Type == SQLObject.Schema && string.IsNullOrEmpty(item.Owner))
                        fidPKPreview.MigrateStructure = false;
                    // The ContainsKey check keeps Add from throwing, and a NodeId listed twice in
                    // SelectedItems yields the same entry twice in the preview.
                    listIDsFull.Add(item, fidPKPreview);
                }
                this.listIDsFullPreview.Add(fidPKPreview);
            }
            return this.listIDsFullPreview;
        }

        public override List<NodeId> GetCheckedIDsListSource(bool extendedMode)
        {
            // extendedMode is not used, and the result keeps only entries whose MigrateStructure
            // is true.
            return GetIDsListPreview().Where(x => x.MigrateStructure).Select(x => x.KeyObject).ToList();
        }

        #endregion

        #region Implementation of IFilterTreeBuilder

        public void RefreshList()
        {
            // A non-empty selection is left unchanged, even if the model has gained nodes since.
            if (SelectedItems == null || SelectedItems.Count == 0)
            {
                if (SelectedItems == null)
                    SelectedItems = new List<NodeId>();

                var nodes = database.GetNodesFullList();
                this.SelectedItems.AddRange(nodes.Select(x => x.RealFullID).ToList());
            }
        }

        /// <summary>
        /// Starts with no objects picked, so RefreshList selects every object of the script, and
        /// resets the dependency and migration switches to their defaults.
        /// </summary>
        public void ApplyDefaultFilter()
        {
            SelectedItems = new List<NodeId>();
            DependenciesKind = this.DefaultDependenciesKind;
            MigrateData = this.DefaultMigrateData;
            MigrateStructure = this.DefaultMigrateStructure;
        }
        #endregion

        #region Implementation of IFilterComponentInfo

        public void ApplyCriteria(List<NodeId> idList, Dictionary<NodeId, string> names)
        {
            // Stores the caller's list by reference, and names is not used.
            SelectedItems = idList;
        }

        public List<NodeId> GetListIDs(SQLObject indType, NodeId owner)
        {
            // owner is not used, so every previewed item of the given type is returned, whatever
            // its owner.
            return GetIDsListPreview().Where(x => x.KeyObject.Type == indType).Select(x=>x.KeyObject).ToList();
        }
        #endregion

        #region Additional Methods

        public void AfterDeserilization()
        {
            // The column list is not serialized; as in the live filter, it starts empty again.
            m_icollFilterColumns = new List<IFilterColumn>();
        }
        #endregion

        #region backup

        public IList ListDetailsUDB => null;

        public IList ListDetailsZOS => null;


        public void SelectAllQueries()
        {
        }

        public void CompileFilterProcessor(IList listUDB, IList ZOS)
        {
        }

       
        public override CNS2Database GetRoutinesOnSource(List<NodeId> routineIds)
        {
            // Count() below one means the loader fills the model only while it has no nodes;
            // routineIds is not used, and the whole database is returned.
            if (database.GetNodesFullList().Count() <= 0)// fill the data only on first filter packet creation
            {
                // fill routines
                loader.Fill();
            }
            return this.database;
        }
        #endregion
    }
}
