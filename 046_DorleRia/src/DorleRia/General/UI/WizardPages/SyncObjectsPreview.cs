/*
 * Shows, in a read-only grid, the selected items together with the objects that a commander
 * reports they depend on. PrepareList sends the request for SelItems. When the commander reports
 * that the dependency command has stopped, OnCmdStop appends the returned nodes to SelItems.
 * BindList then rebuilds depTable as the grid's data source, and the page raises its changed and
 * OnGetSelItems notifications. ApplyObjectProperies writes two script options into the shared
 * settings and passes them to the same commander.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DevExpress.XtraGrid;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using Quest.Windows.UI;

namespace DorleRia.General.UI.WizardPages
{
    public class SyncObjectsPreview : WizardBaseSC, ICNSInstantiated
    {
        private System.Windows.Forms.Panel panelTop;

        private IContainer components;
        private IEnumerable<NodeId> _selItems;
        private ImageList m_CheckBoxImages;
        private Hashtable m_warningstable;
        /// <summary>
        /// Rows shown by the grid. The same list is cleared and refilled on every BindList rather
        /// than replaced, and it is cleared again on dispose.
        /// </summary>
        private readonly List<DependencedItem> depTable = new List<DependencedItem>();
        private GridControl gridControl1;
        private global::DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private GridColumn gridColumn3;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private GridColumn ObjectTypeImage;
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private CNSCommander cnscmder;

        public event EventHandler OnGetSelItems;

        public SyncObjectsPreview()
        {
            InitializeComponent();
            // Runs after the designer code. It creates cnscmder and hooks OnCmdStop, which Dispose
            // unhooks.
            MyInitializeComponent();
        }

        public SyncObjectsPreview(CNSParameters link)
            : base(link)
        {
            InitializeComponent();
            MyInitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                depTable.Clear();
                if (m_warningstable != null)
                {
                    m_warningstable.Clear(); 
                    m_warningstable = null;
                }

                if (components != null)
                    components.Dispose();

                // Both constructors call MyInitializeComponent, so cnscmder is set by the time
                // this runs.
                cnscmder.CmdStop -= OnCmdStop;
            }
            m_CheckBoxImages = null;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ObjectTypeImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.gridControl1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(11, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(506, 256);
            this.panelTop.TabIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEdit1});
            this.gridControl1.Size = new System.Drawing.Size(506, 256);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn1,
            this.gridColumn2,
            this.ObjectTypeImage});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.InvertSelection = true;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Object Type";
            this.gridColumn3.FieldName = "ObjectType";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 1;
            this.gridColumn3.Width = 106;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Object Name";
            this.gridColumn1.FieldName = "DepItem";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 181;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Object State";
            this.gridColumn2.FieldName = "DepState";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 3;
            this.gridColumn2.Width = 187;
            // 
            // ObjectTypeImage
            // 
            this.ObjectTypeImage.ColumnEdit = this.repositoryItemPictureEdit1;
            this.ObjectTypeImage.FieldName = "ObjectTypeImage";
            this.ObjectTypeImage.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.ObjectTypeImage.Name = "ObjectTypeImage";
            this.ObjectTypeImage.OptionsColumn.AllowFocus = false;
            this.ObjectTypeImage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ObjectTypeImage.OptionsColumn.AllowMove = false;
            this.ObjectTypeImage.OptionsColumn.AllowSize = false;
            this.ObjectTypeImage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.ObjectTypeImage.OptionsColumn.ShowInCustomizationForm = false;
            this.ObjectTypeImage.OptionsFilter.AllowFilter = false;
            this.ObjectTypeImage.Visible = true;
            this.ObjectTypeImage.VisibleIndex = 0;
            this.ObjectTypeImage.Width = 30;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // SyncObjectsPreview
            // 
            this.Controls.Add(this.panelTop);
            this.Name = "SyncObjectsPreview";
            this.Padding = new System.Windows.Forms.Padding(11, 0, 11, 0);
            this.Size = new System.Drawing.Size(528, 256);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        public ImageList CheckBoxImages
        {
            get { return m_CheckBoxImages; }
            set { m_CheckBoxImages = value; }
        }

        public override void Init()
        {
            base.Init();
            // Keeps the link's environment so that GetInstance returns it.
            SetInstance(LinkParameters.InstanceEnvironment);
            ICNSCommander cmder = GetCurrentCommander();
            cmder.SetCurrentCmdManager(true);
        }

        private ICNSCommander GetCurrentCommander()
        {
            return cnscmder;
        }

        #region Events OnCmdStop
        /// <summary>
        /// Receives the stop of every command run by cnscmder. Only CNSCmdGetDependentObjectList
        /// and its subclasses are handled, and all others are ignored.
        /// </summary>
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
            // Specific cmd
            if (typeCmd == typeof(CNSCmdGetDependentObjectList) ||
                typeCmd.IsSubclassOf(typeof(CNSCmdGetDependentObjectList)))
            {
                // Index 2 of the parameters holds the dependent nodes, so at least four parameters
                // are expected.
                Debug.Assert(oParams.Length >= 4);

                if (e.ExecutionResult == LogicalCommandResult.Successful)
                {
                    // Selected items come first, followed by the returned nodes. BindList labels
                    // rows by membership in SelItems, so with SelItems {A} and a returned list {B,
                    // A} the rows are A Selected, B Referenced, A Selected.
                    BindList(SelItems.Concat((IEnumerable<NodeId>) oParams[2]));
                    RaiseOnGetSelItems();
                }
                else if (e.ErrorException != null)
                {
                    // A failure that carries an exception goes to the options' DoRaiseException. A
                    // failure without one leaves the grid as it was and raises no notification.
                    LinkParameters.Options.DoRaiseException(this, e.ErrorException);
                }
            }
        }

        private void BindList(IEnumerable<NodeId> list)
        {
            // The data source is set to null before depTable is cleared and refilled, and set back
            // afterwards, so the grid rebinds to the rebuilt list.
            gridControl1.DataSource = null;
            depTable.Clear();

            foreach (NodeId domNodeId in list)
            {
                var dItem = new DependencedItem
                {
                    DepState = SelItems.Contains(domNodeId) ? "Selected" : "Referenced",
                    DepItem = domNodeId.Name,
                    ObjectType = PLHelper.GetResString("SQLObject_" + domNodeId.Type),
                    ObjectTypeImage = LinkParameters.Images.Images[GetIconByIndex(domNodeId.Type)]
                };
                depTable.Add(dItem);
            }
            gridControl1.DataSource = depTable;
        }
        #endregion

        /// <summary>
        ///     apply object properies
        /// </summary>
        /// <param name="bWithDependences"></param>
        /// <param name="bWithDescHeaders"></param>
        public void ApplyObjectProperies(bool bWithDependences, bool bWithDescHeaders)
        {
            // The description-headers option is stored inverted: passing true for bWithDescHeaders
            // sets the exclude option to false.
            LinkParameters.Options.PLSettings.SetOption(PlOptionIdx.CNSMNO_EXCLUDEDESCRIPTIONSHEADERINSCRIPT,
                !bWithDescHeaders);
            LinkParameters.Options.PLSettings.SetOption(PlOptionIdx.CNSMNO_INCLUDEDEPENDENCIESINDDLSCRIPT,
                bWithDependences);

            ICNSCommander cmder = GetCurrentCommander();
            // Passes the whole updated settings object to this page's commander.
            cmder.SetPLSettings(LinkParameters.Options.PLSettings, LogicalCommandArgs.Empty);
        }

        public void PrepareList(bool direction)
        {
            // Nothing is bound here. The grid is filled when OnCmdStop sees this command stop.
            cnscmder.GetDependentObjectList(direction, SelItems, LogicalCommandArgs.Empty);
        }

        private int GetIconByIndex(SQLObject otype)
        {
            // The icon index depends on both the object type and the options' Switcher.
            return ImageListsColl.GetIconIndex(otype, LinkParameters.Options.Switcher);
        }

        #region Props
        public IEnumerable<NodeId> SelItems
        {
            get
            {
                return _selItems;
            }
            set
            {
                _selItems = value;
            }
        }
        #endregion Props


        private void MyInitializeComponent ()
        {
            this.cnscmder = new CNSCommander();
            // 
            // cnscmder
            // 
            this.cnscmder.Location = new System.Drawing.Point(400, 168);
            this.cnscmder.Name = "cnscmder";
            this.cnscmder.Size = new System.Drawing.Size(75, 23);
            this.cnscmder.TabIndex = 13;
            this.cnscmder.Text = "cnsmCommander1";
            this.Controls.Add(this.cnscmder);
            // Only cleared and released in Dispose.
            m_warningstable = new Hashtable();

            this.cnscmder.CmdStop += new CmdStopEventHandler(OnCmdStop);

            TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.select.gif");
        }
        private void RaiseOnGetSelItems()
        {
            // OnChanged is raised before OnGetSelItems.
            OnChanged(new WizardControlEventArgs(this));
            if (OnGetSelItems != null)
                OnGetSelItems.Invoke(this, EventArgs.Empty);
        }
        public override bool IsValid()
        {
            // SelItems only has to be assigned, so an empty sequence still passes.
            bool retVal = base.IsValid() && (SelItems != null);
            return retVal;
        }

        #region ICNSInstantiated Members

        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment = oEnvironment;
        }

        public object GetInstance()
        {
            return m_oEnvironment;
        }

        private object m_oEnvironment;

        #endregion
    }
}
