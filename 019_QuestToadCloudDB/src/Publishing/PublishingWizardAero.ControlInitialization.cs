/*
 * Sets up the publishing wizard's controls along two paths:
 * InitializeAllControlsForExistingScript, for an item already stored on the server, and
 * InitializeAllControls, for a new publish or an edit. Each path does its quick UI work between
 * wizardControlPublish.BeginUpdate and EndUpdate while the shared loading flag is true. Each event
 * handler is detached while its control is set from publishingAction, so the handler does not
 * react to values set from code. The slower, connection-dependent loading then runs in a
 * BackgroundWorker, whose DoWork writes into publishingAction and PublishingConnection and sends
 * control changes through Global.Invoke. Its RunWorkerCompleted clears loading, restores the
 * cursor, validates the Finish button and fills the summary link labels; for workbooks, a tree
 * list of workflows and their steps is also built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Quest.Toad.CloudDB.DOE;
using Quest.Toad.DockableWindow;
using Quest.Toad.Localization;
using Quest.Toad.Localization.Publish;
using Quest.Toad.Publishing.Json;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.General;
using Quest.Toad.Trl;
using TagInterface;
using Quest.Toad.Gui;
using Quest.Toad.Properties.ProjectProperties;
using Quest.Toad.Dialogs;
using Quest.Toad.Print;
using Quest.Toad.Services;
using Quest.Toad.CloudDB.Core;
using Quest.Toad.CloudDB.CMS.Report;
using System.DirectoryServices.AccountManagement;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.QPConnect2;
using Quest.FastData;
using DevExpress.XtraWizard;
using Quest.Toad.CloudDB.Analyze.PMUPickList;
using Quest.Toad.Models;
using Quest.Toad.DataProvider;
using Quest.Toad.CloudDB.Models;
using Quest.Toad.ToadSecurity;
using Quest.Toad.CloudDB.Providers;
using LocalDBUtility;
using Quest.Toad.Extension;
using DevExpress.XtraGrid.Columns;
using System.Web;
using Quest.Toad.Shared;
using Quest.Toad.CloudDB.Synchronize.SyncModels;
using Quest.Toad.Trl.Models;
using Quest.Toad.CloudDB.Models.EnvironmentModels;
using Quest.Toad.CloudDB.Utils;
using Quest.WorkflowInterface;
using Quest.Toad.Publishing;
using Quest.Toad.CloudDB.DimensionalBrowser;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Runtime;
using Quest.Toad.CloudDB.Trl;
using Global = Quest.Toad.Util.Global;

namespace Quest.Toad.CloudDB.Publishing
{
	public partial class PublishingWizardAero : Quest.Toad.Gui.BaseDialogForm, Quest.Toad.Publishing.IPublishingWizard
	{
		/// <summary>
		/// Copies the connection, publish type and overwrite flag from publishingAction and the
		/// given TRL, locks the connection, object name and overwrite controls when FileType is
		/// "SCRIPT", then starts a background worker for the slower loading.
		/// </summary>
		private void InitializeAllControlsForExistingScript(Quest.Toad.Trl.ITrl existingTrlOnRALLEREX)
		{
			// loading stays true until initExistinigWorker_RunWorkerCompleted clears it.
			loading = true;
			wizardControlPublish.BeginUpdate();			

			var isNotScript = publishingAction.FileType != "SCRIPT";

			// For non-script file types, combo item index 3 is relabelled with the file type name
			// and its artifact image, which needs at least four items in cmbPublishType.
			if (isNotScript)
			{
				((DevExpress.XtraEditors.Controls.ImageComboBoxItem)cmbPublishType.Properties.Items[3]).Description = publishingAction.FileType;
				((DevExpress.XtraEditors.Controls.ImageComboBoxItem)cmbPublishType.Properties.Items[3]).ImageIndex = publishingAction.FileType.GetArtifactImageIndex();
			}

			// The handler is detached so assigning PublishingConnection does not raise
			// PublishingWizard_ConnectionChanged. It is reattached only if cbeConnection is
			// enabled at this point, which is tested before its Enabled state is updated below.
			this.ConnectionChanged -= new EventHandler(this.PublishingWizard_ConnectionChanged);
			this.PublishingConnection = existingTrlOnRALLEREX.Connection;
			if (cbeConnection.Enabled)
				this.ConnectionChanged += new EventHandler(this.PublishingWizard_ConnectionChanged);

			cbeConnection.Enabled = isNotScript;		
			cbeConnection.Text = PublishingConnection.Name;
			btnConnectionProperties.Enabled = isNotScript;
						
			cbeObjectName.Enabled = isNotScript;	

			cmbPublishType.SelectedIndexChanged -= new System.EventHandler(this.cmbPublishType_SelectedIndexChanged);
			// The ObjectType enum value is used directly as the combo index, so the enum order and
			// the item order must match. SelectedIndexChanged is not reattached within this
			// method.
			cmbPublishType.SelectedIndex = (int)publishingAction.ObjectType;


			// Detach, set and reattach, so the Checked value set from code does not run
			// chkOverwrite_CheckedChanged.
			this.chkOverwrite.CheckedChanged -= new EventHandler(this.chkOverwrite_CheckedChanged);
			this.chkOverwrite.Checked = publishingAction.OverwriteObject;
			chkOverwrite.Enabled = isNotScript;
			this.chkOverwrite.CheckedChanged += new System.EventHandler(this.chkOverwrite_CheckedChanged);

			setSummaryLinksPerPublishType();
			
			ShowOrHideVariableControls(true);
			wizardControlPublish.EndUpdate();
			// The AppStarting cursor marks pending background work; the completion handler sets it
			// back to Default.
			this.Cursor = Cursors.AppStarting;

			// DoWork runs on a thread-pool thread; RunWorkerCompleted is raised back on the thread
			// that started the worker when that thread has a UI synchronization context.
			BackgroundWorker initExistinigWorker = new BackgroundWorker();
			initExistinigWorker.DoWork += new DoWorkEventHandler(initExistinigWorker_DoWork);
			initExistinigWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(initExistinigWorker_RunWorkerCompleted);
			initExistinigWorker.RunWorkerAsync();

			// Runs right after the worker starts, without waiting for it to finish.
			RefreshIsSupportScriptUniqueID();
		}

		/// <summary>
		/// Loads credentials, authentication, visibility, scheduling, owner, tags and folder for
		/// existingTrlOnRALLEREX into publishingAction, touching controls through Global.Invoke. An
		/// exception at any step skips all later steps because the catch ends the method, and
		/// RunWorkerCompleted still runs.
		/// </summary>
		private void initExistinigWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				this.publishingCredentialControl1.PublishingAction = publishingAction;
				this.publishingAuthenticationControl1.Initialize(PublishingConnection, this.publishingAction);

				// Initialize returns the object's description, which is shown later in
				// memoEditDescription.
				string objectDescription = this.objectVisibilityControl1.Initialize(existingTrlOnRALLEREX.Connection, existingTrlOnRALLEREX, (List<VisibilityObject>)null);

				Util.Global.Invoke(new Action(() =>
				{

					// VisibilitySetting is parsed by member name into Visibility. A string that
					// matches no member throws, which ends the rest of this loading.
					publishingAction.ObjectVisibility = (Visibility)Enum.Parse(typeof(Visibility), objectVisibilityControl1.VisibilitySetting);
					memoEditDescription.Text = objectDescription;
					publishingSnapshotSchedueler1.SetAutomationCaption();
					publishingSnapshotSchedueler1.UseDisableCheckbox();
				}));

				// The intervals are loaded between the two UI blocks, so the scheduling values
				// copied next reflect the loaded intervals.
				publishingSnapshotSchedueler1.LoadAutomationIntervals(existingTrlOnRALLEREX);

				Util.Global.Invoke(new Action(() =>
				{
					publishingAction.SchedulingType = publishingSnapshotSchedueler1.SchedulingType;
					publishingAction.SchedulingTimeStart = publishingSnapshotSchedueler1.SchedulingTimeStart;
					publishingAction.SchedulingTimeRefresh = publishingSnapshotSchedueler1.SchedulingTimeRefresh;
				}));

				// The cast requires the TRL to be a CloudAutomationScriptTrl; any other type
				// throws and skips the tag and folder steps.
				publishingAction.FileOwner = ((CloudAutomationScriptTrl)existingTrlOnRALLEREX).Owner;
				
				// Objects load only when the object name combo is enabled, which happens for
				// non-script file types.
				if (cbeObjectName.Enabled)
				{
					LoadAllObjects();
				}

				LoadAllTags();

				// If the TRL is not ITrlTags, trlcloud is null and reading Tags throws. Preloaded
				// tags are merged without duplicates, for example TRL tags {a, b} plus preloaded
				// {b, c} gives {a, b, c}.
				ITrlTags trlcloud = existingTrlOnRALLEREX as ITrlTags;
				List<string> initTags = new List<string>(trlcloud.Tags);

				//If we are loading a script and we have passed in extra tags to add, add them to the list now
				if (this.PreloadedTags != null)
				{
					foreach (string itemTag in PreloadedTags)
					{
						if (!initTags.Contains(itemTag))
							initTags.Add(itemTag);
					}
				}

				Global.Invoke(new Action(() => { this.tagIt1.AddExistingTags(initTags); }));
				
				publishingAction.Tags = initTags.ToArray();
				
				// FindFolderInfo returns the folder id, which may be null, and the folder name for
				// the TRL's schema and database object.
				Tuple<int?, string> folderTuple = PublishingHelper.FindFolderInfo((Quest.Toad.Db.Connection)existingTrlOnRALLEREX.Connection, existingTrlOnRALLEREX.Parser.Schema, existingTrlOnRALLEREX.Parser.DatabaseObject);
				int? folderIdentifier = folderTuple.Item1;
				string folderName = folderTuple.Item2;

				folderControl.Initialize(PublishingConnection, folderIdentifier);

				Global.Invoke(new Action(() =>
				{
					this.popupContainerEditFolder.Enabled = true;
					this.popupContainerEditFolder.EditValue = folderName;
				}));

				this.publishingAction.FolderIdentifier = folderIdentifier;

				Global.Invoke(new Action(() =>
				{
					SetObjectName();
				}));
			}
			catch { }
		}

		/// <summary>
		/// Runs after DoWork whether or not its loading failed, because DoWork catches every
		/// exception itself.
		/// </summary>
		private void initExistinigWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.loading = false;
			this.Cursor = Cursors.Default;
			ValidateFinishButton(true);
			InitializeObjectVisibilityControl(false);
			linkLabelRefresh.Text = this.publishingSnapshotSchedueler1.GetSummary();
			linkLabelAuthentication.Text = this.publishingAuthenticationControl1.GetSummary(this.peFTPwarning);
		}

		/// <summary>
		/// Prepares the wizard for a new publish, or for editing when doNotPublish is set. It
		/// configures the publish type, overwrite state, connection and tags on the UI thread, then
		/// hands the connection-dependent work to worker_DoWork. It returns true on every path.
		/// </summary>
		public bool InitializeAllControls()
		{
			Logger.DebugStart("InitializeAllControls", "");
			wizardControlPublish.BeginUpdate();
			this.loading = true;

			#region remove DimDataSet when publish a non-project
			// For non-project objects, item index 3 is removed from the publish type list. An
			// out-of-range removal throws, and only its message is written to the console.
			if (publishingAction.ObjectType != ObjectType.Project)
			{
				try
				{
					cmbPublishType.Properties.Items.RemoveAt(3);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message);
				}
			}
			else if(publishingAction.FileType != "SCRIPT")
			{
				((DevExpress.XtraEditors.Controls.ImageComboBoxItem)cmbPublishType.Properties.Items[3]).Description = publishingAction.FileType;
				((DevExpress.XtraEditors.Controls.ImageComboBoxItem)cmbPublishType.Properties.Items[3]).ImageIndex = publishingAction.FileType.GetArtifactImageIndex();
			}
			#endregion

			// Detached while the index is chosen below and reattached after the branches.
			cmbPublishType.SelectedIndexChanged -= new System.EventHandler(this.cmbPublishType_SelectedIndexChanged);

			// Workbook mode adds a Workbook item and replaces the containers page content with a
			// fresh layout holding a tree list built from WorkflowEngine. The final selection is
			// the index taken from ObjectType.
			if (forWorkbook)
			{
				flowLayoutPanel2.Visible = true;
				cmbPublishType.Properties.Items.Add("Workbook", "Workbook", 810);
				cmbPublishType.SelectItemByDescription("Workbook");
				cmbPublishType.SelectedIndex = (int)publishingAction.ObjectType;

				//Clear the controls and TreeView and re-init
				treeListLayout = new TableLayoutPanel();
				treeListLayout.Dock = DockStyle.Fill;
				treeListLayout.AutoScroll = true;

				CreateTreeLists();

				wizardPagePublishConainers.Text = "Workbook Steps";
				wizardPagePublishConainers.Controls.Clear();
				wizardPagePublishConainers.Controls.Add(treeListLayout);
			}
			else if (!publishingAction.ObjectType.Equals(ObjectType.DimDataset))
			{
				cmbPublishType.SelectedIndex = (int)publishingAction.ObjectType;
			}
			else
			{
				// DimDataset forces index 3, disables the object name and description editors and
				// shows the detail link.
				cmbPublishType.SelectedIndex = 3;
				cbeObjectName.Enabled = false;
				memoEditDescription.Enabled = false;
				this.linkPublishDetail.Visible = true;
				if (cmbPublishType.SelectedIndex != 3)
				{
					cmbPublishType.Properties.Items.Add("Dim DataSet", "DimDataSet", 810);
					cmbPublishType.SelectItemByDescription("Dim DataSet");
				}
			}

			cmbPublishType.SelectedIndexChanged += new System.EventHandler(this.cmbPublishType_SelectedIndexChanged);

			setSummaryLinksPerPublishType();

			btnDestinationSchema.Visible = publishingAction.FileType != "SCRIPT";

			// These three file types are always overwritten, so the checkbox is checked and
			// locked, with its handler detached while the value is set.
			if (publishingAction.FileType == "PROJECTMANAGER" || publishingAction.FileType == "DBCONNECTION" || publishingAction.FileType == "FILECOLLECTION")
			{
				this.chkOverwrite.CheckedChanged -= new EventHandler(this.chkOverwrite_CheckedChanged);
				this.chkOverwrite.Checked = true;
				chkOverwrite.Enabled = false;
				this.chkOverwrite.CheckedChanged += new System.EventHandler(this.chkOverwrite_CheckedChanged);
			}

			// Connection-dependent controls start disabled; a found connection or the background
			// worker enables them again.
			this.popupContainerControl1.Enabled = false;
			this.btnConnectionProperties.Enabled = false;
			this.popupContainerEditFolder.Enabled = false;
			this.linkLabelSharing.Enabled = false;
			this.linkLabelAuthentication.Enabled = false;
			this.linkLabelRefresh.Enabled = false;

			IConnection usedRALLEREXConnection = null;
			
			//doNotPublish is set when you are editing the content. When this is true it means that you do not need to republish to RALLEREX and
			// the data is already loaded and visible in the UI.  Also, there is no point in changing Connections since you are editing only.
			var conMediator = (this.doNotPublish && PublishingConnection != null) 
				? (ConnectMediator)PublishingConnection.ConnectOptions 
				: GetAvailableRALLEREXConnection(out usedRALLEREXConnection);
			// The tree node is selected with FocusChange detached so
			// connectionControlQuery_SelectionChange does not run, and the connection that the
			// control ends up with is shown in cbeConnection.
			if (conMediator != null)
			{
				this.connectionControlQuery.FocusChange -= new System.EventHandler<ConnectionControlSelectionArgs>(this.connectionControlQuery_SelectionChange);
				this.connectionControlQuery.SelectTreeNode(conMediator, true);

				this.popupContainerControl1.Enabled = true;
				this.btnConnectionProperties.Enabled = true;
				if (this.connectionControlQuery.Connection != null)
					this.cbeConnection.EditValue = this.connectionControlQuery.Connection.Name;
				this.connectionControlQuery.FocusChange += new System.EventHandler<ConnectionControlSelectionArgs>(this.connectionControlQuery_SelectionChange);
			}

			// The description is copied unless this is a DimDataset with several containers: a
			// list of 3 keeps the current text, while a null list or a list of 1 copies
			// publishingAction.Description.
			if (publishingAction.ObjectType != ObjectType.DimDataset || ContainersList == null || ContainersList.Count == 1)
			{
				memoEditDescription.Text = publishingAction.Description;
			}
			
			ShowOrHideVariableControls(true);

			// Tags start from PreloadedTags; in edit mode, publishingAction.Tags are added next
			// without duplicates.
			List<string> initTags;
			if (PreloadedTags != null)
			{
				initTags = new List<string>(PreloadedTags);
			}
			else
			{
				initTags = new List<string>();
			}

			// Edit mode restores the indexing, tags, visibility and overwrite or append state from
			// publishingAction.
			if (this.doNotPublish)
			{
				this.linkLabelSharing.Enabled = true;

				if (this.publishingAction.IndexingTable != null)
				{
					// The stored table definition must be set before Initialize is called with
					// SourceSchemaTable.
					this.publishingIndexingControl1.NewTableDefinition = publishingAction.IndexingTable;
					InitializePublishingIndexingControl();
					this.publishingIndexingControl1.Initialize(SourceSchemaTable);
				}
				if (this.publishingAction.Tags != null)
				{
					foreach (string tag in publishingAction.Tags)
					{
						if (!initTags.Contains(tag))
							initTags.Add(tag);
					}
				}

				Logger.DebugStart("objectVisibilityControl1.Initialize", "");
				this.objectVisibilityControl1.Initialize(PublishingConnection, this.publishingAction, this.doNotPublish);
				Logger.DebugEnd("objectVisibilityControl1.Initialize", "");

				if (publishingAction.ObjectType != ObjectType.DimDataset || ContainersList == null || ContainersList.Count == 1)
				{
					memoEditDescription.Text = publishingAction.Description;
				}

				if (forAutomation)
				{
					// Giving overwrite and append the same radio group index makes them mutually
					// exclusive. HideAppend forces overwrite both in the UI and in
					// publishingAction.
					ceAppend.Properties.RadioGroupIndex = chkOverwrite.Properties.RadioGroupIndex = 1;
					if (HideAppend)
					{
						chkOverwrite.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1 - 1);//this is not pretty, but but the enum has been badly constructed and is exposed publicly in 3rd party code.
						chkOverwrite.Checked = true;
						this.chkOverwrite.Enabled = false;
						publishingAction.OverwriteObject = true;
					}
					else
					{
						chkOverwrite.Properties.CheckStyle = ceAppend.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)(-1);//this is not pretty, but but the enum has been badly constructed and is exposed publicly in 3rd party code.
					}
				}

				this.chkOverwrite.CheckedChanged -= new EventHandler(this.chkOverwrite_CheckedChanged);
				this.chkOverwrite.Checked = publishingAction.OverwriteObject;
				this.chkOverwrite.CheckedChanged += new EventHandler(this.chkOverwrite_CheckedChanged);

				// With overwrite off, Append is checked instead, with ceAppend_CheckedChanged
				// detached while it is set.
				if (!this.chkOverwrite.Checked)
				{
					this.ceAppend.CheckedChanged -= new System.EventHandler(this.ceAppend_CheckedChanged);
					this.ceAppend.Checked = true;
					this.ceAppend.CheckedChanged += new System.EventHandler(this.ceAppend_CheckedChanged);
				}
				
				// Email notifications are hidden and unchecked in edit mode.
				ceEmailNotifications.Visible = ceEmailNotifications.Checked = false;
			}
			this.tagIt1.AddExistingTags(initTags);
			this.Cursor = Cursors.AppStarting;
			this.wizardControlPublish.EndUpdate();

			// Finish stays disabled until worker_RunWorkerCompleted calls ValidateFinishButton.
			EnableFinishButton(false);
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(worker_DoWork);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
			worker.RunWorkerAsync();
			Logger.DebugEnd("InitializeAllControls", "");
			return true;
		}

		/// <summary>
		/// Resets treeListLayout to a single cell that fills it, holding a new ToadTreeList, then
		/// fills that tree. treeListLayout must already be assigned.
		/// </summary>
		private void CreateTreeLists()
		{
			treeListLayout.Controls.Clear();
			treeListLayout.ColumnStyles.Clear();
			treeListLayout.RowStyles.Clear();

			treeListLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			var treeListTable = new ToadTreeList();
			treeListTable.Dock = DockStyle.Fill;

			treeListTable.StateImageList = Global.ImageList;

			treeListTable.OptionsView.ShowColumns = true;
			treeListTable.OptionsView.ShowCheckBoxes = true;
			treeListTable.OptionsBehavior.Editable = false;

			// Root nodes, one per workflow, get their checkbox drawn disabled and their text drawn
			// bold, so only the step nodes look checkable.
			treeListTable.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler((object o, DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventArgs e) =>
			{
				if(e.Node.Level == 0)
				{
					e.ObjectArgs.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
					e.Handled = true;
				}
			});

			treeListTable.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler((object o, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e) =>
				{
					if(e.Node.Level == 0)
					{
						e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
					}
				});

			// The column order matters: node values are passed as {object, name}, so the workflow
			// or step object goes to the hidden Ref column and the name goes to the visible
			// Workbook column.
			treeListTable.Columns.Add(new DevExpress.XtraTreeList.Columns.TreeListColumn() { Caption = "Ref", Visible = false });
			treeListTable.Columns.Add(new DevExpress.XtraTreeList.Columns.TreeListColumn() { Caption = "Workbook", Visible = true });

			treeListLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			treeListLayout.Controls.Add(treeListTable, 0, treeListLayout.RowStyles.Count - 1);

			FillTreeList(treeListTable);
		}

		/// <summary>
		/// Adds one root per workflow with an Indeterminate check, then its steps from MainStep
		/// downward. ClearSteps(false) runs only after every AppendStep call made while the nodes
		/// were added.
		/// </summary>
		private void FillTreeList(ToadTreeList treeList)
		{

			treeList.BeginUnboundLoad();
			treeList.Nodes.Clear();
			foreach (IWorkflow workflow in this.WorkflowEngine.Workflows)
			{
				var workflowNode = treeList.AppendNode(new object[] { workflow, workflow.Name }, null);
				workflowNode.CheckState = CheckState.Indeterminate;
				AppendNode(treeList, new List<IStepWorkflow>() { workflow.MainStep }, workflowNode);
			}
			ClearSteps(false);
			treeList.EndUnboundLoad();
			// All nodes are expanded once loading ends, so the whole step hierarchy is visible.
			treeList.ExpandAll();
		}
	
		/// <summary>
		/// Adds steps depth first, skipping null entries. Each node is checked when its step has
		/// Publish set, and AppendStep receives names in visit order: main step A with children B
		/// and C, where B has child D, gives A, B, D, C.
		/// </summary>
		private void AppendNode(ToadTreeList treeList, IEnumerable<IStepWorkflow> workbookSteps, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
		{
			foreach (var step in workbookSteps)
			{
				if (step != null)
				{
					var node2 = treeList.AppendNode(new object[] { step, step.Name }, parentNode, step.Publish ? CheckState.Checked : CheckState.Unchecked);
					node2.StateImageIndex = step.ImageIndex;
					AppendStep(step.Name);
					if (step.ChildSteps != null)
					{
						AppendNode(treeList, step.ChildSteps, node2);
					}
				}
			}
		}
		/// <summary>
		/// With no connection selected, the connection button switches to a create-connection image
		/// and tooltip and the method returns before any summaries are filled.
		/// </summary>
		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			Logger.DebugStart("worker_RunWorkerCompleted", "");
			this.loading = false;
			this.Cursor = Cursors.Default;
			ValidateFinishButton(true);

			if (connectionControlQuery.Connection == null)
			{
				btnConnectionProperties.Image = Global.ImageList.Images[CompositeImageManager.CompositeImageIndex(62, 39)];
				btnConnectionProperties.ToolTip = Global.GetString("Create a new Intelligence Central connection");
				return;
			}

			InitializeObjectVisibilityControl(false);

			linkLabelRefresh.Text = this.publishingSnapshotSchedueler1.GetSummary();

			// The authentication summary is skipped for GENERICFILE.
			if(publishingAction.FileType != "GENERICFILE")
				linkLabelAuthentication.Text = this.publishingAuthenticationControl1.GetSummary(this.peFTPwarning);

			// A new publish shows placeholder indexing text; edit mode shows the summary of the
			// restored indexing setup.
			if (!doNotPublish)
			{
				linkLabelIndexing.Text = Global.GetString("No columns indexed");
			}
			else
			{
				linkLabelIndexing.Text = this.publishingIndexingControl1.GetSummary();
			}

			Logger.DebugEnd("worker_RunWorkerCompleted", "");
		}

		/// <summary>
		/// On a background thread, sets up the connection, schedule and authentication from the
		/// selected connection and routes control changes through Global.Invoke. With no connection
		/// it enables the selection controls and returns early, skipping the folder step; a caught
		/// exception in the first block still lets the edit-mode folder step run.
		/// </summary>
		private void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				Logger.DebugStart("worker_DoWork", "");

				if (connectionControlQuery.Connection != null)
				{
					// In edit mode a connection that is already set is kept; for a new publish it
					// is replaced just below by the control's connection.
					if (PublishingConnection == null)
					{
						PublishingConnection = this.connectionControlQuery.Connection;
					}

					this.SetPublishingScheduleControlProperty();
					// Authentication is set up only when the action has ConnectionMedidators;
					// otherwise the overwrite checkbox is enabled and synced from
					// publishingAction.
					if (this.connectionControlQuery.Connection != null && publishingAction.ConnectionMedidators != null)
					{
						this.publishingCredentialControl1.PublishingAction = this.publishingAction;

						Logger.DebugStart("publishingAuthenticationControl1.Initialize", "");
						this.publishingAuthenticationControl1.Initialize(this.connectionControlQuery.Connection, this.publishingAction);
						Logger.DebugEnd("publishingAuthenticationControl1.Initialize", "");
						Global.Invoke(new Action(() =>
						{
							// When all data sources are datasets, the publish type is fixed to
							// ObjectType and the combo is locked.
							if (publishingAuthenticationControl1.DatasourcesAreDatasetOnly())
							{
                                
                                this.cmbPublishType.SelectedIndex = (int)publishingAction.ObjectType;
								cmbPublishType.Enabled = false;
							}
							if (publishingAction.ObjectType == ObjectType.Project)
							{
								linkLabelAuthentication.Enabled = true;
							}
							else
							{
								// Projects always enable the authentication link; other types
								// enable it only when there is at least one data source.
								linkLabelAuthentication.Enabled = publishingAction.Datasources.Count() > 0;
							}
						}));
					}
					else
					{
						Global.Invoke(new Action(() =>
						{
							this.chkOverwrite.Enabled = true;
							this.chkOverwrite.CheckedChanged -= new EventHandler(this.chkOverwrite_CheckedChanged);
							this.chkOverwrite.Checked = this.publishingAction.OverwriteObject;
							this.chkOverwrite.CheckedChanged += new EventHandler(this.chkOverwrite_CheckedChanged);
						}));
					}

					if (!doNotPublish)
					{
						PublishingConnection = this.connectionControlQuery.Connection;
					}
					
					Global.Invoke(new Action(() =>
					{
						if(publishingSnapshotSchedueler1 != null)
						{
							publishingSnapshotSchedueler1.Reset();
						}
						linkLabelRefresh.Enabled = true;
					}));

					Global.Invoke(new Action(SetObjectName));

				}
				else //Connection is null
				{
					this.connectionControlQuery.Enabled = true;
					this.popupContainerControl1.Enabled = true;
					this.btnConnectionProperties.Enabled = true;
					return;
				}
			}
			catch { }
			// In edit mode the folder name is looked up by id. When several rows are read the last
			// one wins, and no rows leaves the name empty.
			if (doNotPublish)
			{
				if (publishingAction.FolderIdentifier != null)
				{
					string folderName = string.Empty;
					// The ? placeholder is bound to FolderIdentifier, so the id is passed as a
					// parameter rather than put into the SQL text.
					using (var reader = PublishingConnection.Query(Quest.Toad.Db.ConnectionType.Metadatasource, "select folder_name FROM hub_information_schema.ui_get_all_folders where folder_id = ?", publishingAction.FolderIdentifier))
					{
						while (reader.Read())
						{
							folderName = reader.GetString(0);
						}
					}
					Global.Invoke(new Action(() =>
					{
						folderControl.Initialize(PublishingConnection, publishingAction.FolderIdentifier);
						this.popupContainerEditFolder.Enabled = true;
						this.popupContainerEditFolder.EditValue = folderName;
					}));
				}
				else
				{
					// Without a folder id, the folder control loads unselected and the default
					// folder text is shown.
					Global.Invoke(new Action(() =>
					{
						folderControl.Initialize(PublishingConnection);
						folderControl.Enabled = true;
						setDefaultFolder();
					}));
				}
			}

			Logger.DebugEnd("worker_DoWork", "");
		}

		//
		// Summary:
		//     This is called when there are no Folders to select
		private void setDefaultFolder()
		{
			popupContainerEditFolder.Enabled = true;
			popupContainerEditFolder.EditValue = "No folder assigned";
		}

		/// <summary>
		/// Showing the credentials link and label places them where the SQL link and label are,
		/// with the test-run checkbox 24 pixels below the credentials link. Hiding them moves that
		/// checkbox back onto the SQL link's position.
		/// </summary>
		private void showCredentialLinkLabel(bool show)
		{
			if (show)
			{
				linkLabelCredentials.Visible = lcCredentials.Visible = linkLabelCredentials.Enabled = true;

				//Design space is limited, so I am using existing space where the MQC labels, check boxes, and button are
				linkLabelCredentials.Location = linkLabelSQL.Location;
				this.ceTestRunScript.Location = new System.Drawing.Point(this.linkLabelCredentials.Location.X, this.linkLabelCredentials.Location.Y + 24);
				lcCredentials.Location = lcSQL.Location;
			}
			else
			{
				this.ceTestRunScript.Location = this.linkLabelSQL.Location;
				linkLabelCredentials.Visible = lcCredentials.Visible = linkLabelCredentials.Enabled = false;
			}
		}
	}
}
