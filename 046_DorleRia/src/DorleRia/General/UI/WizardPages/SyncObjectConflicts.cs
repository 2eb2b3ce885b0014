/*
 * Shows, in a grid on a wizard page, the objects whose synchronization messages are conflicts.
 * PrepareList hands a list of node identifiers to BindList, which rebuilds depTable with one
 * ConflictedItem per conflict message and binds it to the grid. An empty result shows the header
 * panel and disables the grid, otherwise the header is hidden and the grid enabled, and in either
 * case OnGetSelItems is raised afterwards. Hovering a grid cell shows that row's state message as
 * a tooltip. Both constructors run the designer setup and then MyInitializeComponent, which
 * creates the commander and the tables the rest of the code uses.
 */
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.WizardPages
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.Utils;
	using DorleRia.General.SysInterfaces;
	using DorleRia.Schema.Common;

    using DorleRia.Schema.Common.Pl;
	using EventHandlerAdv = DorleRia.General.SysInterfaces.EventHandlerAdv;
	using EventArgsAdv = DorleRia.General.SysInterfaces.EventArgsAdv;
	using static DorleRia.General.UI.DevExHelpers.GridState;

	/// <summary>
	/// Summary description for SyncObjectConflicts.
	/// </summary>
	public class SyncObjectConflicts : WizardBaseSC, ICNSInstantiated
    {
        public static readonly string Schema_UI_SyncObjectConflicts_NoConflicts = DorleRia.General.UI.Properties.Resources.Schema_UI_SyncObjectConflicts_NoConflicts;
    
	    private System.ComponentModel.IContainer components;
		private ArrayList m_ConflictItems;
		private ImageList m_CheckBoxImages;

		/// <summary>
		/// Used by ExstsInTable as a set of strings, so the keys matter and every value is null.
		/// </summary>
		private Hashtable m_warningstable;
		/// <summary>
		/// The grid's data source, holding only ConflictedItem rows, which the tooltip handler
		/// relies on when it casts a row.
		/// </summary>
		private ArrayList depTable;
        private object m_oEnvironment;
        private ToolTipController ttcGrid;
		private Panel panelTop;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private Panel panelHeader;
		private Label lbl_info;
		private PictureBox pb_Logo;
		private GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectType;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectName;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectState;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectTypeImage;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectStateImage;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private CNSCommander cnscmder;
        public SyncObjectConflicts()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must follow InitializeComponent, because it hooks events on ttcGrid and gridView1,
            // which are created there.
            MyInitializeComponent();
		}
        public SyncObjectConflicts(CNSParameters link)
            : base(link)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MyInitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Both tables are emptied and their references dropped; only MyInitializeComponent
				// creates them.
				if (depTable != null)
				{
					depTable.Clear();
					depTable = null;
				}
				if (m_warningstable != null)
				{
					m_warningstable.Clear();
					m_warningstable = null;
				}
				if (components != null)
					components.Dispose();
                // Removes the CmdStop handler added in MyInitializeComponent; a new delegate
                // matches the old one by target and method.
                cnscmder.CmdStop -= new CmdStopEventHandler(OnCmdStop);
            }
			// The check-box image list is only dropped here, not disposed, on both the disposing
			// and the finalizing path.
			m_CheckBoxImages = null;
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncObjectConflicts));
            this.ttcGrid = new DevExpress.Utils.ToolTipController(this.components);
            this.panelTop = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObjectState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObjectTypeImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gcObjectStateImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.lbl_info = new System.Windows.Forms.Label();
            this.pb_Logo = new System.Windows.Forms.PictureBox();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.gridControl1);
            this.panelTop.Controls.Add(this.panelHeader);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            this.ttcGrid.SetSuperTip(this.panelTop, null);
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEdit1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcObjectType,
            this.gcObjectName,
            this.gcObjectState,
            this.gcObjectTypeImage,
            this.gcObjectStateImage});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.InvertSelection = true;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // gcObjectType
            // 
            resources.ApplyResources(this.gcObjectType, "gcObjectType");
            this.gcObjectType.FieldName = "ObjectType";
            this.gcObjectType.Name = "gcObjectType";
            this.gcObjectType.OptionsColumn.ReadOnly = true;
            // 
            // gcObjectName
            // 
            resources.ApplyResources(this.gcObjectName, "gcObjectName");
            this.gcObjectName.FieldName = "ObjName";
            this.gcObjectName.Name = "gcObjectName";
            this.gcObjectName.OptionsColumn.ReadOnly = true;
            // 
            // gcObjectState
            // 
            resources.ApplyResources(this.gcObjectState, "gcObjectState");
            this.gcObjectState.FieldName = "ObjState";
            this.gcObjectState.Name = "gcObjectState";
            this.gcObjectState.OptionsColumn.ReadOnly = true;
            // 
            // gcObjectTypeImage
            // 
            this.gcObjectTypeImage.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gcObjectTypeImage.FieldName = "ObjectTypeImage";
            resources.ApplyResources(this.gcObjectTypeImage, "gcObjectTypeImage");
            this.gcObjectTypeImage.Name = "gcObjectTypeImage";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // gcObjectStateImage
            // 
            this.gcObjectStateImage.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gcObjectStateImage.FieldName = "ObjectStateImage";
            this.gcObjectStateImage.Name = "gcObjectStateImage";
            resources.ApplyResources(this.gcObjectStateImage, "gcObjectStateImage");
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.lbl_info);
            this.panelHeader.Controls.Add(this.pb_Logo);
            resources.ApplyResources(this.panelHeader, "panelHeader");
            this.panelHeader.Name = "panelHeader";
            this.ttcGrid.SetSuperTip(this.panelHeader, null);
            // 
            // lbl_info
            // 
            resources.ApplyResources(this.lbl_info, "lbl_info");
            this.lbl_info.Name = "lbl_info";
            this.ttcGrid.SetSuperTip(this.lbl_info, null);
            // 
            // pb_Logo
            // 
            resources.ApplyResources(this.pb_Logo, "pb_Logo");
            this.pb_Logo.Name = "pb_Logo";
            this.ttcGrid.SetSuperTip(this.pb_Logo, null);
            this.pb_Logo.TabStop = false;
            // 
            // SyncObjectConflicts
            // 
            this.Controls.Add(this.panelTop);
            this.Name = "SyncObjectConflicts";
            resources.ApplyResources(this, "$this");
            this.ttcGrid.SetSuperTip(this, null);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.panelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Own implimenation for component
		public ImageList CheckBoxImages
		{
			get { return m_CheckBoxImages; }
			set {m_CheckBoxImages = value;}
		}
        #endregion

        #region IInit Members

        public override void Init()
        {
            base.Init();
            SetInstance(LinkParameters.InstanceEnvironment);
            ICNSCommander cnsmcmder = GetCurrentCommander();
            cnsmcmder.SetCurrentCmdManager(true);
        }
        #endregion

        #region Command Worker staff

        private ICNSCommander GetCurrentCommander()
	    {
            return cnscmder;
	    }
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
        }
        private void BindList(IEnumerable<NodeId> list, bool bDirect)
        {
            // ArrayList raises no change notifications, so the grid is detached before the list is
            // cleared and reattached at the end to show the rebuilt rows.
            gridControl1.DataSource = null;
            depTable.Clear();
            foreach (NodeId id in list)
            {
                List<ICNSSyncMessage> ConflictDescriptions = null;

                if (ConflictDescriptions != null && ConflictDescriptions.Count > 0)
                {
                    foreach (ICNSSyncMessage s in ConflictDescriptions)
                    {
                        // Only Conflict messages become rows, so a node with several conflict
                        // messages yields several rows with the same type and name.
                        if (s.Type == SyncMessageType.Conflict)
                        {
                            ConflictedItem item = new ConflictedItem();
                            // These property names match the grid columns' FieldName values, which
                            // is how each column finds its data.
                            item.ObjectType = id.Type.ToString();
                            item.ObjName = id.Name;
                            item.ObjState = s.Message;
                            // The type icon index depends on the Switcher option as well as on the
                            // object type.
                            item.ObjectTypeImage = LinkParameters.Images.Images[GetIconByIndex(id.Type)];
                            // Only Conflict messages pass the check above, so the eMissing branch
                            // is the one reached here; a type not listed leaves ObjectStateImage
                            // unset.
                            switch (s.Type)
                            {
                                case SyncMessageType.Base:
                                    item.ObjectStateImage = LinkParameters.Images.Images[ImageListsColl.GetSCIconIndex(StandardPicObject.eHasUniqueLines)];
                                    break;
                                case SyncMessageType.Conflict:
                                    item.ObjectStateImage = LinkParameters.Images.Images[ImageListsColl.GetSCIconIndex(StandardPicObject.eMissing)];
                                    break;
                                case SyncMessageType.Description:
                                    item.ObjectStateImage = LinkParameters.Images.Images[ImageListsColl.GetSCIconIndex(StandardPicObject.eDifferent)];
                                    break;
                                case SyncMessageType.None:
                                    item.ObjectStateImage = LinkParameters.Images.Images[ImageListsColl.GetSCIconIndex(StandardPicObject.eIdentical)];
                                    break;
                                default:
                                    break;
                            }
                            depTable.Add(item);
                        }
                    }
                }
            }
            gridControl1.DataSource = depTable;
        }

        public void ApplyObjectProperies(bool bWithDependences, bool bWithDescHeaders)
        {
            // Asking for headers means not skipping them, so that flag is inverted, while
            // dependences are stored as given.
            LinkParameters.Options.PLSettings.SetOption(PlOptionIdx.PlSkipHeaders, !bWithDescHeaders);
            LinkParameters.Options.PLSettings.SetOption(PlOptionIdx.PlDependences, bWithDependences);

            ICNSCommander cnsmcmder = GetCurrentCommander();
            cnsmcmder.SetPLSettings(LinkParameters.Options.PLSettings, LogicalCommandArgs.Empty);
        }
        #endregion


        public void PrepareList(IEnumerable<NodeId> DList, bool bDirection)
        {          
            BindList(DList, bDirection);
            // An empty table means no conflicts, so the header panel is shown in place of rows.
            if ((depTable == null) || (depTable.Count == 0))
            {
                panelHeader.Visible = true;
                gridControl1.Parent = this.panelTop;
                // After reparenting, docking goes to None and back to Fill so the grid lays itself
                // out again inside panelTop.
                gridControl1.Dock = DockStyle.None;
                gridControl1.Dock = DockStyle.Fill;
                Disable(gridControl1);
            }
            else
            {
                panelHeader.Visible = false;
                Enable(gridControl1);
            }
            // Raised for both the empty and the non-empty case, after the grid state is final, so
            // handlers see the rebuilt DepTable.
            RaiseOnGetSelItems();
        }

        public ArrayList ConflictItems
		{
			get
			{
				return m_ConflictItems;
			}
			set
			{
				m_ConflictItems = value;
			}
		}

		/// <summary>
		/// Returns the live list itself, so a later PrepareList call changes what callers already
		/// hold.
		/// </summary>
		public ArrayList DepTable
		{
			get
			{
				return depTable;
			}
		}

        /// <summary>
        /// Adds the commander as a child control, creates the warnings table and the grid list,
        /// subscribes CmdStop, the tooltip handler and the empty-draw handler, and sets the banner
        /// image.
        /// </summary>
        private void MyInitializeComponent()
        {
            this.cnscmder = new DorleRia.Schema.Common.Pl.CNSCommander();
            // 
            // cnscmder
            // 
            this.cnscmder.Location = new System.Drawing.Point(400, 168);
            this.cnscmder.Name = "cnscmder";
            this.cnscmder.Size = new System.Drawing.Size(75, 23);
            this.cnscmder.TabIndex = 13;
            this.cnscmder.Text = "cnsmCommander1";
            // 
            // SyncObjectConflicts
            // 
            this.Controls.Add(this.cnscmder);

            m_warningstable = new Hashtable();

			depTable = new ArrayList();
		    cnscmder.CmdStop += new CmdStopEventHandler(OnCmdStop);
            //
            // ttcGrid
            //
            this.ttcGrid.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.ttcGrid_GetActiveObjectInfo);
            this.gridView1.CustomDrawEmptyForeground += new CustomDrawEventHandler(this.gridView1_CustomDrawEmptyForeground);
            TopBanner = DorleRia.General.Sys.BitmapGetter.GetImage("DorleRia.General.UI.Images.select.gif");
        }


		/// <summary>
		/// Works as add-if-absent: the first time a string is seen it is recorded and false is
		/// returned, and later calls return true; for example, "A" followed by "A" gives false and
		/// then true.
		/// </summary>
		private bool ExstsInTable(string str)
		{
			bool bRes;
			if (!m_warningstable.Contains(str))
			{
				m_warningstable.Add(str, null);
				bRes = false;
			}
			else
			{
				bRes = true;
			}
			return bRes;
		}

        private void ttcGrid_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // A tooltip is produced only over this grid, only in a GridView, and only on a row
            // cell with a column.
            if (e.SelectedControl != gridControl1)
                return;
            GridView view = gridControl1.GetViewAt(e.ControlMousePosition) as GridView;
            if (view == null)
                return;

            GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
            if (hi == null)
                return;

            if (hi.InRowCell)
            {
                if (hi.Column == null)
                    return;
                // The whole row's state message is shown whichever column is hovered.
                ConflictedItem i = (ConflictedItem)view.GetRow(hi.RowHandle);
                e.Info = new ToolTipControlInfo(hi.Column, i.ObjState);
            }
        }

        private void gridView1_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
        }
        #region Events
        public event EventHandler OnGetSelItems;

        private void RaiseOnGetSelItems()
        {
            EventHandler handler = OnGetSelItems;
            // The null-conditional call on a local copy raises the event only when something is
            // subscribed.
            handler?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region ICNSInstantiated Members
        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment = oEnvironment;
        }

        public object GetInstance()
        {
            return m_oEnvironment;
        }
        #endregion

        
        private int GetIconByIndex(SQLObject otype)
        {
            // Because the Switcher option is passed along, the same object type can map to
            // different icons under different options.
            return ImageListsColl.GetIconIndex(otype, LinkParameters.Options.Switcher);
        }
    }
}
