/*
 * Edits a database tablespace across four pages: general parameters in a property grid, containers
 * grouped by stripe set, per-partition resizing of existing containers, and a space estimator.
 * MapOriginalCnsObjectToControls loads the original node into a TablespaceProperties object and
 * the container lists. The grids and handlers then change that shared state. GetScript validates
 * it, and MapControlsToTargetCnsObject writes it to a target node for scripting. In alter mode
 * each existing container and partition gets a ContainerAction that collects size edits;
 * AddContainer emits the matching action in place of the plain container.
 */
using EnterpriseDT.Net.Ftp;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.Admin;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.FTP;
using Quest.Toad.DB2.Trl.BufferPool;
using Quest.Toad.DB2.Trl.DBPartitionGroups;
using Quest.Toad.DB2.Trl.StorageGroup;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Partition;
using Quest.Toad.FTP;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.Tablespace
{
    /// <summary>
    /// Members such as IsAlter, IsCreate, Connection, Controller and the page and grid plumbing
    /// come from the base form. This class adds the tablespace-specific load, validation, editing
    /// and store logic.
    /// </summary>
    public sealed class TablespaceEditorForm : DB2DoeFormWithControllerSupport
    {
        /// <summary>
        /// Byte counts used by the size arithmetic. space512B seeds the long-field doubling loop
        /// and is the compact LOB overhead. space1K seeds the LOB doubling loop and is the K unit.
        /// space12K is the system-managed index minimum, space32K the system-managed long-field
        /// rounding unit, space128K the per-container LOB block, and space1M and space1G the M and
        /// G units.
        /// </summary>
        private static long space512B = 512;
        private static long space1K = 1024;
        private static long space12K = 12 * 1024;
        private static long space32K = 32 * 1024;
        private static long space128K = 128 * 1024;
        private static long space1M = 1024 * 1024;
        private static long space1G = 1024 * 1024 * 1024;
        /// <summary>
        /// Localized labels. fileType and deviceType fill the container type combo in that order,
        /// so index 1 there means Device. strNew is the suffix that marks a stripe set added in
        /// this session.
        /// </summary>
        readonly static string fileType = Global.GetString("File");
        readonly static string deviceType = Global.GetString("Device");
        readonly static string strNew = Global.GetString("(new)");

        /// <summary>
        /// Container layout of the tablespace. Automatic hides or disables container editing,
        /// Database shows sizes and stripe sets, and System hides the size column.
        /// </summary>
        public enum ContainerType { Automatic, Database, System };

        /// <summary>
        /// Pending size change for one existing container on one partition in alter mode. It starts
        /// as a Resize to the original size. Adjust folds later edits into a single resize, extend
        /// or reduce amount, which GenerateCNSContainer emits.
        /// </summary>
        private sealed class ContainerAction : ICloneable
        {
            /// <summary>
            /// The owning form, read for its current page size whenever a bare page count must be
            /// converted to bytes.
            /// </summary>
            private readonly TablespaceEditorForm m_editorForm;
            private readonly TSContainerType m_containerType;
            private readonly string m_containerName;
            private readonly long m_stripeSet;
            private readonly int m_partition;
            /// <summary>
            /// Direction of the pending change. Resize means m_sizeChange is an absolute target;
            /// Extend and Reduce mean it is a delta.
            /// </summary>
            private CNS2Tablespace_UDB.TSContainer.ChangeSizeInd m_changeType;
            private readonly string m_origSize;
            /// <summary>
            /// Pending amount as text: a number with an optional K, M or G suffix, where a bare
            /// number counts pages. Empty means no change, so GenerateCNSContainer falls back to
            /// m_origSize.
            /// </summary>
            private string m_sizeChange;

            public ContainerAction(TablespaceEditorForm editorForm, TSContainerType containerType, string containerName, string stripeSet, string partition, string origSize)
            {
                m_editorForm = editorForm;
                m_containerType = containerType;
                m_containerName = containerName;
                // An unparsable stripe set or partition leaves 0, because TryParse writes 0 when
                // it fails.
                m_stripeSet = 0;
                long.TryParse(stripeSet, out m_stripeSet);
                m_partition = 0;
                int.TryParse(partition, out m_partition);
                m_changeType = CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize;
                m_origSize = origSize;
                m_sizeChange = string.Empty;
            }

            /// <summary>
            /// Identity test used to find the action for a container and partition. Type, name,
            /// numeric stripe set and partition must all agree; a container whose stripe set is not
            /// numeric never matches.
            /// </summary>
            public bool Matches(ContainerProperties container, int partition)
            {
                long stripeSet;
                if (!long.TryParse(container.StripeSet, out stripeSet))
                    return false;
                return m_containerType == container.Type && m_containerName == container.Name &&
                    m_stripeSet == stripeSet && m_partition == partition;
            }

            /// <summary>
            /// Folds a new edit into the pending one. Pending Extend 10M then Reduce 4M compares
            /// 10M with 4M; the pending amount is larger, so it becomes Extend 6M. Pending Extend
            /// 4M then Reduce 10M flips to Reduce 6M. Extend 4M then Reduce 4M cancels back to
            /// Resize with no amount.
            /// </summary>
            public void Adjust(CNS2Tablespace_UDB.TSContainer.ChangeSizeInd changeType, string sizeAmount)
            {
                // The new edit replaces whatever was recorded when nothing is pending or when it
                // is an absolute Resize. The initial state is Resize with an empty amount, so the
                // first edit always lands here.
                if (string.IsNullOrEmpty(m_sizeChange) || changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize)
                {
                    m_changeType = changeType;
                    m_sizeChange = sizeAmount;
                }
                else if (m_changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize)
                {
                    if (changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Extend)
                        Add(sizeAmount);
                    else
                        Subtract(m_sizeChange, sizeAmount);
                }
                else if ((m_changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Extend && changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Extend) ||
                    (m_changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Reduce && changeType == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Reduce))
                    Add(sizeAmount);
                else
                {
                    // Opposite directions: the larger delta keeps its direction, reduced by the
                    // smaller one.
                    int compare = Compare(sizeAmount);
                    if (compare == 0)
                    {
                        m_changeType = CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize;
                        m_sizeChange = string.Empty;
                    }
                    else if (compare < 0)
                    {
                        Subtract(sizeAmount, m_sizeChange);
                        m_changeType = changeType;
                    }
                    else
                        Subtract(m_sizeChange, sizeAmount);
                }
            }

            /// <summary>
            /// Adds sizeAmount to m_sizeChange. Matching suffixes add as plain numbers. Mixed
            /// suffixes go through bytes: "10M" + "512K" = 10485760 + 524288 = 11010048 bytes. That
            /// is not a whole number of megabytes, so SetChangeSize writes "10752K".
            /// </summary>
            private void Add(string sizeAmount)
            {
                char type1, type2;
                long size1 = TablespaceEditorForm.ParseSize(m_sizeChange, out type1);
                long size2 = TablespaceEditorForm.ParseSize(sizeAmount, out type2);
                if (type1 == type2)
                {
                    size1 += size2;
                    m_sizeChange = size1.ToString() + type1.ToString();
                }
                else
                {
                    size1 = AbsoluteSize(size1, type1);
                    size2 = AbsoluteSize(size2, type2);
                    size1 += size2;
                    SetChangeSize(size1);
                }
            }

            /// <summary>
            /// Stores sizeAmount1 minus sizeAmount2 into m_sizeChange. Suffixes are handled as in
            /// Add. In the opposite-direction case, Adjust passes the larger delta first.
            /// </summary>
            private void Subtract(string sizeAmount1, string sizeAmount2)
            {
                char type1, type2;
                long size1 = TablespaceEditorForm.ParseSize(sizeAmount1, out type1);
                long size2 = TablespaceEditorForm.ParseSize(sizeAmount2, out type2);
                if (type1 == type2)
                {
                    size1 -= size2;
                    m_sizeChange = size1.ToString() + type1.ToString();
                }
                else
                {
                    size1 = AbsoluteSize(size1, type1);
                    size2 = AbsoluteSize(size2, type2);
                    size1 -= size2;
                    SetChangeSize(size1);
                }
            }

            /// <summary>
            /// Writes a byte count back as text using the largest of G, M or K that divides it
            /// exactly; 3221225472 bytes gives "3G". Otherwise the value becomes a page count at
            /// the current page size, and integer division drops any remainder.
            /// </summary>
            private void SetChangeSize(long size)
            {
                if ((size % TablespaceEditorForm.space1G) == 0)
                {
                    size = size / TablespaceEditorForm.space1G;
                    m_sizeChange = size.ToString() + "G";
                }
                else if ((size % TablespaceEditorForm.space1M) == 0)
                {
                    size = size / TablespaceEditorForm.space1M;
                    m_sizeChange = size.ToString() + "M";
                }
                else if ((size % TablespaceEditorForm.space1K) == 0)
                {
                    size = size / TablespaceEditorForm.space1K;
                    m_sizeChange = size.ToString() + "K";
                }
                else
                {
                    // The page size is read from the form's properties at the moment of the call,
                    // so a later page-size change also changes how bare page counts are
                    // interpreted.
                    long pageSize = TablespaceProperties.XlatePageSize(m_editorForm.m_tablespaceProperties.PageSize);
                    size = size / pageSize;
                    m_sizeChange = size.ToString();
                }
            }

            /// <summary>
            /// Returns 1, -1 or 0 comparing the pending amount with sizeAmount. Differing suffixes
            /// are compared in bytes; matching ones are compared as plain numbers.
            /// </summary>
            private int Compare(string sizeAmount)
            {
                char type1, type2;
                long size1 = TablespaceEditorForm.ParseSize(m_sizeChange, out type1);
                long size2 = TablespaceEditorForm.ParseSize(sizeAmount, out type2);
                if (type1 != type2)
                {
                    size1 = AbsoluteSize(size1, type1);
                    size2 = AbsoluteSize(size2, type2);
                }
                if (size1 > size2)
                    return 1;
                else if (size2 > size1)
                    return -1;
                return 0;
            }

            /// <summary>
            /// Converts a parsed amount to bytes. Any character other than G, M or K, including the
            /// blank from ParseSize, means the number counts pages of the current page size.
            /// </summary>
            private long AbsoluteSize(long size, char sizeType)
            {
                switch (sizeType)
                {
                    case 'G':
                        return size * TablespaceEditorForm.space1G;
                    case 'M':
                        return size * TablespaceEditorForm.space1M;
                    case 'K':
                        return size * TablespaceEditorForm.space1K;
                    default:
                        return size * TablespaceProperties.XlatePageSize(m_editorForm.m_tablespaceProperties.PageSize);
                }
            }

            /// <summary>
            /// Builds the container sent to the target node. Device maps to Device and everything
            /// else to File. The size is the pending amount or, when none, the original size.
            /// ResizeAlgo tells the scripter whether that size is absolute or a delta.
            /// </summary>
            public CNS2Tablespace_UDB.TSContainer GenerateCNSContainer()
            {
                CNS2Tablespace_UDB.TSContainer.TypeInd containerType = (m_containerType == TSContainerType.Device) ? CNS2Tablespace_UDB.TSContainer.TypeInd.Device :
                    CNS2Tablespace_UDB.TSContainer.TypeInd.File;
                SizeExt containerSize;
                if (!string.IsNullOrEmpty(m_sizeChange))
                    containerSize = TablespaceEditorForm.GenerateSizeExt(m_sizeChange);
                else
                    containerSize = TablespaceEditorForm.GenerateSizeExt(m_origSize);
                CNS2Tablespace_UDB.TSContainer container = new CNS2Tablespace_UDB.TSContainer(m_containerName, containerSize, containerType, m_stripeSet);
                container.ResizeAlgo = m_changeType;
                return container;
            }

            /// <summary>
            /// Field-for-field constructor used only by Clone, so the parsed stripe set and
            /// partition are copied as they are, not reparsed.
            /// </summary>
            private ContainerAction(TablespaceEditorForm editorForm, TSContainerType containerType, string containerName, long stripeSet, int partition,
                CNS2Tablespace_UDB.TSContainer.ChangeSizeInd changeType, string origSize, string sizeChange)
            {
                m_editorForm = editorForm;
                m_containerType = containerType;
                m_containerName = containerName;
                m_stripeSet = stripeSet;
                m_partition = partition;
                m_changeType = changeType;
                m_origSize = origSize;
                m_sizeChange = sizeChange;
            }

            /// <summary>
            /// SetStorage keeps clones of matching actions when it rebuilds the action list. A
            /// clone shares the form reference but has its own change state.
            /// </summary>
            public object Clone()
            {
                return new ContainerAction(m_editorForm, m_containerType, m_containerName, m_stripeSet, m_partition, m_changeType, m_origSize, m_sizeChange);
            }
        }

        /// <summary>
        /// Starts as Automatic, the enum's default. The first assignment of System in
        /// MapOriginalCnsObjectToControls therefore runs the setter's reset logic.
        /// </summary>
        private ContainerType m_currentContainerType;
        private TablespaceProperties m_tablespaceProperties;
        /// <summary>
        /// Stripe sets stashed by ResetContainers when the layout switches away from Database or
        /// System. Switching back restores what was entered.
        /// </summary>
        private SortedList<string, List<ContainerProperties>> m_stripeSets_DMS;
        private SortedList<string, List<ContainerProperties>> m_stripeSets_SMS;
        /// <summary>
        /// In alter mode holds one action per existing container and original partition. It is
        /// filled while loading and rebuilt by SetStorage. RecordContainerAction only adjusts
        /// entries already here and never adds new ones.
        /// </summary>
        private List<ContainerAction> m_ContainerActions = new List<ContainerAction>();
        private readonly bool m_DBALicensed;
        /// <summary>
        /// FTP connection and last folder shared with the folder-browser editor across its Enter
        /// and EditValueChanged events. Dispose starts closing the connection.
        /// </summary>
        private ToadFTPConnection m_ftp;
        private string m_lastPath = String.Empty;
        /// <summary>
        /// Set from the connection's server type in InitfbEditor; fbEditor_Enter uses it to enable
        /// the first browse button.
        /// </summary>
        private bool m_isWindows;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_fbEditor;
        EventHandler fbEditorChangedEvent;

        public TablespaceEditorForm()
        {
            InitializeComponent();
            InitController(typeof(TablespaceEditorForm), SQLObject.Tablespace);
            // The space calculator page can be shown only when this flag is true. That needs a
            // beta build or the DBA option, and the analysts application never gets it.
            m_DBALicensed = (Global.IsBeta || MapValidation.CurrToadOptions.Db2LuwDba) && !MapValidation.IsAnalystsApp();
            objectTypeColumn.OptionsColumn.AllowSort = false;
            objectCountColumn.OptionsColumn.AllowSort = false;
            maxRowsColumn.OptionsColumn.AllowSort = false;
            avgRowLenColumn.OptionsColumn.AllowSort = false;
        }

        public ToadFTPConnection FTPConnection
        {
            get { return m_ftp; }
            set { m_ftp = value; }
        }

        public bool IsWindows
        {
            get { return m_isWindows; }
        }

        public string LastPath
        {
            get { return m_lastPath; }
            set { m_lastPath = value; }
        }

        /// <summary>
        /// Menu entry point. No selected object does nothing, one object opens this single editor
        /// through Alter, and several go to the multi-object editor.
        /// </summary>
        public static void AlterTS(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

            if (entry != null)
            {
                ITrl[] trlList = entry.UIInvocationPoint.GetDataTrls();
                if (trlList.Length == 0)
                {
                    return;
                }
                else if (trlList.Length == 1)
                {
                    Alter(sender, e);
                }
                else
                {
                    TablespaceEditorMulti.AlterTS(sender, e);
                }
            }
        }

        /// <summary>
        /// An empty or single selection is always enabled. A multi-selection is disabled when the
        /// first object's connection passes the freeware check.
        /// </summary>
        public static void CheckAlterTSEnabled(DevExpress.XtraBars.BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);

            if (entry != null)
            {
                ITrl[] trlList = entry.UIInvocationPoint.GetDataTrls();
                if (trlList.Length <= 1)
                    item.Enabled = true;
                else
                   item.Enabled = ! MapValidation.IsValidFreeware(trlList[0].Connection); 
            }
        }

        /// <summary>
        /// Binds the name box as the object-name qualifier and gives all four pages the same help
        /// file, each with its own topic, before the base initialization runs.
        /// </summary>
        protected override void Initialize()
        {
            AddQualifierControl(DB2BaseDoeForm.QualifierTypeEnum.ObjectName, this.txtName);

            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.doePageControlContainers, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.doePageControlStorage, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.doePageControlSpace, "TS90.chm");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "121");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlContainers, "127");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlStorage, "120");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlSpace, "123");
            
            base.Initialize();
        }

        /// <summary>
        /// Tells the base form which object reference type this editor opens.
        /// </summary>
        protected override Type TrlType
        {
            get { return typeof(TablespaceTrl); }
        }

        /// <summary>
        /// Collects validation errors and, only when there are none, generates the script and wraps
        /// it in a create or edit notification. Each ScriptError names the page and control to
        /// focus, plus a grid property or container node where given. Errors are reported in the
        /// order the checks run.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo retScriptInfo = new ScriptInfo();
            bool bExtentSizeValid = true;

            if (DB2BaseDoeForm.IsNullOrWhiteSpace(this.txtName.Text))
                retScriptInfo.Errors.Add(new ScriptError(GlobalString.MissingName, GlobalString.EnterName, this.doePageControlGeneral, this.txtName));

            // Page size and buffer pool consistency is checked only when no buffer pool has been
            // chosen.
            if (m_tablespaceProperties.BufferPool == null)
                ValidatePageSize(retScriptInfo);
            
            // The result gates the total-size check further down, which divides container sizes by
            // the extent size.
            bExtentSizeValid = ValidateExtentSize(retScriptInfo);

            if (!PrefetchSizePropertyControl.ValidatePrefetchSize(m_tablespaceProperties.PrefetchSize))
                retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid prefetch size"),
                    Global.GetString("Invalid prefetch size specification format"), this.doePageControlGeneral, this.ParameterPropertyGrid, "PrefetchSize"));
            // Increase and maximum sizes matter only with auto-resize, so their formats are
            // checked only then.
            if (m_tablespaceProperties.AutoResize && !IncreaseSizePropertyControl.ValidateIncreaseSize(m_tablespaceProperties.IncreaseSize))
                retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid increase size"),
                    Global.GetString("Invalid increase size specification format"), this.doePageControlGeneral, this.ParameterPropertyGrid,
                    "IncreaseSize"));
            if (m_tablespaceProperties.AutoResize && !MaxSizePropertyControl.ValidateMaxSize(m_tablespaceProperties.MaxSize))
                retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid maximum size"),
                    Global.GetString("Invalid maximum size specification format"), this.doePageControlGeneral, this.ParameterPropertyGrid,
                    "MaxSize"));
            // A data tag of -1 is the INHERIT case named in the message, which only automatic
            // storage accepts.
            if (m_tablespaceProperties.ManagedByAuto != TSManagedByAuto.AUTOMATIC && m_tablespaceProperties.DataTag == -1)
                retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid data tag"),
                    Global.GetString("INHERIT can't be specified if the table space is not defined using automatic storage"), this.doePageControlGeneral, this.ParameterPropertyGrid,
                    "DataTag"));

            // Automatic storage has no user containers, so these checks apply only to the System
            // and Database layouts.
            if (m_currentContainerType != ContainerType.Automatic)
            {
                if (m_tablespaceProperties.ContainerCount <= 0)
                    retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing container"),
                        Global.GetString("Please specify containers"), this.doePageControlContainers, this.btnAddContainer));
                else
                {
                    // bMissingContainers starts true only when the tablespace has available
                    // partitions. Any container without an explicit partition list clears it,
                    // since such a container is added for every partition.
                    TrlCollection partitions = m_tablespaceProperties.Available;
                    bool bMissingContainers = partitions.Count > 0;
                    foreach (List<ContainerProperties> stripeSets in m_tablespaceProperties.StripeSets.Values)
                    {
                        foreach (ContainerProperties container in stripeSets)
                        {
                            if (string.IsNullOrEmpty(container.Name))
                            {
                                string strRetMsg = Global.GetString("Missing container name");
                                string strError = Global.GetString("Required container name not provided");

                                // Errors in the stripe set on screen point at the container's
                                // node. Errors in another stripe set point at the stripe-set
                                // selector, because those containers are not in the list.
                                if (container.StripeSet == this.GetCurrentStripeSet())
                                    retScriptInfo.Errors.Add(new ScriptError(strRetMsg, strError,
                                        this.doePageControlContainers, this.containerList, container.Tag));
                                else
                                    retScriptInfo.Errors.Add(new ScriptError(strRetMsg, strError,
                                        this.doePageControlContainers, this.cbxStripeSet));
                            }

                            if (m_currentContainerType == ContainerType.Database && !ContainerSizePropertyControl.ValidateContainerSize(container.Size))
                            {
                                string strRetMsg = Global.GetString("Invalid container size");
                                string strError = Global.GetString("Invalid size specification format for container {0}", container.Name);
                                if (container.StripeSet == this.GetCurrentStripeSet())
                                    retScriptInfo.Errors.Add(new ScriptError(strRetMsg, strError,
                                        this.doePageControlContainers, this.containerList, container.Tag));
                                else
                                    retScriptInfo.Errors.Add(new ScriptError(strRetMsg, strError,
                                        this.doePageControlContainers, this.cbxStripeSet));
                            }

                            if (container.Partitions.PartitionList.Count == 0)
                                bMissingContainers = false;
                        }
                    }

                    // Builds text such as "(1, 2, 3)" from the names of all available partitions
                    // for the message.
                    if (bMissingContainers)
                    {
                        string strPartitions = string.Empty;
                        foreach (ITrl trl in partitions)
                        {
                            if (string.IsNullOrEmpty(strPartitions))
                                strPartitions += "(";
                            else
                                strPartitions += ", ";
                            strPartitions += trl.Name;
                        }
                        strPartitions += ")";

                        retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing container information"),
                            Global.GetString("Missing required container information for partition(s) {0}", strPartitions), this.doePageControlContainers,
                            this.btnAddContainer));
                    }

                    // The total-size rule runs only for the Database layout with a non-empty
                    // extent size that passed validation, because IsTableSpaceSizeValid divides by
                    // that size.
                    if (m_currentContainerType == ContainerType.Database && !string.IsNullOrEmpty(m_tablespaceProperties.ExtentSize)
                        && bExtentSizeValid && !IsTableSpaceSizeValid())
                        retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid containers size"),
                            Global.GetString("The total tablespace size must accomodate 5 extents plus 1 extent per container."), this.doePageControlContainers,
                            this.containerPropertyGrid, "Size"));

                }
            }

            // Add to the notification info
            if (retScriptInfo.Errors.Count == 0)
            {
                NotificationInfo ni;
                if (!IsAlter)
                {
                    // A new tablespace has no reference yet, so one is built from the entered name
                    // under a placeholder schema. An alter reports against the existing reference.
                    TrlParser newTrl = new TrlParser(this.Connection.TypeTrl);
                    newTrl.Type = "TABLESPACE";
                    newTrl.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
                    newTrl.DatabaseObject = TrlUtil.RealObjectName(this.txtName.Text);
                    ni = new NotificationInfo(ObjectActivity.Create, new TablespaceTrl(newTrl.Trl, this.Connection));
                }
                else
                    ni = new NotificationInfo(ObjectActivity.Edit, this.Trl);

                // An empty script adds no notification entry.
                string Script = this.GenerateScript();
                if (!string.IsNullOrEmpty(Script))
                {
                    ni.Append(Script);
                    retScriptInfo.NotificationInfo.Add(ni);
                }
            }

            return retScriptInfo;
        }

        /// <summary>
        /// Looks up the buffer pools listed for the chosen page size. An empty list gives a
        /// page-size error; a list without IBMDEFAULTBP asks for a buffer pool to be selected.
        /// </summary>
        private void ValidatePageSize(ScriptInfo retScriptInfo)
        {
            ITrl trlBufferPool = m_tablespaceProperties.BufferPoolList;
            ITrlList lstBufferPool = trlBufferPool as ITrlList;
            
            TrlCollection col = lstBufferPool.GetTrls();
            if (col.Count <= 0)
                retScriptInfo.Errors.Add(new ScriptError(Global.GetString("No bufferpools for page size"),
                    Global.GetString("No bufferpools exist for selected page size"), this.doePageControlGeneral, this.ParameterPropertyGrid,
                    "PageSize"));
            else
            {
                bool bFindIBMDefault = false;
                foreach (ITrl trl in col)
                {
                    if (trl.Name == "IBMDEFAULTBP")
                    {
                        bFindIBMDefault = true;
                        break;
                    }
                }
                if (!bFindIBMDefault)
                    retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing bufferpool selection"),
                        Global.GetString("Select a bufferpool for the specified page size"), this.doePageControlGeneral, this.ParameterPropertyGrid,
                        "BufferPool"));
            }
        }

        /// <summary>
        /// Returns false only when it adds an extent-size error. Automatic storage with a blank or
        /// "0" extent is accepted at once. Otherwise the format is checked, then the size is
        /// converted to bytes and divided by the page size; a result such as 1 or 300 pages falls
        /// outside 2 to 256 and fails.
        /// </summary>
        private bool ValidateExtentSize(ScriptInfo retScriptInfo)
        {
            if (m_tablespaceProperties.ManagedByAuto == TSManagedByAuto.AUTOMATIC && (string.IsNullOrWhiteSpace(m_tablespaceProperties.ExtentSize) || m_tablespaceProperties.ExtentSize == "0"))
            {
                return true;
            }
            bool bExtentSizeValid = true;
            if (!ExtentSizePropertyControl.ValidateExtentSize(m_tablespaceProperties.ExtentSize))
            {
                retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid extent size"), Global.GetString("Invalid extent size specification format"),
                    this.doePageControlGeneral, this.ParameterPropertyGrid, "ExtentSize"));
                bExtentSizeValid = false;
            }
            else if (!string.IsNullOrEmpty(m_tablespaceProperties.ExtentSize))
            {
                long lSizeInBytes = TablespaceProperties.XlateSizeText(m_tablespaceProperties.ExtentSize, m_tablespaceProperties.PageSize);
                long lPageSize = TablespaceProperties.XlatePageSize(m_tablespaceProperties.PageSize);
                long lSizeInPages = lSizeInBytes / lPageSize;
                if (lSizeInPages < 2 || lSizeInPages > 256)
                {
                    retScriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid extent size"), Global.GetString("Valid range for Extent Size is 2 to 256 pages"),
                        this.doePageControlGeneral, this.ParameterPropertyGrid, "ExtentSize"));
                    bExtentSizeValid = false;
                }
            }
            return bExtentSizeValid;
        }

        /// <summary>
        /// Changing the type first stashes the old stripe sets and restores or creates the new
        /// ones, then sets which pages and stripe-set controls are visible. Assigning the current
        /// value again does nothing.
        /// </summary>
        public ContainerType CurrentContainerType
        {
            get { return m_currentContainerType; }
            set
            {
                if (m_currentContainerType != value)
                {
                    this.ResetContainers(m_currentContainerType, value);
                    m_currentContainerType = value;
                    this.doePageControlContainers.Enabled = true;
                    switch (m_currentContainerType)
                    {
                        // Automatic has no containers to edit. On alter the page stays visible but
                        // disabled, on create it is hidden, and the storage and space pages are
                        // hidden either way.
                        case ContainerType.Automatic:
                            if (IsAlter)
                            {
                                this.doePageControlContainers.ShowPage = true;
                                this.doePageControlContainers.Enabled = false;
                            }
                            else
                            {
                                this.doePageControlContainers.ShowPage = false;
                            }
                            this.doePageControlStorage.ShowPage = false;
                            this.doePageControlSpace.ShowPage = false;
                            break;
                        // System layout hides the size column (index 2) and the stripe-set
                        // controls. The space page shows only with the DBA flag and a REGULAR or
                        // LARGE data type.
                        case ContainerType.System:
                            {
                                this.doePageControlContainers.ShowPage = true;
                                this.doePageControlStorage.ShowPage = false;
                                this.containerList.Columns[2].VisibleIndex = -1;
                                this.lblStripeSet.Visible = false;
                                this.cbxStripeSet.Visible = false;
                                this.btnAddStripeSet.Visible = false;
                                this.SetLists();
                                if (!m_DBALicensed || (m_tablespaceProperties.TSDataType != TSType.REGULAR && m_tablespaceProperties.TSDataType != TSType.LARGE))
                                    this.doePageControlSpace.ShowPage = false;
                                else
                                    this.doePageControlSpace.ShowPage = true;
                                break;
                            }
                        case ContainerType.Database:
                            {
                                this.doePageControlContainers.ShowPage = true;
                                // Stripe sets and the storage page are offered only when altering;
                                // a new Database tablespace edits just its initial stripe set.
                                // SetLists then hides the storage page again if it ends up with no
                                // rows.
                                if (IsAlter)
                                {
                                    this.doePageControlStorage.ShowPage = true;
                                    this.lblStripeSet.Visible = true;
                                    this.cbxStripeSet.Visible = true;
                                    this.btnAddStripeSet.Visible = true;
                                }
                                else
                                {
                                    this.doePageControlStorage.ShowPage = false;
                                    this.lblStripeSet.Visible = false;
                                    this.cbxStripeSet.Visible = false;
                                    this.btnAddStripeSet.Visible = false;
                                }
                                this.containerList.Columns[2].VisibleIndex = 2;
                                this.SetLists();
                                if (!m_DBALicensed || (m_tablespaceProperties.TSDataType != TSType.REGULAR && m_tablespaceProperties.TSDataType != TSType.LARGE))
                                    this.doePageControlSpace.ShowPage = false;
                                else
                                    this.doePageControlSpace.ShowPage = true;
                                break;
                            }
                    }

                }
            }
        }

        /// <summary>
        /// Requests to show the space page are ignored without the DBA flag.
        /// </summary>
        public bool ShowSpaceCalculator
        {
            get { return this.doePageControlSpace.ShowPage; }
            set
            {
                if (!m_DBALicensed)
                    this.doePageControlSpace.ShowPage = false;
                else
                    this.doePageControlSpace.ShowPage = value;
            }
        }

        private string GetDatabaseObject()
        {
            if (string.IsNullOrEmpty(this.txtName.Text))
                return string.Empty;

            return this.txtName.Text;
        }

        /// <summary>
        /// Reads the database's PAGESIZE configuration parameter and maps 4096, 8192, 16384 or
        /// 32768 bytes to the matching enum. Any other value, a non-numeric value, a connection of
        /// another type, or any exception leaves 4KB.
        /// </summary>
        private TSPageSize getDefaultPageSize()
        {
            TSPageSize RetVal = TSPageSize._4KB;
            DB2ToadConnection db2 = this.Connection as DB2ToadConnection;
            if (db2 != null)
            {
                try
                {
                    DatabaseVersion dV = db2.Version;
                    DBParametersCollection dbpar = new DBParametersCollection(db2.Database, db2.User, db2.Password, new int[] { dV.Major, dV.Minor, dV.Build }, new string[] { "PAGESIZE" }, false, -1, -1);

                    ConfigParameter param = dbpar["PAGESIZE"];
                    int valPageSize = 0;
                    if (int.TryParse(param.CurrentValue, out valPageSize))
                    {
                        switch (valPageSize)
                        {
                            case (4 * 1024):
                                RetVal = TSPageSize._4KB;
                                break;
                            case (8 * 1024):
                                RetVal = TSPageSize._8KB;
                                break;
                            case (16 * 1024):
                                RetVal = TSPageSize._16KB;
                                break;
                            case (32 * 1024):
                                RetVal = TSPageSize._32KB;
                                break;
                        }
                    }
                }
                catch
                {
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Copies the original node into m_tablespaceProperties and rebuilds the stripe-set
        /// containers. Setting Database here swaps in a fresh stripe-set dictionary, so containers
        /// are added only after the layout has been decided.
        /// </summary>
        private void SetTablespaceProperties(CNS2Tablespace_UDB node)
        {
            this.txtName.Text = DB2BaseDoeForm.NameToUI(node.Name);

            switch (node.Type)
            {
                case CNS2Tablespace.TypeInd.REGULAR:
                    m_tablespaceProperties.TSDataType = TSType.REGULAR;
                    break;
                case CNS2Tablespace.TypeInd.LARGE:
                    m_tablespaceProperties.TSDataType = TSType.LARGE;
                    break;
                case CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY:
                    m_tablespaceProperties.TSDataType = TSType.SYSTEM_TEMPORARY;
                    break;
                case CNS2Tablespace.TypeInd.USER_TEMPORARY:
                    m_tablespaceProperties.TSDataType = TSType.USER_TEMPORARY;
                    break;
                default:
                    break;
            }

            // Everything not managed by DATABASE starts as SYSTEM. Init89Properties may later
            // switch ManagedByAuto to AUTOMATIC.
            TSManagedBy managedBy = TSManagedBy.SYSTEM;
            TSManagedByAuto managedByAuto = TSManagedByAuto.SYSTEM;
            this.CurrentContainerType = ContainerType.System;

            if (node.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
            {
                managedBy = TSManagedBy.DATABASE;
                managedByAuto = TSManagedByAuto.DATABASE;
                this.CurrentContainerType = ContainerType.Database;
            }
            m_tablespaceProperties.ManagedBy = managedBy;
            m_tablespaceProperties.ManagedByAuto = managedByAuto;

            // Data tag and storage group are read only for V10 and later. The storage group
            // reference is built from the encoded name under a placeholder schema.
            if (this.Connection.Version >= Constants.Versions.V10)
            {
                m_tablespaceProperties.DataTag = node.DataTag;
                if (!string.IsNullOrEmpty(node.StorageGroup))
                {
                    m_tablespaceProperties.StorageGroup = new StorageGroupTrl(this.Connection.TypeTrl.Location + "STORGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + Quest.Toad.Trl.TrlParser.Encode(node.StorageGroup), this.Connection);
                }
            }

            // Partition group and buffer pool references are built from the node's names under the
            // same placeholder schema.
            m_tablespaceProperties.PartitionGroup = new DBPartitionGroupSQLTrl(this.Connection.TypeTrl.Location + "DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + node.PartitionGroup, this.Connection);

            m_tablespaceProperties.TransferRate = Convert.ToDecimal(node.Transferrate);
            m_tablespaceProperties.Overhead = Convert.ToDecimal(node.Overhead);
            m_tablespaceProperties.TableRecovery = node.DroppedTblRecoveryOn;
            m_tablespaceProperties.Comment = node.Comments;

            //page size
            int valPageSize = node.PageSize / 1024;
            // The page size in KB rounds up to the next supported size. 2048 bytes gives 2 and
            // maps to 4KB, 8192 gives 8KB, and anything over 16, such as 65536, maps to 32KB.
            if (valPageSize <= 4)
            {
                m_tablespaceProperties.PageSize = TSPageSize._4KB;
            }
            else
            {
                if (valPageSize <= 8)
                {
                    m_tablespaceProperties.PageSize = TSPageSize._8KB;
                }
                else
                {
                    if (valPageSize <= 16)
                    {
                        m_tablespaceProperties.PageSize = TSPageSize._16KB;
                    }
                    else
                    {
                        m_tablespaceProperties.PageSize = TSPageSize._32KB;
                    }
                }
            }

            m_tablespaceProperties.BufferPool = new BufferPoolTrl(this.Connection.TypeTrl.Location + "BUFFER/QUEST_SCHEMA_PLACE_HOLDER/" + node.BufferPool, this.Connection);

            m_tablespaceProperties.ExtentSize = node.ExtentSize.ToString();
            // A prefetch of -1 is shown as the localized Automatic text;
            // MapControlsToTargetCnsObject turns it back into -1.
            if (node.PrefetchSize.Value == -1)
            {
                m_tablespaceProperties.PrefetchSize = GlobalString.Automatic;
            }
            else
            {
                m_tablespaceProperties.PrefetchSize = node.PrefetchSize.ToString();
            }

            // Storage management, file-system caching and auto-resize attributes are read only
            // when the properties report IsV819.
            if (m_tablespaceProperties.IsV819)
                this.Init89Properties(node);

            //Containers
            string stripeSetKey;

            // Containers arrive per partition. The same container (name, stripe set and size) seen
            // on several partitions is merged into one ContainerProperties holding all those
            // partitions, so the grid shows one row per distinct container.
            foreach (int iPart in node.Containers.Keys)
            {
                foreach (CNS2Tablespace_UDB.TSContainer container in node.Containers[iPart])
                {
                    stripeSetKey = container.StripeSet.ToString();
                    // Create-like copies keep only stripe set 0.
                    if (this.IsCreateLike && stripeSetKey != "0")
                        continue;
                    if (!m_tablespaceProperties.StripeSets.ContainsKey(stripeSetKey))
                        m_tablespaceProperties.StripeSets.Add(stripeSetKey, new List<ContainerProperties>());

                    ContainerProperties combinedContainer = null;

                    foreach (List<ContainerProperties> stripeSetList in m_tablespaceProperties.StripeSets.Values)
                    {
                        // Searches every stripe set for an entry with the same name, stripe set
                        // and size text. SingleOrDefault gives null when none matches.
                        combinedContainer = stripeSetList.SingleOrDefault(
                                  c => (c.Name == container.Name) && (c.StripeSet == container.StripeSet.ToString()) && (c.Size == container.TotalSize.ToString())
                                 );
                        if (combinedContainer != null) break;
                    }

                    if (combinedContainer != null)
                    {
                        combinedContainer.Partitions.Add(iPart.ToString());
                        // In alter mode each partition is also recorded as original and gets its
                        // own ContainerAction, starting at the container's current size. These
                        // later drive the storage page and resizing.
                        if (this.IsAlter)
                        {
                            combinedContainer.Partitions.AddOrig(iPart.ToString());
                            m_ContainerActions.Add(new ContainerAction(this, combinedContainer.Type, combinedContainer.Name,
                                stripeSetKey, iPart.ToString(), combinedContainer.Size));
                        }
                    }
                    else
                    {
                        // New containers are marked IsNew only on create, so the existing
                        // containers of an altered tablespace count as already present. The size
                        // text comes from XlatePages with gigabytes allowed.
                        ContainerProperties containerProperties = new ContainerProperties(m_tablespaceProperties);
                        containerProperties.Name = container.Name;
                        containerProperties.IsNew = !this.IsAlter;
                        containerProperties.StripeSet = stripeSetKey;
                        containerProperties.Size = XlatePages(container.TotalSize, true);
                        m_tablespaceProperties.StripeSets[stripeSetKey].Add(containerProperties);

                        switch (container.Type)
                        {
                            case CNS2Tablespace_UDB.TSContainer.TypeInd.File:
                                containerProperties.Type = TSContainerType.File;
                                break;
                            case CNS2Tablespace_UDB.TSContainer.TypeInd.Device:
                                containerProperties.Type = TSContainerType.Device;
                                break;
                        }
                        containerProperties.Partitions.Add(iPart.ToString());
                        if (this.IsAlter)
                        {
                            containerProperties.Partitions.AddOrig(iPart.ToString());
                            m_ContainerActions.Add(new ContainerAction(this, containerProperties.Type, containerProperties.Name,
                                stripeSetKey, iPart.ToString(), containerProperties.Size));
                        }
                    }

                }
            }
            // Registers the containers with the form, fills the stripe-set selector and, in alter
            // Database mode, builds the storage list.
            this.SetLists();
        }

        /// <summary>
        /// A percentage increase is shown with the culture's percent sign; any other increase is
        /// shown as a KB, MB or GB byte size. An increase of 0 or less leaves the field as it was.
        /// A maximum of -1 shows as None.
        /// </summary>
        private void Init89Properties(CNS2Tablespace_UDB node)
        {
            m_tablespaceProperties.FSCaching = node.FileSystemCaching;
            if (node.ManagedBy == CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE)
            {
                m_tablespaceProperties.ManagedByAuto = TSManagedByAuto.AUTOMATIC;
            }

            m_tablespaceProperties.AutoResize = node.SizeAttributes.Autoresizeable;
            if (node.SizeAttributes.Autoresizeable)
            {
                if (node.SizeAttributes.IncreaseSize > 0)
                {
                    if (node.SizeAttributes.IncreaseSizeInPercent)
                        m_tablespaceProperties.IncreaseSize = node.SizeAttributes.IncreaseSize.ToString() +
                            Application.CurrentCulture.NumberFormat.PercentSymbol;
                    else
                        m_tablespaceProperties.IncreaseSize = XlateKMG(node.SizeAttributes.IncreaseSize);
                }
                if (node.SizeAttributes.MaxSize == -1)
                    m_tablespaceProperties.MaxSize = GlobalString.None;
                else
                    m_tablespaceProperties.MaxSize = XlateKMG(node.SizeAttributes.MaxSize);
            }
        }

        /// <summary>
        /// Formats a page count in the largest whole unit. Sizes that already carry a K, M or G
        /// marker are returned unchanged. With 4096-byte pages, 1024 pages are 4194304 bytes, that
        /// is 4096 KB, giving "4MB". Three pages are 12 KB; 12 is larger than 3, so "3" pages is
        /// kept.
        /// </summary>
        private string XlatePages(SizeExt sizeExt, bool allowGb)
        {
            if (sizeExt.SizeMarker != SizeMarkerInd.None)
                return sizeExt.ToString();

            long lPages = sizeExt.Value;
            long lSize = lPages;
            int pageSize = TablespaceProperties.XlatePageSize(m_tablespaceProperties.PageSize);
            string strSize = string.Empty;
            long lKBSize = lPages * pageSize;
            if (lKBSize >= 1024 && ((lKBSize % 1024) == 0))
            {
                lSize = lKBSize / 1024;
                strSize = "KB";
                if ((lSize % 1024) == 0 )
                {
                    lSize /= 1024;
                    strSize = "MB";
                    // With allowGb false the result stops at MB, even when it divides evenly into
                    // gigabytes.
                    if (allowGb && ((lSize % 1024) == 0))
                    {
                        lSize /= 1024;
                        strSize = "GB";
                    }
                }
            }
            // The unit form is used only when its number is not larger than the page count, so
            // small sizes stay as plain pages.
            if (lSize > lPages)
            {
                lSize = lPages;
                strSize = string.Empty;
            }
            return lSize.ToString() + strSize;
        }

        /// <summary>
        /// Converts bytes to KB with truncation, then steps up to MB and GB only on exact
        /// multiples. 2147483648 bytes gives 2097152 KB, then 2048 MB, then "2GB"; 1536 bytes gives
        /// "1KB".
        /// </summary>
        private string XlateKMG(long size)
        {
            long lSize = size / 1024;
            string strSize = "KB";
            if (lSize >= 1024 && ((lSize % 1024) == 0))
            {
                lSize /= 1024;
                strSize = "MB";
                if ((lSize % 1024) == 0)
                {
                    lSize /= 1024;
                    strSize = "GB";
                }
            }
            return lSize.ToString() + strSize;
        }

        /// <summary>
        /// Checks the rule in the error message: the whole extents in each container, times the
        /// partitions it serves, must total at least 5 plus one per counted container copy. Two
        /// 1000-page containers on one partition each, with 32-page extents, give 31 + 31 = 62
        /// extents, more than 5 + 2.
        /// </summary>
        bool IsTableSpaceSizeValid()
        {
            long totalTablespaceSize = 0;
            long containerPages = 0;

            long extentSizeInBytes = TablespaceProperties.XlateSizeText(m_tablespaceProperties.ExtentSize, m_tablespaceProperties.PageSize);
            foreach (List<ContainerProperties> stripeSets in m_tablespaceProperties.StripeSets.Values)
            {
                foreach (ContainerProperties container in stripeSets)
                {
                    if (!string.IsNullOrEmpty(container.Size))
                    {
                        long partitions = container.Partitions.PartitionList.Count;
                        // A container with no partition list counts once per available partition
                        // on create, and once on alter.
                        if (partitions == 0)
                        {
                            if (IsCreate)
                                partitions = m_tablespaceProperties.Available.Count;
                            else
                                partitions = 1;
                        }
                        totalTablespaceSize += ((TablespaceProperties.XlateSizeText(container.Size, m_tablespaceProperties.PageSize) / extentSizeInBytes) * partitions);
                        containerPages += partitions;
                    }
                }
            }
            return (5 + containerPages) <= totalTablespaceSize;
        }

        /// <summary>
        /// Keeps the base form's DatabaseObject in step with the name box on every text change.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            this.DatabaseObject = this.GetDatabaseObject();
        }

        /// <summary>
        /// Turns "32", "16K", "8M" or "1G" into a SizeExt; no suffix gives no marker, meaning
        /// pages. Empty text, an unparsable number, or a value of 0 or less returns a default
        /// SizeExt.
        /// </summary>
        public static SizeExt GenerateSizeExt(string strSize)
        {
            SizeExt retVal = new SizeExt();
            long size = 0;
            char sizeType;
            SizeMarkerInd sizeMarker = SizeMarkerInd.None;
            if (!string.IsNullOrEmpty(strSize))
            {
                size = ParseSize(strSize, out sizeType);
                switch (sizeType)
                {
                    case 'K':
                        sizeMarker = SizeMarkerInd.K;
                        break;
                    case 'M':
                        sizeMarker = SizeMarkerInd.M;
                        break;
                    case 'G':
                        sizeMarker = SizeMarkerInd.G;
                        break;
                }
            }
            if (size > 0)
                retVal = new SizeExt(size, sizeMarker);

            return retVal;
        }

        /// <summary>
        /// Splits at the first character found from TablespaceProperties.charsKMG: "16K" gives 16
        /// with type 'K', and "200" gives 200 with a blank type. An unparsable number yields 0.
        /// strSize must not be null, since IndexOfAny is called on it.
        /// </summary>
        private static long ParseSize(string strSize, out char sizeType)
        {
            int i;
            long lSize = 0;
            if ((i = strSize.IndexOfAny(TablespaceProperties.charsKMG)) >= 0)
            {
                sizeType = strSize.Substring(i)[0];
                long.TryParse(strSize.Substring(0, i), out lSize);
            }
            else
            {
                sizeType = ' ';
                long.TryParse(strSize, out lSize);
            }
            return lSize;
        }

        /// <summary>
        /// A container with no partition list is added once, for all partitions. Otherwise it is
        /// added once per partition whose name is numeric; other names are skipped.
        /// </summary>
        private void AddContainer(ContainerProperties container, CNS2Tablespace_UDB tablespace, CNS2Tablespace_UDB.TSContainer cnsContainer)
        {
            int iPart = 0;
            if (container.Partitions.PartitionList.Count <= 0)
            {
                tablespace.ContainerAdd(cnsContainer);
            }
            else
            {
                foreach (Quest.Toad.Trl.ITrl trlPartition in container.Partitions.PartitionList)
                {
                    if (int.TryParse(trlPartition.Name, out iPart))
                    {
                        bool bFoundAction = false;
                        // In alter mode a recorded action for this container and partition
                        // replaces the default container, carrying its pending size and resize
                        // algorithm. Without one, cnsContainer is used as built.
                        if (this.IsAlter)
                        {
                            foreach (ContainerAction action in m_ContainerActions)
                            {
                                if (action.Matches(container, iPart))
                                {
                                    tablespace.ContainerAdd(action.GenerateCNSContainer(), iPart);
                                    bFoundAction = true;
                                    break;
                                }
                            }
                        }
                        if (!bFoundAction)
                            tablespace.ContainerAdd(cnsContainer, iPart);
                    }
                }
            }
        }

        private void WarnInvalid(ITrl trl)
        {
            string strObjectName;
            // Double-quotes the object name in the message when the connection scheme says the
            // name needs quoting in SQL.
            if (base.Connection.Scheme.NeedsQuoteInSql(base.Connection, trl.Parser.DatabaseObject))
            {
                strObjectName = DB2TrlParser.DoubleQuote(trl.Parser.DatabaseObject);
            }
            else
            {
                strObjectName = trl.Parser.DatabaseObject;
            }
            string strError = string.Format(Global.GetString("Unable to locate Tablespace {0}"), strObjectName) + Environment.NewLine;

            ConfirmationForm.Show(Confirmations.CloseCurrentEditor,
                ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning,
                Quest.Toad.Util.Global.ApplicationTitle, strError);

            // Invalidate cache so if another editor for the same object is reopened we get a fresh copy immediately
            TablespaceListTrl tlt = new TablespaceListTrl(Connection.TypeTrl.Location + trl.Parser.Type, Connection);
            tlt.InvalidateCache();
        }

        /// <summary>
        /// Unhooks the current containers and stashes them under the old type. It then takes the
        /// new type's stash when present and clears that stash. Otherwise, including any switch to
        /// Automatic, it starts with one empty stripe set "0".
        /// </summary>
        private void ResetContainers(ContainerType oldType, ContainerType newType)
        {
            this.ResetContainerGrid();

            if (oldType == ContainerType.Database)
                m_stripeSets_DMS = m_tablespaceProperties.StripeSets;
            else if (oldType == ContainerType.System)
                m_stripeSets_SMS = m_tablespaceProperties.StripeSets;

            if (newType == ContainerType.Database && m_stripeSets_DMS != null)
            {
                m_tablespaceProperties.StripeSets = m_stripeSets_DMS;
                m_stripeSets_DMS = null;
            }
            else if (newType == ContainerType.System && m_stripeSets_SMS != null)
            {
                m_tablespaceProperties.StripeSets = m_stripeSets_SMS;
                m_stripeSets_SMS = null;
            }
            else
            {
                m_tablespaceProperties.StripeSets = new SortedList<string, List<ContainerProperties>>();
                m_tablespaceProperties.StripeSets.Add("0", new List<ContainerProperties>());
            }
        }

        /// <summary>
        /// Reverses SetLists for the current containers, so stale objects stop updating the grid.
        /// It must run before the stripe-set dictionary is replaced.
        /// </summary>
        private void ResetContainerGrid()
        {
            foreach (List<ContainerProperties> StripeSets in m_tablespaceProperties.StripeSets.Values)
            {
                foreach (ContainerProperties container in StripeSets)
                {
                    container.PropertiesUpdated -= this.ContainerPropertiesUpdated;
                    this.UnregisterObject(container);
                }
            }
            this.containerPropertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Hooks each container for updates, then fills the selector in numeric order through a
        /// SortedDictionary. Keys "0", "10" and "2" appear as 0, 2, 10, although the SortedList
        /// itself orders them as text.
        /// </summary>
        private void SetLists()
        {
            foreach (List<ContainerProperties> StripeSets in m_tablespaceProperties.StripeSets.Values)
            {
                foreach (ContainerProperties container in StripeSets)
                {
                    container.PropertiesUpdated += this.ContainerPropertiesUpdated;
                    this.RegisterObject(container);
                }
            }

            this.cbxStripeSet.Properties.Items.Clear();
            SortedDictionary<int, string> stripeSetList = new SortedDictionary<int, string>();
            int iKeyInt;
            foreach (string stripeSetKey in m_tablespaceProperties.StripeSets.Keys)
            {
                iKeyInt = 0;
                int.TryParse(stripeSetKey, out iKeyInt);
                stripeSetList.Add(iKeyInt, stripeSetKey);
            }

            this.cbxStripeSet.Properties.Items.AddRange(stripeSetList.Values);
            // Setting SelectedIndex to 0 when it is already 0 raises no change event, so
            // SetContainers is called directly in that case.
            if (m_tablespaceProperties.StripeSets.Count > 0)
            {
                if (this.cbxStripeSet.SelectedIndex == 0)
                    this.SetContainers();
                else
                    this.cbxStripeSet.SelectedIndex = 0;
            }
            
            // Storage rows exist only for existing Database containers being altered.
            if ( IsAlter  && m_currentContainerType == ContainerType.Database ) 
            {
                this.SetStorage();
            }
        }

        /// <summary>
        /// Rebuilds the container grid for the selected stripe set, showing new containers and
        /// existing ones that still have partitions. Each node and its container reference each
        /// other through Tag, which the later handlers depend on.
        /// </summary>
        private void SetContainers()
        {
            this.containerList.BeginUpdate();
            this.containerList.ClearNodes();

            string stripeSetKey = GetCurrentStripeSet();
            if (m_tablespaceProperties.StripeSets.ContainsKey(stripeSetKey))
            {
                List<ContainerProperties> containers = m_tablespaceProperties.StripeSets[stripeSetKey];

                foreach (ContainerProperties container in containers)
                {
                    if (container.IsNew || container.Partitions.PartitionList.Count > 0)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode node = this.containerList.AppendNode(
                            new object[] { container.Type, container.Name, container.Size, container.Partitions.ToString() }, null);
                        node.Tag = container;
                        container.Tag = node;
                    }
                }

                // Refreshing the first container makes the property grid and move buttons reflect
                // the rebuilt list.
                if (this.containerList.Nodes.Count > 0)
                {
                    this.containerList_FocusedNodeChanged(null, null);
                    ContainerProperties container = this.containerList.Nodes[0].Tag as ContainerProperties;
                    container.OnPropertiesUpdated(container, null);
                }
                else
                {
                    this.containerPropertyGrid.SelectedObject = null;
                }
            }
            this.containerList.EndUpdate();
        }

        /// <summary>
        /// Rebuilds the storage list with one row per existing container and original partition
        /// still assigned. It rebuilds m_ContainerActions from clones of matching old actions, so
        /// actions for containers that became new or lost a partition are dropped. The storage page
        /// is shown only when at least one row remains.
        /// </summary>
        private void SetStorage()
        {
            this.storageList.BeginUpdate();
            this.storageList.ClearNodes();
            // The old list is kept aside so accumulated changes carry over into the new list.
            List<ContainerAction> oldActions = m_ContainerActions;
            m_ContainerActions = new List<ContainerAction>();
            foreach (List<ContainerProperties> stripeSetList in m_tablespaceProperties.StripeSets.Values)
            {
                foreach (ContainerProperties container in stripeSetList)
                {
                    if (!container.IsNew)
                    {
                        foreach (ITrl partition in container.Partitions.PartitionList)
                        {
                            if (container.Partitions.OrigPartitionList.Contains(partition))
                            {
                                DevExpress.XtraTreeList.Nodes.TreeListNode node = this.storageList.AppendNode(new object[] {
                                container.Type, container.Name, container.StripeSet, partition.Name, container.Size }, null);
                                node.Tag = container;

                                int iPartition = 0;
                                int.TryParse(partition.Name, out iPartition);
                                foreach (ContainerAction action in oldActions)
                                {
                                    if (action.Matches(container, iPartition))
                                    {
                                        m_ContainerActions.Add((ContainerAction)action.Clone());
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.storageList.EndUpdate();
            if (this.storageList.Nodes.Count > 0)
                this.doePageControlStorage.ShowPage = true;
            else
                this.doePageControlStorage.ShowPage = false;

        }

        private string GetCurrentStripeSet()
        {
            string stripeSetKey = (string)this.cbxStripeSet.SelectedItem;
            // Strips the strNew suffix so that, for example, "3" plus the suffix becomes the
            // dictionary key "3".
            if (stripeSetKey.EndsWith(strNew))
                stripeSetKey = stripeSetKey.Substring(0, stripeSetKey.Length - strNew.Length);    //remove (new) symbol
            return stripeSetKey;
        }

        //Container Edit
        private void doePageControlContainer_Enter(object sender, EventArgs e)
        {
            // When IsV819 is set, ManagedByAuto decides; otherwise ManagedBy does. Only DATABASE
            // makes the container type column editable.
            switch (m_tablespaceProperties.IsV819 ? m_tablespaceProperties.ManagedByAuto.ToString() : m_tablespaceProperties.ManagedBy.ToString())
            {
                case "AUTOMATIC":
                case "SYSTEM":
                    this.containerList.Columns[0].OptionsColumn.AllowEdit = false;
                    break;
                case "DATABASE":
                    this.containerList.Columns[0].OptionsColumn.AllowEdit = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds an empty new container to the selected stripe set and opens the name editor on it.
        /// If the new node already has focus, no focus event fires, so the focus handler is called
        /// directly.
        /// </summary>
        private void btnAddContainer_Click(object sender, EventArgs e)
        {
            ContainerProperties container = new ContainerProperties(m_tablespaceProperties);
            this.RegisterObject(container);
            string stripeSetKey = this.GetCurrentStripeSet();
            container.IsNew = true;
            container.StripeSet = stripeSetKey;
            m_tablespaceProperties.StripeSets[stripeSetKey].Add(container);

            this.containerList.CloseEditor();
            DevExpress.XtraTreeList.Nodes.TreeListNode node = this.containerList.AppendNode(
                new object[] { container.Type, container.Name, container.Size, container.Partitions.ToString() }, null);
            node.Tag = container;
            container.Tag = node;
            container.PropertiesUpdated += this.ContainerPropertiesUpdated;

            this.containerList.FocusedColumn = this.containerList.Columns[1];
            if (this.containerList.FocusedNode != node)
                this.containerList.FocusedNode = node;
            else
                this.containerList_FocusedNodeChanged(sender, null);

            this.containerList.Focus();
            this.containerList.ShowEditor();
        }

        private void btnRemoveContainer_Click(object sender, EventArgs e)
        {
            // Focus moves to a neighbour before the node is removed; then the container is removed
            // from its stripe set.
            this.containerList.EndCurrentEdit();
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.containerList.FocusedNode;
            if (curNode != null)
            {
                this.containerPropertyGrid.SelectedObject = null;
                if (curNode.NextVisibleNode != null)
                    this.containerList.FocusedNode = curNode.NextVisibleNode;
                else
                    this.containerList.FocusedNode = curNode.PrevVisibleNode;

                ContainerProperties container = curNode.Tag as ContainerProperties;
                container.PropertiesUpdated -= this.ContainerPropertiesUpdated;
                this.UnregisterObject(container);

                this.containerList.Nodes.Remove(curNode);
                this.containerList.Focus();

                string stripeSetKey = this.GetCurrentStripeSet();
                m_tablespaceProperties.StripeSets[stripeSetKey].Remove(container);
                // Removing an existing container refreshes the storage list, so its rows and
                // actions disappear, but only while that page is visible.
                if (!container.IsNew && this.doePageControlStorage.ShowPage)
                    this.SetStorage();
            }
        }

        /// <summary>
        /// Pushes container property changes into its grid row. CellValueChanged is detached while
        /// the cells are written, so the writes do not flow back into the container. The old cell
        /// values are kept to detect what changed.
        /// </summary>
        private void ContainerPropertiesUpdated(object sender, EventArgs e)
        {
            this.containerList.CellValueChanged -= new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.containerList_CellValueChanged);
            ContainerProperties container = sender as ContainerProperties;

            DevExpress.XtraTreeList.Nodes.TreeListNode node = container.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode;
            string origType = node[0].ToString();
            string origName = node[1] as string;
            string origSize = node[2] as string;
            string origPartitions = node[3] as string;

            if ((string)node[1] != container.Name)
                node[1] = container.Name;
            node[0] = container.Type;
            node[2] = container.Size;
            node[3] = container.Partitions.ToString();

            this.containerList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.containerList_CellValueChanged);
            // For an existing container: if no partitions are left, it is removed. While the
            // storage page is visible, a new type or name makes it a new container, dropping its
            // original partitions and actions. A size change records a Resize for each partition,
            // and a partition change only refreshes the storage list.
            if (!container.IsNew)
            {
                if (string.IsNullOrEmpty(container.Partitions.ToString()))
                {
                    this.btnRemoveContainer_Click(sender, e);
                    return;
                }
                if (this.doePageControlStorage.ShowPage)
                {
                    if (origType != container.Type.ToString() || origName != container.Name)
                    {
                        container.IsNew = true;
                        container.Partitions.OrigPartitionList.Clear();
                        this.SetStorage();
                    }
                    else if (origSize != container.Size)
                    {
                        foreach (Quest.Toad.Trl.ITrl trlPartition in container.Partitions.PartitionList)
                            this.RecordContainerAction(container, trlPartition.Name, CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize, container.Size);
                        this.SetStorage();
                    }
                    else if (origPartitions != container.Partitions.ToString())
                        this.SetStorage();
                }
            }
        }

        private void containerList_EndSort(object sender, EventArgs e)
        {
            this.containerList_FocusedNodeChanged(sender, null);
        }

        /// <summary>
        /// Move up is disabled on the first node and move down on the last; the property grid
        /// follows the focused container.
        /// </summary>
        private void containerList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (this.containerList.FocusedNode != null)
            {
                ContainerProperties container = this.containerList.FocusedNode.Tag as ContainerProperties;
                this.containerMoveUp.Enabled = this.containerList.FocusedNode != this.containerList.Nodes.FirstNode;
                this.containerMoveDown.Enabled = this.containerList.FocusedNode != this.containerList.Nodes.LastNode;
                if (container != null)
                    this.containerPropertyGrid.SelectedObject = container;
            }
            else
            {
                this.containerMoveUp.Enabled = this.containerMoveDown.Enabled = false;
            }
        }

        /// <summary>
        /// Copies an edited name or size from the grid row into the container, with the container's
        /// update event detached, then raises the update. A renamed existing container becomes new
        /// while the storage page is visible. In alter mode a resized existing container records a
        /// Resize for each partition.
        /// </summary>
        private void containerList_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = e.Node;
            ContainerProperties container = node.Tag as ContainerProperties;
            container.PropertiesUpdated -= this.ContainerPropertiesUpdated;

            bool bNameChange = false, bSizeChange = false;
            if (container.Name != node[1] as string)
            {
                container.Name = node[1] as string;
                bNameChange = true;
            }
            if (container.Size != node[2] as string)
            {
                container.Size = node[2] as string;
                bSizeChange = true;
            }

            container.OnPropertiesUpdated(m_tablespaceProperties, null);
            container.PropertiesUpdated += this.ContainerPropertiesUpdated;
            if (bNameChange && !container.IsNew && this.doePageControlStorage.ShowPage)
            {
                container.IsNew = true;
                container.Partitions.OrigPartitionList.Clear();
                this.SetStorage();
            }
            else if (this.IsAlter && bSizeChange && !container.IsNew)
            {
                foreach (Quest.Toad.Trl.ITrl trlPartition in container.Partitions.PartitionList)
                    this.RecordContainerAction(container, trlPartition.Name, CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize, container.Size);
                this.SetStorage();
            }
        }

        private void containerType_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit cbx = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if (cbx != null)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = this.containerList.FocusedNode;
                if (node != null && node[0].ToString() != cbx.SelectedItem.ToString())
                {
                    ContainerProperties container = node.Tag as ContainerProperties;
                    TSContainerType type = TSContainerType.File;
                    // Index 1 of the type combo is Device and anything else is File, matching the
                    // order fileType, deviceType in which the items are added.
                    if (cbx.SelectedIndex == 1)
                        type = TSContainerType.Device;
                    node[0] = cbx.SelectedItem.ToString();

                    container.PropertiesUpdated -= this.ContainerPropertiesUpdated;
                    container.Type = type;
                    container.OnPropertiesUpdated(m_tablespaceProperties, null);
                    container.PropertiesUpdated += this.ContainerPropertiesUpdated;
                }
            }
        }

        /// <summary>
        /// Opens the size editor for the focused container. Only OK writes the value back, and the
        /// form's handler is detached while the new value is announced.
        /// </summary>
        private void containerSize_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.containerList.FocusedNode;
            if (curNode != null)
            {
                ContainerProperties container = (ContainerProperties)curNode.Tag;
                ContainerSizePropertyControl containerSizePropertyControl = new ContainerSizePropertyControl();
                containerSizePropertyControl.PropertyValue = container.Size;

                using (PropertyEditorDialog pedlg = new PropertyEditorDialog(containerSizePropertyControl))
                {
                    pedlg.Text = containerSizePropertyControl.Caption;
                    if (pedlg.ShowDialog(this) == DialogResult.OK)
                    {
                        containerSizePropertyControl.SaveChanges();
                        container.PropertiesUpdated -= this.ContainerPropertiesUpdated;
                        //This will allow clearing the container at the schema level, 
                        //where toad object properties do not allow a null value
                        if (containerSizePropertyControl.PropertyValue == null)
                        {
                            container.Size = null;
                        }
                        else
                        {
                            container.Size = (string)containerSizePropertyControl.PropertyValue;
                        }
                        container.OnPropertiesUpdated(m_tablespaceProperties, null);
                        container.PropertiesUpdated += this.ContainerPropertiesUpdated;
                    }
                }
            }

        }

        /// <summary>
        /// Same pattern for the partition list: the dialog edits the container's
        /// ContainerPartitions, and the result replaces it only on OK.
        /// </summary>
        private void containerPartitions_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.containerList.FocusedNode;
            if (curNode != null)
            {
                ContainerProperties container = (ContainerProperties)curNode.Tag;
                PartitionPropertyControl partitionPropertyControl = new PartitionPropertyControl();
                partitionPropertyControl.PropertyValue = container.Partitions;

                using (PropertyEditorDialog pedlg = new PropertyEditorDialog(partitionPropertyControl))
                {
                    pedlg.Text = partitionPropertyControl.Caption;
                    if (pedlg.ShowDialog(this) == DialogResult.OK)
                    {
                        partitionPropertyControl.SaveChanges();
                        container.PropertiesUpdated -= this.ContainerPropertiesUpdated;
                        container.Partitions = (ContainerPartitions)partitionPropertyControl.PropertyValue;
                        container.OnPropertiesUpdated(m_tablespaceProperties, null);
                        container.PropertiesUpdated += this.ContainerPropertiesUpdated;
                    }
                }
            }
        }

        private void containerMoveUp_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.containerList.FocusedNode;
            if (curNode != null)
            {
                // moveIndex is the row above the focused one. With focus at index 3, moveIndex is
                // 2, and rows 2 and 3 are swapped.
                int iCurrentIndex = this.containerList.Nodes.IndexOf(this.containerList.FocusedNode) - 1;
                if (iCurrentIndex >= 0)
                    containerMoveIndex(curNode.Id - 1, iCurrentIndex);
            }
        }

        private void containerMoveDown_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.containerList.FocusedNode;
            if (curNode != null)
            {
                // Passing the focused row's own index swaps it with the row below.
                int iCurrentIndex = this.containerList.Nodes.IndexOf(this.containerList.FocusedNode);
                if (iCurrentIndex >= 0)
                    containerMoveIndex(curNode.Id + 1, iCurrentIndex);
            }
        }

        /// <summary>
        /// Swaps the nodes at moveIndex and moveIndex + 1 and mirrors the swap in the stripe set's
        /// list, so the list order must match the node order.
        /// </summary>
        private void containerMoveIndex(int selectedIndex, int moveIndex)
        {
            this.containerList.CloseEditor();
            this.containerList.BeginUpdate();

            DevExpress.XtraTreeList.Nodes.TreeListNode nodeMove = this.containerList.Nodes[moveIndex];
            DevExpress.XtraTreeList.Nodes.TreeListNode nodeMoveDown = this.containerList.Nodes[moveIndex + 1];

            this.containerList.SetNodeIndex(nodeMove, moveIndex + 1);
            string stripeSetKey = this.GetCurrentStripeSet();
            List<ContainerProperties> containers = m_tablespaceProperties.StripeSets[stripeSetKey];
            containers[moveIndex + 1] = nodeMove.Tag as ContainerProperties;

            this.containerList.SetNodeIndex(nodeMoveDown, moveIndex);
            containers[moveIndex] = nodeMoveDown.Tag as ContainerProperties;

            this.containerList.EndUpdate();
            this.containerList_FocusedNodeChanged(null, null);

            this.containerList.Focus();
            this.containerList.ShowEditor();
        }

        /// <summary>
        /// The new key is one more than the last selector entry; entries 0 and 1 give "2", shown
        /// with the strNew suffix. The button is disabled afterwards, so only one new stripe set is
        /// pending at a time.
        /// </summary>
        private void btnAddStripeSet_Click(object sender, EventArgs e)
        {
            int iLargest = 0;
            int iSetCount = this.cbxStripeSet.Properties.Items.Count;
            if (iSetCount > 0)
            {
                int.TryParse((string)this.cbxStripeSet.Properties.Items[iSetCount - 1], out iLargest);
                iLargest++;
            }
            string newKey = iLargest.ToString();
            m_tablespaceProperties.StripeSets.Add(newKey, new List<ContainerProperties>());
            this.cbxStripeSet.Properties.Items.Add(newKey + strNew);
            this.cbxStripeSet.SelectedIndex = iSetCount;
            this.btnAddStripeSet.Enabled = false;
        }

        private void cbxStripeSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetContainers();
        }


        //Storage container size
        private void AdvancedSize_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Edits the size of just the row whose button was clicked, wrapped in a one-item
            // selection.
            if (this.storageList.FocusedNode != null)
            {
                DevExpress.XtraTreeList.TreeListMultiSelection selNodes = new DevExpress.XtraTreeList.TreeListMultiSelection(this.storageList);
                selNodes.Add(this.storageList.FocusedNode);
                this.EditSize(selNodes);
            }
        }

        private void btnEditSize_Click(object sender, EventArgs e)
        {
            this.EditSize(this.storageList.Selection);
        }

        /// <summary>
        /// Applies an increase (action 0), decrease (1) or replacement (2) of the dialog amount to
        /// each selected storage row. Decreases are checked against every row first, so nothing
        /// changes if any row would drop to zero or below.
        /// </summary>
        private void EditSize(DevExpress.XtraTreeList.TreeListMultiSelection storageNodes)
        {
            if (storageNodes.Count > 0)
            {
                ContainerStorageEditorDialog sizeEditor = new ContainerStorageEditorDialog((storageNodes.Count > 1));
                if (sizeEditor.ShowDialog() == DialogResult.OK && sizeEditor.Amount > 0)
                {
                    long newSize, origSize;
                    long lSize = sizeEditor.Amount;

                    // newSize is the dialog amount converted with its unit. For a decrease it is
                    // the amount removed; for a replace it is the new size.
                    newSize = TablespaceProperties.XlateSizeText(lSize.ToString() + sizeEditor.Unit, m_tablespaceProperties.PageSize);
                    if (sizeEditor.ActionIndex == 1)
                    {
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in storageNodes)
                        {
                            origSize = TablespaceProperties.XlateSizeText(node[4].ToString(), m_tablespaceProperties.PageSize);
                            if (newSize >= origSize)
                            {
                                //reduce container size must be less than original size
                                const string strErrorMessage = "Container space reduction amount is greater than or equal to the size of at least one selected container.";
                                string strError = Global.GetString(strErrorMessage);
                                ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, Global.ApplicationTitle, strError);
                                sizeEditor.Dispose();
                                return;
                            }
                        }
                    }

                    // Do the change
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in storageNodes)
                    {
                        // origSize starts as the row's current size and holds the resulting size
                        // after the switch.
                        string origStripHSize = node[4] as string;
                        origSize = TablespaceProperties.XlateSizeText(origStripHSize, m_tablespaceProperties.PageSize);

                        CNS2Tablespace_UDB.TSContainer.ChangeSizeInd oper = CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize;
                        switch (sizeEditor.ActionIndex)
                        {
                            case 0: // Increase
                                origSize += newSize;
                                oper = CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Extend;
                                break;
                            case 1: // Decrease
                                origSize -= newSize;
                                oper = CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Reduce;
                                break;
                            case 2: // Replace
                                origSize = newSize;
                                break;
                        }

                        string origSizeString;
                        // The result stays in pages when the dialog gave no unit and the old size
                        // was a plain page count; otherwise it is written as KB, MB or GB.
                        if (String.IsNullOrEmpty(sizeEditor.Unit) && (String.IsNullOrEmpty(origStripHSize) || origStripHSize.IndexOfAny(TablespaceProperties.charsKMG) < 0))
                        {
                            long pageSize = TablespaceProperties.XlatePageSize(m_tablespaceProperties.PageSize);
                            origSizeString = (origSize / pageSize).ToString();
                        }
                        else
                            origSizeString = XlateKMG( origSize );

                        node[4] = origSizeString;

                        // Splits the row's partition off its container. The partition is removed
                        // from the container, and the container itself goes once no partition is
                        // left. Then a container with the new size for that partition is merged
                        // into an equal one or inserted where the old one stood.
                        string stripeSetKey = node[2] as string;
                        string partition = string.Empty;
                        if (m_tablespaceProperties.StripeSets.ContainsKey(stripeSetKey))
                        {
                            partition = node[3].ToString();
                            int iContainer = 0;
                            List<ContainerProperties> containerList = m_tablespaceProperties.StripeSets[stripeSetKey];
                            foreach (ContainerProperties container in containerList)
                            {
                                if (container.Equals(node.Tag))
                                {
                                    foreach (ITrl trl in container.Partitions.PartitionList)
                                    {
                                        if (trl.Name == partition)
                                        {
                                            container.Partitions.PartitionList.Remove(trl);
                                            container.Partitions.OrigPartitionList.Remove(trl);
                                            if (container.Partitions.PartitionList.Count <= 0)
                                            {
                                                container.PropertiesUpdated -= this.ContainerPropertiesUpdated;
                                                this.UnregisterObject(container);
                                                containerList.Remove(container);
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                                // iContainer counts the containers passed before the match, giving
                                // the insert position for the split-off container.
                                iContainer++;
                            }

                            if (!string.IsNullOrEmpty(partition))
                            {
                                ContainerProperties newContainer = new ContainerProperties(m_tablespaceProperties);
                                newContainer.Type = (TSContainerType)node[0];
                                newContainer.Name = node[1] as string;
                                newContainer.IsNew = false;
                                newContainer.StripeSet = stripeSetKey;
                                newContainer.Size = origSizeString;
                                newContainer.Partitions.Add(partition);
                                newContainer.Partitions.AddOrig(partition);
                                // The action records the dialog's delta with its unit, not the
                                // resulting size. It is matched by type, name, stripe set and
                                // partition, which still equal those of the action loaded for the
                                // original container.
                                this.RecordContainerAction(newContainer, partition, oper, sizeEditor.Amount.ToString() + sizeEditor.Unit);
                                // Equals decides whether an existing container can take this
                                // partition; if so, the row is retagged to that container.
                                foreach (ContainerProperties container in containerList)
                                {
                                    if (container.Equals(newContainer))
                                    {
                                        container.IsNew = false;
                                        container.Partitions.Add(partition);
                                        container.Partitions.AddOrig(partition);
                                        newContainer = null;
                                        node.Tag = container;
                                        break;
                                    }
                                }
                                if (newContainer != null)
                                {
                                    containerList.Insert(iContainer, newContainer);
                                    newContainer.PropertiesUpdated += this.ContainerPropertiesUpdated;
                                    this.RegisterObject(newContainer);
                                    node.Tag = newContainer;
                                }
                            }
                        }

                        // Only the stripe set on screen needs its container grid rebuilt.
                        if (stripeSetKey == this.GetCurrentStripeSet())
                            this.SetContainers();

                    }
                }
                sizeEditor.Dispose();
            }
        }

        /// <summary>
        /// Folds a change into the first action that matches the container and partition. A
        /// non-numeric partition, or no matching action, records nothing.
        /// </summary>
        void RecordContainerAction(ContainerProperties newContainer, string partition, CNS2Tablespace_UDB.TSContainer.ChangeSizeInd changeType, string amount)
        {
            int iPartition;
            if (int.TryParse(partition, out iPartition))
            {
                foreach (ContainerAction action in m_ContainerActions)
                {
                    if (action.Matches(newContainer, iPartition))
                    {
                        action.Adjust(changeType, amount);
                        break;
                    }
                }
            }
        }



        /// <summary>
        /// Creates the folder-browser editor used for container names and gives its control the
        /// connection's host, user and password. A server type containing "/NT" marks the server as
        /// Windows.
        /// </summary>
        private void InitfbEditor()
        {
            fbEditorChangedEvent = new EventHandler(this.fbEditor_EditValueChanged);
            m_fbEditor = FolderBrowserControl.NewRepositoryItemFolderBrowser(fbEditorChangedEvent);
            m_fbEditor.Enter += new EventHandler(fbEditor_Enter);
            m_fbEditor.EditValueChanged += new EventHandler(fbEditor_EditValueChanged);

            FolderBrowserControl ctl = m_fbEditor.Tag as FolderBrowserControl;
            DB2ToadConnection db2conn = this.Connection as DB2ToadConnection;
            if (ctl != null && db2conn != null)
            {
                ctl.HostName = db2conn.ConnectOptions.HostName;
                ctl.UserID = db2conn.User;
                ctl.Password = db2conn.Password;
                m_isWindows = db2conn.ServerType.Contains("/NT");
                ctl.IsWindows = m_isWindows;
            }

        }


        void fbEditor_Enter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ButtonEdit fbEditor = sender as DevExpress.XtraEditors.ButtonEdit;
            if (fbEditor != null)
            {
                // Hands the shared FTP connection and last folder to the browser control. Browsing
                // is allowed only with a focused container on a visible containers page: button 0
                // needs a Windows server, and button 1 needs a host name other than "LOCAL".
                FolderBrowserControl fbControl = m_fbEditor.Tag as FolderBrowserControl;
                fbControl.FTPConnection = this.m_ftp;
                fbControl.LastFTPDirectory = this.m_lastPath;
                fbControl.LastWindowsDirectory = this.m_lastPath;
                if (doePageControlContainers.ShowPage && containerList.FocusedNode != null)
                {
                    fbEditor.Properties.Buttons[0].Enabled = this.m_isWindows;
                    fbEditor.Properties.Buttons[1].Enabled = (fbControl != null && !string.IsNullOrEmpty(fbControl.HostName) && fbControl.HostName != "LOCAL");

                }
                else
                {
                    fbEditor.Properties.Buttons[0].Enabled = fbEditor.Properties.Buttons[1].Enabled = false;
                }
            }
        }

        void fbEditor_EditValueChanged(object sender, EventArgs e)
        {
            // Writes the chosen path into the focused container's name cell and runs the cell
            // handler, then keeps the control's connection and last directory for the next Enter.
            DevExpress.XtraEditors.ButtonEdit fbEditor = sender as DevExpress.XtraEditors.ButtonEdit;
            FolderBrowserControl fbControl = m_fbEditor.Tag as FolderBrowserControl;
            if (fbEditor != null && doePageControlContainers.ShowPage)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.containerList.FocusedNode;
                if (curNode != null)
                {
                    curNode[1] = fbEditor.Text;
                    this.containerList_CellValueChanged(sender, new DevExpress.XtraTreeList.CellValueChangedEventArgs(
                        this.containerList.Columns[1], curNode, fbEditor.Text));
                }
            }

            if (fbControl != null)
            {

                m_ftp = fbControl.FTPConnection;
                m_lastPath = fbControl.LastFTPDirectory;

            }
        }

        // Space Calculation
        private void btnAddObject_Click(object sender, EventArgs e)
        {
            // Adds a default row: type "Table", count 1, max rows 1 and average length 100. These
            // follow the column order type, count, max rows, average length that the calculations
            // read by index.
            this.spaceCalcList.CloseEditor();
            DevExpress.XtraTreeList.Nodes.TreeListNode node = this.spaceCalcList.AppendNode(new object[] {
                "Table", (decimal)1, (decimal)1, (decimal)100 }, null);
            this.calculateSpace();
            this.spaceCalcList.FocusedColumn = this.spaceCalcList.Columns[0];
            if (this.spaceCalcList.FocusedNode != node)
                this.spaceCalcList.FocusedNode = node;
            this.btnRemoveObject.Enabled = true;
            this.spaceCalcList.Focus();
            this.spaceCalcList.ShowEditor();

            this.calculateSpace();
        }

        private void btnRemoveObject_Click(object sender, EventArgs e)
        {
            // Focus moves to a neighbour before the node is removed. The remove button is disabled
            // once the list is empty.
            this.spaceCalcList.EndCurrentEdit();
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.spaceCalcList.FocusedNode;
            if (curNode != null)
            {
                if (curNode.NextVisibleNode != null)
                    this.spaceCalcList.FocusedNode = curNode.NextVisibleNode;
                else
                    this.spaceCalcList.FocusedNode = curNode.PrevVisibleNode;
                this.spaceCalcList.Nodes.Remove(curNode);
                if (this.spaceCalcList.Nodes.Count <= 0)
                    btnRemoveObject.Enabled = false;
                this.spaceCalcList.Focus();
                this.calculateSpace();
            }
        }

        private void repositoryItemObjTypeEdit_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit cbx = sender as DevExpress.XtraEditors.ComboBoxEdit;
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.spaceCalcList.FocusedNode;
            if (cbx != null && curNode != null)
            {
                curNode.Tag = null;    // Erase out any saved LOB or Index average length data
                string strCombo = cbx.Text;
                curNode[0] = strCombo;
                // LOB rows need larger averages: an average under 32767 becomes 1048576. Switching
                // back to a non-LOB type resets values of 32767 or more to 100, within the non-LOB
                // spin limit.
                if (strCombo.EndsWith("LOB"))
                {
                    if ((decimal)(curNode[3]) < 32767)
                        curNode[3] = new decimal(1048576);
                }
                else
                {
                    if ((decimal)(curNode[3]) >= 32767)
                        curNode[3] = new decimal(100);
                }
            }
            this.calculateSpace();
        }

        private void repositoryItemObjSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.spaceCalcList.FocusedNode;
            if (spinEdit != null && curNode != null)
            {
                // Writes the spin value into whichever column has focus, count or max rows, and
                // recalculates.
                curNode[this.spaceCalcList.FocusedColumn.AbsoluteIndex] = spinEdit.Value;
                this.calculateSpace();
            }
        }

        private void repositoryItemAvgLenSpinEdit_Enter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
            // Button 1 shows only for Table and Index rows. LOB rows may enter up to 10 digits and
            // 2147483648; other rows allow 5 digits and 32767.
            if (spinEdit != null)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.spaceCalcList.FocusedNode;
                string strType = curNode[0].ToString();

                if (curNode != null && (strType.Equals("Table") || strType.Equals("Index")))
                    spinEdit.Properties.Buttons[1].Visible = true;
                else
                    spinEdit.Properties.Buttons[1].Visible = false;

                if (curNode != null && strType.EndsWith("LOB"))
                {
                    spinEdit.Properties.MaxLength = 10;
                    spinEdit.Properties.MaxValue = new decimal(2147483648u);
                }
                else
                {
                    spinEdit.Properties.MaxLength = 5;
                    spinEdit.Properties.MaxValue = 32767;
                }
            }
        }

        private void repositoryItemAvgLenSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.spaceCalcList.FocusedNode;
            if (spinEdit != null && curNode != null)
            {
                curNode[3] = spinEdit.Value;
                this.calculateSpace();
            }
        }

        private void AvgLen_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode curNode = this.spaceCalcList.FocusedNode;

            // Opens the helper dialog for Table or Index rows. Its EditorData is kept in the row's
            // Tag, so the dialog can reopen with it and calculateIndexSpace can read the index
            // details. An average of 0 or less leaves the cell unchanged.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis && curNode != null)
            {
                DialogResult dlgResult = DialogResult.Cancel;
                decimal avgLen = (decimal)curNode[3];
                if (curNode[0].ToString().Equals("Table"))
                {
                    TableAvgLengthEditorDialog dlg = new TableAvgLengthEditorDialog(m_tablespaceProperties.PageSize, (DB2ToadConnection)this.Connection, curNode.Tag);
                    dlgResult = dlg.ShowDialog();
                    if (dlgResult == DialogResult.OK)
                    {
                        curNode.Tag = dlg.EditorData;
                        avgLen = dlg.AvgLength;
                        if (avgLen > 0)
                            curNode[3] = avgLen;
                    }
                }
                else if (curNode[0].ToString().Equals("Index"))
                {
                    IndexAvgLengthEditorDialog dlg = new IndexAvgLengthEditorDialog(m_tablespaceProperties.PageSize, m_tablespaceProperties.TSDataType == TSType.LARGE,
                        m_tablespaceProperties.Partitions.Count > 1, (DB2ToadConnection)this.Connection, curNode.Tag);
                    dlgResult = dlg.ShowDialog();
                    avgLen = dlg.AvgLength;
                    if (dlgResult == DialogResult.OK)
                    {
                        curNode.Tag = dlg.EditorData;
                        avgLen = dlg.AvgLength;
                        if (avgLen > 0)
                            curNode[3] = avgLen;
                    }
                }

                if (dlgResult == DialogResult.OK)
                    this.calculateSpace();
            }
        }

        private void spaceUnit_EditValueChanged(object sender, EventArgs e)
        {
            this.calculateSpace();
        }

        private void doePageControlSpace_Enter(object sender, EventArgs e)
        {
            // For database-managed storage, extent-size errors are shown on entry; otherwise
            // CheckErrors receives an empty result. Apply is enabled only for a Database layout
            // with at least one container.
            if (this.IsDMS)
            {
                ScriptInfo retScriptInfo = new ScriptInfo();
                if (!ValidateExtentSize(retScriptInfo))
                    CheckErrors(retScriptInfo);
            }
            else
                this.CheckErrors(new ScriptInfo());
            this.doePageControlSpace.Enabled = true;

            if (m_currentContainerType == ContainerType.Database && m_tablespaceProperties.ContainerCount > 0)
                this.btnApply.Enabled = true;
            else
                this.btnApply.Enabled = false;
            this.calculateSpace();
        }

        /// <summary>
        /// True when storage is database-managed: ManagedByAuto decides when IsV819 is set,
        /// ManagedBy otherwise.
        /// </summary>
        bool IsDMS
        {
            get
            {
                return (m_tablespaceProperties.IsV819 && m_tablespaceProperties.ManagedByAuto == TSManagedByAuto.DATABASE ||
                    !m_tablespaceProperties.IsV819 && m_tablespaceProperties.ManagedBy == TSManagedBy.DATABASE);
            }
        }

        /// <summary>
        /// Shows the estimate in the chosen unit, rounded up; index 0 means pages, then KB, MB and
        /// GB. With 4096-byte pages, 917504 bytes shows 224 pages, 896 KB or 1 MB. A
        /// database-managed layout with no extent size shows "-".
        /// </summary>
        private void calculateSpace()
        {
            if (m_tablespaceProperties != null)
            {
                long pageSize = TablespaceProperties.XlatePageSize(m_tablespaceProperties.PageSize);
                long extentSize = TablespaceProperties.XlateSizeText(m_tablespaceProperties.ExtentSize, m_tablespaceProperties.PageSize);
                if (IsDMS && extentSize == 0)
                {
                    this.txtSpaceValue.Text = "-";
                    return;
                }

                long lCalcSpace = doSpaceCalculation(pageSize, extentSize);

                long unitSize = pageSize;
                switch (this.cbxSpaceUnit.SelectedIndex)
                {
                    case 1:
                        unitSize = TablespaceEditorForm.space1K;
                        break;
                    case 2:
                        unitSize = TablespaceEditorForm.space1M;
                        break;
                    case 3:
                        unitSize = TablespaceEditorForm.space1G;
                        break;
                }
                if ((lCalcSpace % unitSize) == 0)
                    lCalcSpace /= unitSize;
                else
                    lCalcSpace = lCalcSpace / unitSize + 1;

                this.txtSpaceValue.Text = lCalcSpace.ToString();
            }
        }

        /// <summary>
        /// Estimates total bytes. Container overhead is one extent per container plus 3 extents
        /// when database-managed, or one page per container when system-managed. Each object row
        /// adds its space times its count, and the total is rounded up to the extent or page.
        /// Database-managed results are at least 5 extents plus one per container.
        /// </summary>
        private long doSpaceCalculation(long lPageSize, long lExtentSize)
        {
            long totalSpace = 0;
            long tableSpace = 0;
            long indexSpace = 0;
            long longSpace = 0;
            long lobSpace = 0;

            bool isDMS = m_tablespaceProperties.IsV819 && m_tablespaceProperties.ManagedByAuto == TSManagedByAuto.DATABASE ||
                    !m_tablespaceProperties.IsV819 && m_tablespaceProperties.ManagedBy == TSManagedBy.DATABASE;

            if (m_tablespaceProperties != null)
            {
                long lTotalContainers = this.getTotalContainers();
                if (isDMS)
                    totalSpace += lExtentSize * lTotalContainers;
                else
                    totalSpace += lPageSize * lTotalContainers;

                if (isDMS)
                    totalSpace += 3 * lExtentSize;

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in this.spaceCalcList.Nodes)
                {
                    long lObjCount = 1;
                    long.TryParse(node[1].ToString(), out lObjCount);

                    // The row's type text picks the formula: "Table", "Index", types starting with
                    // "Long", and types ending in "LOB", where a "Compact" prefix selects compact
                    // LOB sizing. An overflow in any branch pins that category at Int64.MaxValue.
                    if (node[0].ToString() == "Table")
                    {
                        try
                        {
                            tableSpace += lObjCount * calculateTableSpace(isDMS, lPageSize, lExtentSize, (decimal)(node[2]), (decimal)(node[3]));
                        }
                        catch (OverflowException)
                        {
                            tableSpace = System.Int64.MaxValue;
                        }
                    }
                    else if (node[0].ToString() == "Index")
                    {
                        try
                        {
                            indexSpace += lObjCount * calculateIndexSpace(isDMS, lPageSize, lExtentSize, (decimal)(node[2]), (decimal)(node[3]), node.Tag);
                        }
                        catch (OverflowException)
                        {
                            indexSpace = System.Int64.MaxValue;
                        }
                    }
                    else if (node[0].ToString().StartsWith("Long"))
                    {
                        try
                        {
                            longSpace += lObjCount * calculateLongSpace(isDMS, lPageSize, lExtentSize, Convert.ToInt64((decimal)(node[2])), Convert.ToInt64((decimal)(node[3])));
                        }
                        catch (OverflowException)
                        {
                            longSpace = System.Int64.MaxValue;
                        }
                    }
                    else if (node[0].ToString().EndsWith("LOB"))
                    {
                        try
                        {
                            lobSpace += lObjCount * calculateLOBSpace(isDMS, lExtentSize, Convert.ToInt64((decimal)(node[2])), Convert.ToInt64((decimal)(node[3])),
                                node[0].ToString().StartsWith("Compact"));
                        }
                        catch (OverflowException)
                        {
                            lobSpace = System.Int64.MaxValue;
                        }
                    }
                }
                try
                {
                    // An overflow while summing the categories also pins the total at
                    // Int64.MaxValue.
                    totalSpace += tableSpace + indexSpace + longSpace + lobSpace;
                }
                catch (OverflowException)
                {
                    totalSpace = System.Int64.MaxValue;
                }
                long roundingSize = isDMS ? lExtentSize : lPageSize;
                // Example with 4096-byte pages, a 32-page extent (131072 bytes) and two
                // containers. Overhead is 2 × 131072 + 3 × 131072 = 655360. Adding one table of
                // 262144 gives 917504, which is already 7 extents and equal to the (5 + 2)-extent
                // minimum.
                totalSpace = ((totalSpace + roundingSize - 1) / roundingSize) * roundingSize;
                if (isDMS && totalSpace < (5 + lTotalContainers) * lExtentSize)
                    totalSpace = (5 + lTotalContainers) * lExtentSize;
            }

            return totalSpace;
        }

        /// <summary>
        /// Rows per page are the page size less 68 bytes, divided by the average row length and
        /// rounded down. Pages are the rows divided by that, grown by 10% and rounded up. With
        /// 4096-byte pages, 100-byte rows and 1000 rows: 40 rows per page, 27.5 rounded to 28
        /// pages, 114688 bytes. With 131072-byte extents that rounds to 131072, and the two-extent
        /// minimum raises it to 262144.
        /// </summary>
        private long calculateTableSpace(bool isDMS, long pageSize, long extentSize, decimal maxRows, decimal avgRowLength)
        {
            long tableSpace = 0;
            long roundingSize = isDMS ? extentSize : pageSize;
            decimal maxRowsPerPage = Decimal.Floor((pageSize - 68) / avgRowLength);
            // Rows longer than the usable page give zero rows per page, so no table space is
            // counted before the minimum is applied.
            if (maxRowsPerPage > 0)
            {
                try
                {
                    tableSpace = Convert.ToInt64(Decimal.Ceiling((maxRows / maxRowsPerPage) * 1.1M) * Convert.ToDecimal(pageSize));
                }
                catch (OverflowException)
                {
                    tableSpace = System.Int64.MaxValue;
                }
            }
            if ((tableSpace % roundingSize) != 0)
            {
                try
                {
                    tableSpace = ((tableSpace + roundingSize - 1) / roundingSize) * roundingSize;
                }
                catch (OverflowException)
                {
                    tableSpace = System.Int64.MaxValue;
                }
            }
            if (isDMS && tableSpace < 2 * extentSize)
                tableSpace = 2 * extentSize;
            return tableSpace;
        }

        private long calculateIndexSpace(bool isDMS, long pageSize, long extentSize, decimal maxKeyNodes, decimal avgKeyOverhead, object indexTag)
        {
            long indexSpace = 0;
            IndexAvgLengthEditorDialog.IndexAvgLengthEditorData idxData = indexTag as IndexAvgLengthEditorDialog.IndexAvgLengthEditorData;
            // Without index details from the dialog, or with a minimum key size of 0 or less,
            // space is simply max keys × average overhead × 2. Otherwise leaf pages are estimated
            // from keys per page after free space, non-leaf pages are added level by level, 2
            // pages and a small margin are added, and the total is multiplied by the page size.
            if (idxData == null || idxData.MinKeySize <= 0)
            {
                indexSpace = Convert.ToInt64(maxKeyNodes * avgKeyOverhead * 2);
            }
            else
            {
                decimal dummy = Convert.ToDecimal(pageSize) - 100;
                decimal nonLeafPages = Decimal.Truncate(dummy / (9 + idxData.MinKeySize));
                decimal leafFreeRatio = (100 - idxData.PctFree) / 100;
                decimal nonLeafKeys = Decimal.Truncate((dummy - nonLeafPages * 2) * leafFreeRatio / (avgKeyOverhead + 7));
                long leafPages = Convert.ToInt64(Decimal.Ceiling(maxKeyNodes / nonLeafKeys));
                decimal nonLeafPagesN = Decimal.Truncate(dummy / (9 + idxData.MinKeySizeNLeaf));
                long nonLeafKeysN = Convert.ToInt64(Decimal.Truncate((dummy - nonLeafPagesN * 2) * 90 / 100 / (idxData.AvgKeySizeNLeaf + 13)));

                long sumInnerNonLeaf = 0;
                if (leafPages > 1)
                    sumInnerNonLeaf++;
                // Each pass divides by keys per non-leaf page to get the page count of the next
                // level up, and stops once a level would have one page or fewer.
                long divisor = leafPages / nonLeafKeysN;
                while (divisor > 1)
                {
                    sumInnerNonLeaf += divisor;
                    divisor = divisor / nonLeafKeysN;
                }

                indexSpace = Convert.ToInt64(Convert.ToDecimal(leafPages + sumInnerNonLeaf + 2) * 1.0002M * Convert.ToDecimal(pageSize));
            }

            // Space rounding
            if (!isDMS && indexSpace < TablespaceEditorForm.space12K)
                indexSpace = TablespaceEditorForm.space12K;
            else
            {
                // System-managed indexes under 12 KB take 12 KB. Otherwise the size rounds up to
                // the extent or page, and database-managed indexes take at least two extents.
                long roundUpSize = isDMS ? extentSize : pageSize;
                if ((indexSpace % roundUpSize) != 0)
                    indexSpace = ((indexSpace + roundUpSize - 1) / roundUpSize) * roundUpSize;
                if (isDMS && indexSpace < 2 * extentSize)
                    indexSpace = 2 * extentSize;
            }
            return indexSpace;
        }

        /// <summary>
        /// Each long value takes its average length plus half the smallest power of two, from 512
        /// up, that is at least that length; 1000 bytes reaches 1024, giving 1000 + 512 = 1512.
        /// Database-managed totals round up to the extent, at least two extents. System-managed
        /// totals round up to 32 KB, plus one page per container.
        /// </summary>
        private long calculateLongSpace(bool isDMS, long pageSize, long extentSize, long longCount, long avgLength)
        {
            long longSpace;
            for (longSpace = TablespaceEditorForm.space512B; longSpace < avgLength; longSpace *= 2) ;
            longSpace = avgLength + longSpace / 2;
            longSpace *= longCount;

            long roundUpSize = isDMS ? extentSize : TablespaceEditorForm.space32K;
            longSpace = ((longSpace + roundUpSize - 1) / roundUpSize) * roundUpSize;

            long totalContainers = this.getTotalContainers();
            if (isDMS)
            {
                if (longSpace < 2 * extentSize)
                    longSpace = 2 * extentSize;
            }
            else
                longSpace += totalContainers * pageSize;

            return longSpace;
        }

        /// <summary>
        /// Compact LOBs take their length plus 512 bytes. Others add half the power of two, from
        /// 1024 up, that covers the length: 5000 bytes reaches 8192 and takes 5000 + 4096.
        /// Database-managed totals take at least four extents, otherwise rounded up to extents.
        /// </summary>
        private long calculateLOBSpace(bool isDMS, long extentSize, long lobCount, long avgLength, bool compact)
        {
            long lobSpace = 0;
            if (compact)
                lobSpace = avgLength + TablespaceEditorForm.space512B;
            else
            {
                for (lobSpace = TablespaceEditorForm.space1K; lobSpace < avgLength; lobSpace *= 2) ;
                lobSpace = avgLength + lobSpace / 2;
            }

            lobSpace *= lobCount;
            if (isDMS)
            {
                if (lobSpace < 4 * extentSize)
                    lobSpace = 4 * extentSize;
                else
                    lobSpace = ((lobSpace + extentSize - 1) / extentSize) * extentSize;

            }
            else
            {
                long totalContainers = getTotalContainers();
                // System-managed LOB totals grow in steps of one 128 KB block per container, so
                // even a zero total takes one step.
                long originalLobSpace = totalContainers * TablespaceEditorForm.space128K;
                long newLobSpace = originalLobSpace;

                while (lobSpace > newLobSpace)
                {
                    newLobSpace += originalLobSpace;
                }
                lobSpace = newLobSpace;
            }

            return lobSpace;
        }

        /// <summary>
        /// Spreads the estimate over the containers: bytes to pages, pages per container rounded
        /// up, then up to a multiple of the extent. 917504 bytes at 4096 per page is 224 pages, 112
        /// for each of two containers, and 128 with a 32-page extent. Every container in every
        /// stripe set gets that page count, and the containers page is activated.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            long pageSize = TablespaceProperties.XlatePageSize(m_tablespaceProperties.PageSize);
            long extentSize = TablespaceProperties.XlateSizeText(m_tablespaceProperties.ExtentSize, m_tablespaceProperties.PageSize);
            if (IsDMS && extentSize == 0)
                return;
            long lCalcSpace = doSpaceCalculation(pageSize, extentSize);

            if (lCalcSpace > 0)
            {
                lCalcSpace = (lCalcSpace + pageSize - 1) / pageSize;
                long containers = this.getTotalContainers();
                lCalcSpace = (lCalcSpace + containers - 1) / containers;
                long lExtentSize = 0;
                // Only an extent written as a plain page count parses. With a suffix or unparsable
                // text the value stays 0 and nothing is applied.
                long.TryParse(m_tablespaceProperties.ExtentSize, out lExtentSize);
                if (lExtentSize > 0)
                {
                    lCalcSpace = ((lCalcSpace + lExtentSize - 1) / lExtentSize) * lExtentSize;
                    ContainerProperties selectedContainer = this.containerPropertyGrid.SelectedObject as ContainerProperties;
                    string sizeString = lCalcSpace.ToString();
                    foreach (List<ContainerProperties> containerList in m_tablespaceProperties.StripeSets.Values)
                    {
                        foreach (ContainerProperties container in containerList)
                        {
                            container.Size = sizeString;
                            // Containers shown in the grid go through ContainerPropertiesUpdated.
                            // Existing containers not shown record a Resize directly while the
                            // storage page is visible.
                            if (container.Tag != null)
                                ContainerPropertiesUpdated(container, null);
                            else if (!container.IsNew && this.doePageControlStorage.ShowPage)
                            {
                                foreach (Quest.Toad.Trl.ITrl trlPartition in container.Partitions.PartitionList)
                                    this.RecordContainerAction(container, trlPartition.Name, CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Resize, sizeString);
                                this.SetStorage();
                            }
                        }
                    }

                    // The selected object is cleared and set again so the property grid shows the
                    // new size.
                    this.containerPropertyGrid.SelectedObject = null;
                    this.containerPropertyGrid.SelectedObject = selectedContainer;
                    this.ActivePage = this.doePageControlContainers;
                }
            }
        }

        /// <summary>
        /// The total number of containers for calculation is the total numbers of containers * all the partitons
        /// Note: execpt the container with a specified partition number all the other containers are counted
        ///         with number of partitions in table space.
        /// </summary>
        /// <returns></returns>
        private long getTotalContainers()
        {
            // Only count the extra container because rest will be counted by number of partitions below
            int containers = 0;
            // With three available partitions, a container on partition 1 plus a container with no
            // list count 1 + 3 = 4.
            int lPartitionCount = m_tablespaceProperties.Available.Count;    // count of all the partitions

            foreach (List<ContainerProperties> containerList in m_tablespaceProperties.StripeSets.Values)
            {
                foreach (ContainerProperties container in containerList)
                {
                    int iPartCount = container.Partitions.PartitionList.Count;
                    if (iPartCount > 0)
                        containers += iPartCount;
                    else
                        containers += lPartitionCount;
                }
            }

            // If for some reason there are no containers which should also never happen but just in case it does deal with it here
            if (containers <= 0)
                containers = 1;

            return containers;
        }

        /// <summary>
        /// Order matters here. The combo items and name editor are set up first.
        /// TablespaceProperties then gets defaults (default page size, extent and prefetch 32) and
        /// the System layout. SetTablespaceProperties then overrides these from the original node.
        /// If no stripe set exists afterwards, stripe set 0 is created and selected.
        /// </summary>
        internal override void MapOriginalCnsObjectToControls()
        {
            CNS2Tablespace_UDB node = this.Controller.GetOriginalNode<CNS2Tablespace_UDB>();

            this.containerTypeComboBoxEdit.Items.AddRange(new object[] { fileType, deviceType });
            this.InitfbEditor();
            this.containerList.Columns[1].ColumnEdit = m_fbEditor;

            m_tablespaceProperties = new TablespaceProperties(this, this.IsAlter);
            m_tablespaceProperties.PageSize = this.getDefaultPageSize();
            m_tablespaceProperties.ExtentSize = "32";
            m_tablespaceProperties.PrefetchSize = "32";
            // The field starts at Automatic, so this assignment runs the setter, which creates the
            // initial stripe set "0" and hides the storage page.
            this.CurrentContainerType = ContainerType.System;
            if (m_tablespaceProperties.IsV819)
            {
                m_tablespaceProperties.ManagedByAuto = TSManagedByAuto.SYSTEM;
            }
            else
            {
                m_tablespaceProperties.ManagedBy = TSManagedBy.SYSTEM;
            }
            // Transfer rate and overhead defaults depend on the version flags; new decimal(6, 0,
            // 0, false, 2) is 0.06.
            if (m_tablespaceProperties.IsV910)
            {
                m_tablespaceProperties.TransferRate = new decimal(6, 0, 0, false, 2);
                m_tablespaceProperties.Overhead = new decimal(7.5);
            }
            else if (m_tablespaceProperties.IsV817)
            {
                m_tablespaceProperties.TransferRate = new decimal(0.18);
                m_tablespaceProperties.Overhead = new decimal(12.67);
            }
            else
            {
                m_tablespaceProperties.TransferRate = new decimal(0.9);
                m_tablespaceProperties.Overhead = new decimal(24.1);
            }

            //Containers
            this.SetTablespaceProperties(node);
            if (m_tablespaceProperties.StripeSets.Count == 0)
            {
                m_tablespaceProperties.StripeSets.Add("0", new List<ContainerProperties>());
                this.cbxStripeSet.Properties.Items.Add("0");
                this.cbxStripeSet.SelectedIndex = 0;
            }

            // In alter mode the temp-table button is shown only when the settings allow preserving
            // data, and the choice starts from the saved setting.
            if (this.IsAlter)
            {
                if (DB2Settings.Instance.AdvancedAlterPreserveData)
                    this.ShowUseTempTablesButton = true;
                this.UseTempTables = DB2Settings.Instance.LUWSettings.AllUtilSettings.UseTempTables;
            }
            m_tablespaceProperties.tablespace_PropertiesUpdated(null, null);

            this.ParameterPropertyGrid.SelectedObject = m_tablespaceProperties;
            this.RegisterObject(m_tablespaceProperties);
        }

        /// <summary>
        /// Writes the edited state to a new target node. Managed-by values are compared by name, so
        /// both enums map to the same storage kind, and unknown names fall back to SYSTEM.
        /// </summary>
        internal override void MapControlsToTargetCnsObject()
        {
            NodeId nodeTableSpaceId = NodeId.Create(NameToModel(this.txtName.Text), SQLObject.Tablespace, null);
            CNS2Tablespace_UDB tablespace = this.Controller.CreateAddTargetNode<CNS2Tablespace_UDB>(nodeTableSpaceId);
            string managedByValue;

            if (m_tablespaceProperties.IsV819)
            {
                managedByValue = m_tablespaceProperties.ManagedByAuto.ToString();
            }
            else
            {
                managedByValue = m_tablespaceProperties.ManagedBy.ToString();
            }
            if (managedByValue == TSManagedByAuto.SYSTEM.ToString())
            {
                tablespace.ManagedBy = CNS2Tablespace.StorageManagementInd.SYSTEM;
            }
            else if (managedByValue == TSManagedByAuto.DATABASE.ToString())
            {
                tablespace.ManagedBy = CNS2Tablespace.StorageManagementInd.DATABASE;
            }
            else if (managedByValue == TSManagedByAuto.AUTOMATIC.ToString())
            {
                tablespace.ManagedBy = CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE;
            }
            else
            {
                tablespace.ManagedBy = CNS2Tablespace.StorageManagementInd.SYSTEM;

            }
            if (this.Connection.Version >= Constants.Versions.V10)
            {
                if (m_tablespaceProperties.StorageGroup != null)
                    tablespace.StorageGroup = m_tablespaceProperties.StorageGroup.Name;
                // The data tag is cast to short, so -1 for INHERIT passes through unchanged.
                tablespace.DataTag = (short)m_tablespaceProperties.DataTag;
            }

            switch (m_tablespaceProperties.TSDataType)
            {
                case TSType.REGULAR:
                    tablespace.Type = CNS2Tablespace.TypeInd.REGULAR;
                    break;
                case TSType.LARGE:
                    tablespace.Type = CNS2Tablespace.TypeInd.LARGE;
                    break;
                case TSType.SYSTEM_TEMPORARY:
                    tablespace.Type = CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY;
                    break;
                case TSType.USER_TEMPORARY:
                    tablespace.Type = CNS2Tablespace.TypeInd.USER_TEMPORARY;
                    break;
                default:
                    tablespace.Type = CNS2Tablespace.TypeInd.REGULAR;
                    break;
            }

            if (m_tablespaceProperties.PartitionGroup != null)
            {
                tablespace.PartitionGroup = NameToModel(m_tablespaceProperties.PartitionGroup.Name);
            }
            tablespace.PageSize = TablespaceProperties.XlatePageSize(m_tablespaceProperties.PageSize);
            tablespace.ExtentSize = GenerateSizeExt(m_tablespaceProperties.ExtentSize);
            // The localized Automatic text is written as prefetch -1, the reverse of the load
            // step.
            if (m_tablespaceProperties.PrefetchSize == GlobalString.Automatic)
            {
                tablespace.PrefetchSize = (SizeExt)(-1);
            }
            else
            {
                tablespace.PrefetchSize = GenerateSizeExt(m_tablespaceProperties.PrefetchSize);
            }

            //Bufferpool
            if (m_tablespaceProperties.BufferPool != null)
            {
                tablespace.BufferPool = m_tablespaceProperties.BufferPool.Name;
            }

            // Auto-resize attributes are written only for database or automatic storage;
            // system-managed storage leaves them untouched.
            if (managedByValue == TSManagedByAuto.DATABASE.ToString() || managedByValue == TSManagedByAuto.AUTOMATIC.ToString())
            {
                if (m_tablespaceProperties.AutoResize)
                {
                    tablespace.SizeAttributes.Autoresizeable = true;
                    if (!string.IsNullOrEmpty(m_tablespaceProperties.IncreaseSize))
                    {
                        string origIncSize = m_tablespaceProperties.IncreaseSize;
                        string percentSymbol = Application.CurrentCulture.NumberFormat.PercentSymbol;
                        // A percentage increase keeps only the number before the culture's percent
                        // sign: "10%" gives 10 with IncreaseSizeInPercent set, and a non-numeric
                        // rest gives 0. Other text is converted as a size.
                        if (origIncSize.EndsWith(percentSymbol))
                        {
                            // only want the number but double check that it is all numeric
                            origIncSize = origIncSize.Substring(0, (origIncSize.Length - percentSymbol.Length));
                            long tempIncSize = 0;
                            long.TryParse(origIncSize, out tempIncSize);
                            tablespace.SizeAttributes.IncreaseSize = tempIncSize;
                            tablespace.SizeAttributes.IncreaseSizeInPercent = true;
                        }
                        else
                        {
                            tablespace.SizeAttributes.IncreaseSize = TablespaceProperties.XlateSizeText(origIncSize, m_tablespaceProperties.PageSize);
                        }

                    }

                    if (!string.IsNullOrEmpty(m_tablespaceProperties.MaxSize))
                    {
                        if (m_tablespaceProperties.MaxSize == GlobalString.None)
                            tablespace.SizeAttributes.MaxSize = -1;
                        else
                            tablespace.SizeAttributes.MaxSize = TablespaceProperties.XlateSizeText(m_tablespaceProperties.MaxSize, m_tablespaceProperties.PageSize);
                    }
                }
                else
                    tablespace.SizeAttributes.Autoresizeable = false;
            }
            tablespace.Overhead = Convert.ToDouble(m_tablespaceProperties.Overhead);
            tablespace.Transferrate = Convert.ToDouble(m_tablespaceProperties.TransferRate);
            tablespace.FileSystemCaching = m_tablespaceProperties.FSCaching;
            tablespace.DroppedTblRecoveryOn = m_tablespaceProperties.TableRecovery;
            tablespace.SwitchOnline = m_tablespaceProperties.SwitchOnline;
            tablespace.Comments = m_tablespaceProperties.Comment;

            //IBM PMR fix 53100,491,000
            if (this.IsAlter)
                tablespace.ContainersClear();

            //Containers
            if (m_currentContainerType != ContainerType.Automatic)
            {
                CNS2Tablespace_UDB.TSContainer.TypeInd containerType;
                SizeExt containerSize;
                foreach (List<ContainerProperties> containerList in m_tablespaceProperties.StripeSets.Values)
                {
                    foreach (ContainerProperties container in containerList)
                    {
                        containerType = (container.Type == TSContainerType.File) ?
                            CNS2Tablespace_UDB.TSContainer.TypeInd.File : CNS2Tablespace_UDB.TSContainer.TypeInd.Device;
                        // System-managed containers carry size 0; others convert their size text.
                        containerSize = tablespace.ManagedBy == CNS2Tablespace.StorageManagementInd.SYSTEM ? (SizeExt)0 : GenerateSizeExt(container.Size);

                        long containerStripeSet = 0;
                        long.TryParse(container.StripeSet, out containerStripeSet);
                        CNS2Tablespace_UDB.TSContainer cnsContainer;
                        // A stripe set of -1 uses the constructor without a stripe set. Unparsable
                        // text gives stripe set 0.
                        if (containerStripeSet == -1)
                            cnsContainer = new CNS2Tablespace_UDB.TSContainer(container.Name, containerSize, containerType);
                        else
                            cnsContainer = new CNS2Tablespace_UDB.TSContainer(container.Name, containerSize, containerType, containerStripeSet);

                        this.AddContainer(container, tablespace, cnsContainer);
                    }
                }
            }

            //Options
            if (this.IsAlter)
            {
                // The temp-table choice is saved back to the settings. It is passed to the
                // scripter together with the run-stats flag and the recovery-script folder, which
                // is null when recovery scripts are off.
                DB2Settings.Instance.LUWSettings.AllUtilSettings.UseTempTables = UseTempTables;
                this.Controller.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.StoreProcOptions, DB2Settings.Instance.LUWSettings.AllUtilSettings);
                this.Controller.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.UseTempTables, this.UseTempTables);
                this.Controller.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.EnableRunstats, DB2Settings.Instance.LUWSettings.RunstatsSettings.EnableRunstats);
                this.Controller.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.ScriptRecoverysFolder, DB2Settings.Instance.GenerateRecoveryScript ? DB2Settings.Instance.RecoveryPath : null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Closing the FTP connection is started without waiting for it to finish; the
                // field is cleared either way.
                if (m_ftp != null && m_ftp.IsConnected)
                {
                    m_ftp.BeginClose(null, null);
                }
                m_ftp = null;

            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlGeneral;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlContainers;
        private System.Windows.Forms.Panel topPanel;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lblName;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid ParameterPropertyGrid;
        private System.Windows.Forms.SplitContainer parmSplitContainer;
        /// <summary>
        /// Column order is type, name, size, partitions. Code reads node[0] to node[3] by these
        /// positions and hides column 2 for the System layout.
        /// </summary>
        private Quest.Toad.TreeList.ToadTreeList containerList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn containerType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn containerName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn containerSize;
        private DevExpress.XtraEditors.SimpleButton containerMoveDown;
        private DevExpress.XtraEditors.SimpleButton containerMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnAddContainer;
        private DevExpress.XtraEditors.SimpleButton removeContainerButton;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid containerPropertyGrid;
        private DevExpress.XtraEditors.LabelControl lblStripeSet;
        private DevExpress.XtraEditors.ComboBoxEdit cbxStripeSet;
        private DevExpress.XtraEditors.SimpleButton btnAddStripeSet;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlStorage;
        private DevExpress.XtraEditors.SimpleButton btnEditSize;
        /// <summary>
        /// Storage columns are type, name, stripe set, partition and size. EditSize reads node[2],
        /// node[3] and node[4] by position.
        /// </summary>
        private Quest.Toad.TreeList.ToadTreeList storageList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StorageName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StorageSize;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StorageStripeSet;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StoragePartition;
        private DevExpress.XtraTreeList.Columns.TreeListColumn containerPartitions;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StorageType;
        private Quest.Toad.Doe.Base.DoePageControl doePageControlSpace;
        /// <summary>
        /// Calculator columns are object type, count, max rows and average length, read by index in
        /// doSpaceCalculation and the edit handlers.
        /// </summary>
        private Quest.Toad.TreeList.ToadTreeList spaceCalcList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn objectTypeColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn objectCountColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn maxRowsColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn avgRowLenColumn;
        private DevExpress.XtraEditors.SimpleButton btnRemoveObject;
        private DevExpress.XtraEditors.SimpleButton btnAddObject;
        private DevExpress.XtraEditors.LabelControl lblSpace;
        private DevExpress.XtraEditors.ComboBoxEdit cbxSpaceUnit;
        private DevExpress.XtraEditors.TextEdit txtSpaceValue;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemObjTypeEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemObjSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemAvgLenSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit AdvancedSizeButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit containeSizeButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit containerPartitionsButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox containerTypeComboBoxEdit;
        private DevExpress.XtraEditors.PanelControl panelControl1;

        /// <summary>
        /// Designer layout. It wires every grid and button handler above and sets the calculator
        /// spin limits: minimum 1, and 32767 for the average length, which
        /// repositoryItemAvgLenSpinEdit_Enter adjusts per row type.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TablespaceEditorForm));
            this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.ParameterPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.topPanel = new System.Windows.Forms.Panel();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.doePageControlContainers = new Quest.Toad.Doe.Base.DoePageControl();
            this.parmSplitContainer = new System.Windows.Forms.SplitContainer();
            this.containerList = new Quest.Toad.TreeList.ToadTreeList();
            this.containerType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.containerTypeComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.containerName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.containerSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.containeSizeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.containerPartitions = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.containerPartitionsButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnAddContainer = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddStripeSet = new DevExpress.XtraEditors.SimpleButton();
            this.removeContainerButton = new DevExpress.XtraEditors.SimpleButton();
            this.cbxStripeSet = new DevExpress.XtraEditors.ComboBoxEdit();
            this.containerMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.lblStripeSet = new DevExpress.XtraEditors.LabelControl();
            this.containerMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.containerPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageControlStorage = new Quest.Toad.Doe.Base.DoePageControl();
            this.btnEditSize = new DevExpress.XtraEditors.SimpleButton();
            this.storageList = new Quest.Toad.TreeList.ToadTreeList();
            this.StorageType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.StorageName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.StorageStripeSet = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.StoragePartition = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.StorageSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.AdvancedSizeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.doePageControlSpace = new Quest.Toad.Doe.Base.DoePageControl();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.txtSpaceValue = new DevExpress.XtraEditors.TextEdit();
            this.cbxSpaceUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSpace = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveObject = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddObject = new DevExpress.XtraEditors.SimpleButton();
            this.spaceCalcList = new Quest.Toad.TreeList.ToadTreeList();
            this.objectTypeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemObjTypeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.objectCountColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemObjSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.maxRowsColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.avgRowLenColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemAvgLenSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.doePageControlGeneral.SuspendLayout();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.doePageControlContainers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parmSplitContainer)).BeginInit();
            this.parmSplitContainer.Panel1.SuspendLayout();
            this.parmSplitContainer.Panel2.SuspendLayout();
            this.parmSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.containerList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.containerTypeComboBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.containeSizeButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.containerPartitionsButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxStripeSet.Properties)).BeginInit();
            this.doePageControlStorage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.storageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdvancedSizeButtonEdit)).BeginInit();
            this.doePageControlSpace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSpaceValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSpaceUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spaceCalcList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemObjTypeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemObjSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAvgLenSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, (string[])null);
            // 
            // doePageControlGeneral
            // 
            this.doePageControlGeneral.Controls.Add(this.ParameterPropertyGrid);
            this.doePageControlGeneral.Controls.Add(this.topPanel);
            resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
            this.doePageControlGeneral.ImageIndex = 44;
            this.doePageControlGeneral.Name = "doePageControlGeneral";
            this.doePageControlGeneral.ShowLabel = false;
            this.doePageControlGeneral.ShowPage = true;
            // 
            // ParameterPropertyGrid
            // 
            resources.ApplyResources(this.ParameterPropertyGrid, "ParameterPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.ParameterPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.ParameterPropertyGrid, "");
            this.ParameterPropertyGrid.Name = "ParameterPropertyGrid";
            this.ParameterPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.ParameterPropertyGrid.TabStop = false;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.txtName);
            this.topPanel.Controls.Add(this.lblName);
            resources.ApplyResources(this.topPanel, "topPanel");
            this.helpTopicProvider.SetHelpFile(this.topPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
            this.topPanel.Name = "topPanel";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.helpTopicProvider.SetHelpFile(this.txtName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtName, "");
            this.txtName.Name = "txtName";
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // doePageControlContainers
            // 
            this.doePageControlContainers.Controls.Add(this.parmSplitContainer);
            resources.ApplyResources(this.doePageControlContainers, "doePageControlContainers");
            this.helpTopicProvider.SetHelpFile(this.doePageControlContainers, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlContainers, "");
            this.doePageControlContainers.ImageIndex = 44;
            this.doePageControlContainers.Name = "doePageControlContainers";
            this.doePageControlContainers.ShowLabel = false;
            this.doePageControlContainers.ShowPage = true;
            this.doePageControlContainers.Enter += new System.EventHandler(this.doePageControlContainer_Enter);
            // 
            // parmSplitContainer
            // 
            resources.ApplyResources(this.parmSplitContainer, "parmSplitContainer");
            this.helpTopicProvider.SetHelpFile(this.parmSplitContainer, "");
            this.helpTopicProvider.SetHelpTopic(this.parmSplitContainer, "");
            this.parmSplitContainer.Name = "parmSplitContainer";
            // 
            // parmSplitContainer.Panel1
            // 
            this.parmSplitContainer.Panel1.Controls.Add(this.containerList);
            this.parmSplitContainer.Panel1.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this.parmSplitContainer.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.parmSplitContainer.Panel1, "");
            // 
            // parmSplitContainer.Panel2
            // 
            this.parmSplitContainer.Panel2.Controls.Add(this.containerPropertyGrid);
            this.helpTopicProvider.SetHelpFile(this.parmSplitContainer.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.parmSplitContainer.Panel2, "");
            // 
            // containerList
            // 
            this.containerList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.containerType,
            this.containerName,
            this.containerSize,
            this.containerPartitions});
            this.containerList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            resources.ApplyResources(this.containerList, "containerList");
            this.globalImageListManager.SetGlobalImages(this.containerList, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.containerList, "");
            this.helpTopicProvider.SetHelpTopic(this.containerList, "");
            this.containerList.Name = "containerList";
            this.containerList.OptionsBehavior.AllowIncrementalSearch = true;
            this.containerList.OptionsBehavior.AutoNodeHeight = false;
            this.containerList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.containerList.OptionsView.ShowIndicator = false;
            this.containerList.OptionsView.ShowRoot = false;
            this.containerList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.containeSizeButtonEdit,
            this.containerPartitionsButtonEdit,
            this.containerTypeComboBoxEdit});
            this.containerList.TabStop = false;
            this.containerList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.containerList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.containerList_FocusedNodeChanged);
            this.containerList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.containerList_CellValueChanged);
            this.containerList.EndSorting += new System.EventHandler(this.containerList_EndSort);
            // 
            // containerType
            // 
            resources.ApplyResources(this.containerType, "containerType");
            this.containerType.ColumnEdit = this.containerTypeComboBoxEdit;
            this.containerType.FieldName = "Type";
            this.containerType.Name = "containerType";
            // 
            // containerTypeComboBoxEdit
            // 
            resources.ApplyResources(this.containerTypeComboBoxEdit, "containerTypeComboBoxEdit");
            this.containerTypeComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("containerTypeComboBoxEdit.Buttons"))))});
            this.containerTypeComboBoxEdit.Name = "containerTypeComboBoxEdit";
            this.containerTypeComboBoxEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.containerTypeComboBoxEdit.EditValueChanged += new System.EventHandler(this.containerType_EditValueChanged);
            // 
            // containerName
            // 
            resources.ApplyResources(this.containerName, "containerName");
            this.containerName.FieldName = "Name";
            this.containerName.Name = "containerName";
            // 
            // containerSize
            // 
            resources.ApplyResources(this.containerSize, "containerSize");
            this.containerSize.ColumnEdit = this.containeSizeButtonEdit;
            this.containerSize.FieldName = "Size";
            this.containerSize.Name = "containerSize";
            // 
            // containeSizeButtonEdit
            // 
            resources.ApplyResources(this.containeSizeButtonEdit, "containeSizeButtonEdit");
            this.containeSizeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.containeSizeButtonEdit.Name = "containeSizeButtonEdit";
            this.containeSizeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.containerSize_ButtonClick);
            // 
            // containerPartitions
            // 
            resources.ApplyResources(this.containerPartitions, "containerPartitions");
            this.containerPartitions.ColumnEdit = this.containerPartitionsButtonEdit;
            this.containerPartitions.FieldName = "containerPartitions";
            this.containerPartitions.Name = "containerPartitions";
            // 
            // containerPartitionsButtonEdit
            // 
            resources.ApplyResources(this.containerPartitionsButtonEdit, "containerPartitionsButtonEdit");
            this.containerPartitionsButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.containerPartitionsButtonEdit.Name = "containerPartitionsButtonEdit";
            this.containerPartitionsButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.containerPartitionsButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.containerPartitions_ButtonClick);
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnAddContainer);
            this.panelControl1.Controls.Add(this.btnAddStripeSet);
            this.panelControl1.Controls.Add(this.removeContainerButton);
            this.panelControl1.Controls.Add(this.cbxStripeSet);
            this.panelControl1.Controls.Add(this.containerMoveUp);
            this.panelControl1.Controls.Add(this.lblStripeSet);
            this.panelControl1.Controls.Add(this.containerMoveDown);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnAddContainer
            // 
            this.globalImageListManager.SetGlobalImages(this.btnAddContainer, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnAddContainer, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddContainer, "");
            this.btnAddContainer.Image = Quest.Toad.Properties.Resources.Add16;
            this.btnAddContainer.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnAddContainer, "btnAddContainer");
            this.btnAddContainer.Name = "btnAddContainer";
            this.btnAddContainer.TabStop = false;
            this.btnAddContainer.Click += new System.EventHandler(this.btnAddContainer_Click);
            // 
            // btnAddStripeSet
            // 
            this.globalImageListManager.SetGlobalImages(this.btnAddStripeSet, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnAddStripeSet, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddStripeSet, "");
            resources.ApplyResources(this.btnAddStripeSet, "btnAddStripeSet");
            this.btnAddStripeSet.Name = "btnAddStripeSet";
            this.btnAddStripeSet.TabStop = false;
            this.btnAddStripeSet.Click += new System.EventHandler(this.btnAddStripeSet_Click);
            // 
            // removeContainerButton
            // 
            this.globalImageListManager.SetGlobalImages(this.removeContainerButton, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.removeContainerButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeContainerButton, "");
            this.removeContainerButton.Image = Quest.Toad.Properties.Resources.Remove16;
            this.removeContainerButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.removeContainerButton, "removeContainerButton");
            this.removeContainerButton.Name = "removeContainerButton";
            this.removeContainerButton.TabStop = false;
            this.removeContainerButton.Click += new System.EventHandler(this.btnRemoveContainer_Click);
            // 
            // cbxStripeSet
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxStripeSet, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxStripeSet, "");
            resources.ApplyResources(this.cbxStripeSet, "cbxStripeSet");
            this.cbxStripeSet.Name = "cbxStripeSet";
            this.cbxStripeSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxStripeSet.Properties.Buttons"))))});
            this.cbxStripeSet.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxStripeSet.SelectedIndexChanged += new System.EventHandler(this.cbxStripeSet_SelectedIndexChanged);
            // 
            // containerMoveUp
            // 
            this.globalImageListManager.SetGlobalImages(this.containerMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.containerMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.containerMoveUp, "");
            this.containerMoveUp.Image = Quest.Toad.Properties.Resources.ArrowUp16;
            this.containerMoveUp.ImageIndex = 25;
            this.containerMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.containerMoveUp, "containerMoveUp");
            this.containerMoveUp.Name = "containerMoveUp";
            this.containerMoveUp.TabStop = false;
            this.containerMoveUp.ToolTipController = this.toolTip;
            this.containerMoveUp.Click += new System.EventHandler(this.containerMoveUp_Click);
            // 
            // lblStripeSet
            // 
            this.helpTopicProvider.SetHelpFile(this.lblStripeSet, "");
            this.helpTopicProvider.SetHelpTopic(this.lblStripeSet, "");
            resources.ApplyResources(this.lblStripeSet, "lblStripeSet");
            this.lblStripeSet.Name = "lblStripeSet";
            // 
            // containerMoveDown
            // 
            this.globalImageListManager.SetGlobalImages(this.containerMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.containerMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.containerMoveDown, "");
            this.containerMoveDown.Image = Quest.Toad.Properties.Resources.ArrowDown16;
            this.containerMoveDown.ImageIndex = 26;
            this.containerMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.containerMoveDown, "containerMoveDown");
            this.containerMoveDown.Name = "containerMoveDown";
            this.containerMoveDown.TabStop = false;
            this.containerMoveDown.Click += new System.EventHandler(this.containerMoveDown_Click);
            // 
            // containerPropertyGrid
            // 
            resources.ApplyResources(this.containerPropertyGrid, "containerPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.containerPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.containerPropertyGrid, "");
            this.containerPropertyGrid.Name = "containerPropertyGrid";
            this.containerPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.containerPropertyGrid.TabStop = false;
            // 
            // doePageControlStorage
            // 
            this.doePageControlStorage.Controls.Add(this.btnEditSize);
            this.doePageControlStorage.Controls.Add(this.storageList);
            resources.ApplyResources(this.doePageControlStorage, "doePageControlStorage");
            this.helpTopicProvider.SetHelpFile(this.doePageControlStorage, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlStorage, "");
            this.doePageControlStorage.ImageIndex = 44;
            this.doePageControlStorage.Name = "doePageControlStorage";
            this.doePageControlStorage.ShowLabel = false;
            this.doePageControlStorage.ShowPage = true;
            // 
            // btnEditSize
            // 
            resources.ApplyResources(this.btnEditSize, "btnEditSize");
            this.globalImageListManager.SetGlobalImages(this.btnEditSize, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnEditSize, "");
            this.helpTopicProvider.SetHelpTopic(this.btnEditSize, "");
            this.btnEditSize.Name = "btnEditSize";
            this.btnEditSize.Click += new System.EventHandler(this.btnEditSize_Click);
            // 
            // storageList
            // 
            resources.ApplyResources(this.storageList, "storageList");
            this.storageList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.StorageType,
            this.StorageName,
            this.StorageStripeSet,
            this.StoragePartition,
            this.StorageSize});
            this.storageList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.storageList, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.storageList, "");
            this.helpTopicProvider.SetHelpTopic(this.storageList, "");
            this.storageList.Name = "storageList";
            this.storageList.OptionsBehavior.AllowIncrementalSearch = true;
            this.storageList.OptionsBehavior.AutoNodeHeight = false;
            this.storageList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.storageList.OptionsSelection.MultiSelect = true;
            this.storageList.OptionsView.ShowIndicator = false;
            this.storageList.OptionsView.ShowRoot = false;
            this.storageList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.AdvancedSizeButtonEdit});
            this.storageList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            // 
            // StorageType
            // 
            resources.ApplyResources(this.StorageType, "StorageType");
            this.StorageType.FieldName = "StorageType";
            this.StorageType.Name = "StorageType";
            this.StorageType.OptionsColumn.AllowEdit = false;
            // 
            // StorageName
            // 
            resources.ApplyResources(this.StorageName, "StorageName");
            this.StorageName.FieldName = "StorageName";
            this.StorageName.Name = "StorageName";
            this.StorageName.OptionsColumn.AllowEdit = false;
            // 
            // StorageStripeSet
            // 
            resources.ApplyResources(this.StorageStripeSet, "StorageStripeSet");
            this.StorageStripeSet.FieldName = "StorageStripeSet";
            this.StorageStripeSet.Name = "StorageStripeSet";
            this.StorageStripeSet.OptionsColumn.AllowEdit = false;
            // 
            // StoragePartition
            // 
            resources.ApplyResources(this.StoragePartition, "StoragePartition");
            this.StoragePartition.FieldName = "StoragePartition";
            this.StoragePartition.Name = "StoragePartition";
            this.StoragePartition.OptionsColumn.AllowEdit = false;
            // 
            // StorageSize
            // 
            resources.ApplyResources(this.StorageSize, "StorageSize");
            this.StorageSize.ColumnEdit = this.AdvancedSizeButtonEdit;
            this.StorageSize.FieldName = "StorageSize";
            this.StorageSize.Name = "StorageSize";
            // 
            // AdvancedSizeButtonEdit
            // 
            resources.ApplyResources(this.AdvancedSizeButtonEdit, "AdvancedSizeButtonEdit");
            this.AdvancedSizeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.AdvancedSizeButtonEdit.Name = "AdvancedSizeButtonEdit";
            this.AdvancedSizeButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.AdvancedSizeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.AdvancedSize_ButtonClick);
            // 
            // doePageControlSpace
            // 
            this.doePageControlSpace.Controls.Add(this.btnApply);
            this.doePageControlSpace.Controls.Add(this.txtSpaceValue);
            this.doePageControlSpace.Controls.Add(this.cbxSpaceUnit);
            this.doePageControlSpace.Controls.Add(this.lblSpace);
            this.doePageControlSpace.Controls.Add(this.btnRemoveObject);
            this.doePageControlSpace.Controls.Add(this.btnAddObject);
            this.doePageControlSpace.Controls.Add(this.spaceCalcList);
            resources.ApplyResources(this.doePageControlSpace, "doePageControlSpace");
            this.helpTopicProvider.SetHelpFile(this.doePageControlSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlSpace, "");
            this.doePageControlSpace.ImageIndex = 44;
            this.doePageControlSpace.Name = "doePageControlSpace";
            this.doePageControlSpace.ShowLabel = false;
            this.doePageControlSpace.ShowPage = true;
            this.doePageControlSpace.Enter += new System.EventHandler(this.doePageControlSpace_Enter);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.globalImageListManager.SetGlobalImages(this.btnApply, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnApply, "");
            this.helpTopicProvider.SetHelpTopic(this.btnApply, "");
            this.btnApply.Name = "btnApply";
            this.btnApply.TabStop = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // txtSpaceValue
            // 
            resources.ApplyResources(this.txtSpaceValue, "txtSpaceValue");
            this.helpTopicProvider.SetHelpFile(this.txtSpaceValue, "");
            this.helpTopicProvider.SetHelpTopic(this.txtSpaceValue, "");
            this.txtSpaceValue.Name = "txtSpaceValue";
            this.txtSpaceValue.Properties.ReadOnly = true;
            // 
            // cbxSpaceUnit
            // 
            resources.ApplyResources(this.cbxSpaceUnit, "cbxSpaceUnit");
            this.helpTopicProvider.SetHelpFile(this.cbxSpaceUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxSpaceUnit, "");
            this.cbxSpaceUnit.Name = "cbxSpaceUnit";
            this.cbxSpaceUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSpaceUnit.Properties.Buttons"))))});
            this.cbxSpaceUnit.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxSpaceUnit.Properties.Items"),
            resources.GetString("cbxSpaceUnit.Properties.Items1"),
            resources.GetString("cbxSpaceUnit.Properties.Items2"),
            resources.GetString("cbxSpaceUnit.Properties.Items3")});
            this.cbxSpaceUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxSpaceUnit.EditValueChanged += new System.EventHandler(this.spaceUnit_EditValueChanged);
            // 
            // lblSpace
            // 
            resources.ApplyResources(this.lblSpace, "lblSpace");
            this.helpTopicProvider.SetHelpFile(this.lblSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSpace, "");
            this.lblSpace.Name = "lblSpace";
            // 
            // btnRemoveObject
            // 
            resources.ApplyResources(this.btnRemoveObject, "btnRemoveObject");
            this.globalImageListManager.SetGlobalImages(this.btnRemoveObject, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnRemoveObject, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemoveObject, "");
            this.btnRemoveObject.Name = "btnRemoveObject";
            this.btnRemoveObject.TabStop = false;
            this.btnRemoveObject.Click += new System.EventHandler(this.btnRemoveObject_Click);
            // 
            // btnAddObject
            // 
            resources.ApplyResources(this.btnAddObject, "btnAddObject");
            this.globalImageListManager.SetGlobalImages(this.btnAddObject, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.btnAddObject, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddObject, "");
            this.btnAddObject.Name = "btnAddObject";
            this.btnAddObject.TabStop = false;
            this.btnAddObject.Click += new System.EventHandler(this.btnAddObject_Click);
            // 
            // spaceCalcList
            // 
            resources.ApplyResources(this.spaceCalcList, "spaceCalcList");
            this.spaceCalcList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.objectTypeColumn,
            this.objectCountColumn,
            this.maxRowsColumn,
            this.avgRowLenColumn});
            this.spaceCalcList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.spaceCalcList, (string[])null);
            this.helpTopicProvider.SetHelpFile(this.spaceCalcList, "");
            this.helpTopicProvider.SetHelpTopic(this.spaceCalcList, "");
            this.spaceCalcList.Name = "spaceCalcList";
            this.spaceCalcList.OptionsBehavior.AllowIncrementalSearch = true;
            this.spaceCalcList.OptionsBehavior.AutoNodeHeight = false;
            this.spaceCalcList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.spaceCalcList.OptionsView.ShowIndicator = false;
            this.spaceCalcList.OptionsView.ShowRoot = false;
            this.spaceCalcList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemObjTypeEdit,
            this.repositoryItemObjSpinEdit,
            this.repositoryItemAvgLenSpinEdit});
            this.spaceCalcList.TabStop = false;
            this.spaceCalcList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            // 
            // objectTypeColumn
            // 
            resources.ApplyResources(this.objectTypeColumn, "objectTypeColumn");
            this.objectTypeColumn.ColumnEdit = this.repositoryItemObjTypeEdit;
            this.objectTypeColumn.FieldName = "ObjectType";
            this.objectTypeColumn.Name = "objectTypeColumn";
            // 
            // repositoryItemObjTypeEdit
            // 
            resources.ApplyResources(this.repositoryItemObjTypeEdit, "repositoryItemObjTypeEdit");
            this.repositoryItemObjTypeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemObjTypeEdit.Buttons"))))});
            this.repositoryItemObjTypeEdit.Items.AddRange(new object[] {
            resources.GetString("repositoryItemObjTypeEdit.Items"),
            resources.GetString("repositoryItemObjTypeEdit.Items1"),
            resources.GetString("repositoryItemObjTypeEdit.Items2"),
            resources.GetString("repositoryItemObjTypeEdit.Items3"),
            resources.GetString("repositoryItemObjTypeEdit.Items4")});
            this.repositoryItemObjTypeEdit.MaxLength = 5;
            this.repositoryItemObjTypeEdit.Name = "repositoryItemObjTypeEdit";
            this.repositoryItemObjTypeEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemObjTypeEdit.EditValueChanged += new System.EventHandler(this.repositoryItemObjTypeEdit_EditValueChanged);
            // 
            // objectCountColumn
            // 
            resources.ApplyResources(this.objectCountColumn, "objectCountColumn");
            this.objectCountColumn.ColumnEdit = this.repositoryItemObjSpinEdit;
            this.objectCountColumn.FieldName = "ObjectCount";
            this.objectCountColumn.Format.FormatType = DevExpress.Utils.FormatType.Custom;
            this.objectCountColumn.Name = "objectCountColumn";
            // 
            // repositoryItemObjSpinEdit
            // 
            this.repositoryItemObjSpinEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.repositoryItemObjSpinEdit, "repositoryItemObjSpinEdit");
            this.repositoryItemObjSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemObjSpinEdit.IsFloatValue = false;
            this.repositoryItemObjSpinEdit.Mask.EditMask = resources.GetString("repositoryItemObjSpinEdit.Mask.EditMask");
            this.repositoryItemObjSpinEdit.MaxLength = 19;
            this.repositoryItemObjSpinEdit.MaxValue = new decimal(new int[] {
            -1,
            2147483647,
            0,
            0});
            this.repositoryItemObjSpinEdit.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemObjSpinEdit.Name = "repositoryItemObjSpinEdit";
            this.repositoryItemObjSpinEdit.EditValueChanged += new System.EventHandler(this.repositoryItemObjSpinEdit_EditValueChanged);
            // 
            // maxRowsColumn
            // 
            resources.ApplyResources(this.maxRowsColumn, "maxRowsColumn");
            this.maxRowsColumn.ColumnEdit = this.repositoryItemObjSpinEdit;
            this.maxRowsColumn.FieldName = "MaxRows";
            this.maxRowsColumn.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.maxRowsColumn.Name = "maxRowsColumn";
            // 
            // avgRowLenColumn
            // 
            resources.ApplyResources(this.avgRowLenColumn, "avgRowLenColumn");
            this.avgRowLenColumn.ColumnEdit = this.repositoryItemAvgLenSpinEdit;
            this.avgRowLenColumn.FieldName = "AvgRowLength";
            this.avgRowLenColumn.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.avgRowLenColumn.Name = "avgRowLenColumn";
            // 
            // repositoryItemAvgLenSpinEdit
            // 
            this.repositoryItemAvgLenSpinEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.repositoryItemAvgLenSpinEdit, "repositoryItemAvgLenSpinEdit");
            this.repositoryItemAvgLenSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemAvgLenSpinEdit.IsFloatValue = false;
            this.repositoryItemAvgLenSpinEdit.Mask.EditMask = resources.GetString("repositoryItemAvgLenSpinEdit.Mask.EditMask");
            this.repositoryItemAvgLenSpinEdit.MaxLength = 5;
            this.repositoryItemAvgLenSpinEdit.MaxValue = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.repositoryItemAvgLenSpinEdit.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemAvgLenSpinEdit.Name = "repositoryItemAvgLenSpinEdit";
            this.repositoryItemAvgLenSpinEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.AvgLen_ButtonClick);
            this.repositoryItemAvgLenSpinEdit.EditValueChanged += new System.EventHandler(this.repositoryItemAvgLenSpinEdit_EditValueChanged);
            this.repositoryItemAvgLenSpinEdit.Enter += new System.EventHandler(this.repositoryItemAvgLenSpinEdit_Enter);
            // 
            // TablespaceEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControlSpace);
            this.Controls.Add(this.doePageControlContainers);
            this.Controls.Add(this.doePageControlStorage);
            this.Controls.Add(this.doePageControlGeneral);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "TablespaceEditorForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlGeneral,
            this.doePageControlContainers,
            this.doePageControlStorage,
            this.doePageControlSpace});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.TopPanel = this.topPanel;
            this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
            this.Controls.SetChildIndex(this.doePageControlStorage, 0);
            this.Controls.SetChildIndex(this.doePageControlContainers, 0);
            this.Controls.SetChildIndex(this.doePageControlSpace, 0);
            this.doePageControlGeneral.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.doePageControlContainers.ResumeLayout(false);
            this.parmSplitContainer.Panel1.ResumeLayout(false);
            this.parmSplitContainer.Panel1.PerformLayout();
            this.parmSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.parmSplitContainer)).EndInit();
            this.parmSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.containerList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.containerTypeComboBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.containeSizeButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.containerPartitionsButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxStripeSet.Properties)).EndInit();
            this.doePageControlStorage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.storageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdvancedSizeButtonEdit)).EndInit();
            this.doePageControlSpace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSpaceValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSpaceUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spaceCalcList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemObjTypeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemObjSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemAvgLenSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
