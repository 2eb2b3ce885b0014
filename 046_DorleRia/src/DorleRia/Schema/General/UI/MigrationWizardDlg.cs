/*
 * Runs the schema compare, schema sync and migration wizard inside a document form. It builds the
 * wizard pages, loads or defaults a project, and guides the user from connection through filter,
 * review and mapping to a progress step and a report step. Page Selected and Deselecting handlers
 * push each page's choices into the shared WizardArgs (project, parameters, PL settings) and into
 * the commander before later steps use them. Start must run before the form is used. Entering the
 * progress step calls DoStartCompare, and each finished command reaches OnProcessFinished, which
 * starts the next command or fills the report and finish summary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.UI.MigrationWizard.Pages;
using DorleRia.General.UI.MigrationWizard.Controls;
using DorleRia.General.UI.WizardPages;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel;
using Quest.Toad.Controls;
using DevExpress.XtraBars;
using Quest.Toad.Exceptions;
using Quest.Toad.Communication;
using Quest.Toad.ActionManagement.Commands;
using Quest.Toad.Editor;
using Quest.Common.Communication;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Notification;
using NodeId = DorleRia.Schema.Common.PlInterfaces.NodeId;
using Logger = DorleRia.General.Sys.Logger;
using System.Threading;
using Quest.Toad.Util;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Plugin;
using Quest.Toad.DB2;

namespace DorleRia.Schema.General.UI
{
	/// <summary>
	/// Drives the schema compare / migration wizard hosted in a document form:
	/// creates the wizard pages, reacts to page transitions and to the results
	/// of the commands run by the compare process.
	/// </summary>
	public class MigrationWizardDlg : IDisposable
	{
		/// <summary>
		/// Raised by RaizeNeedShow with a message when a run pauses on conflicts or ends;
		/// subscribers receive only the message text.
		/// </summary>
		public event NeedShowWindowEventHandler NeedShow;
		private DorleRia.Schema.Common.PlInterfaces.ICNSRootManager m_LoadProjectManager;
		private readonly IWizardControlSC wizardControl;
		/// <summary>
		/// Resource strings are read once when the type is initialized and are then shared by every
		/// instance.
		/// </summary>
		public static readonly string Schema_UI_SyncWizard_Back = Resources.Schema_UI_SyncWizard_Back;
		public static readonly string Schema_UI_SyncWizard_Next = Resources.Schema_UI_SyncWizard_Next;
		public static readonly string Schema_UI_SyncWizard_Finish = Resources.Schema_UI_SyncWizard_Finish;
		public static readonly string Schema_UI_SyncWizard_Default = Resources.Schema_UI_SyncWizard_Default;
		public static readonly string Schema_UI_SyncWizard_Save = Resources.Schema_UI_SyncWizard_Save;
		public static readonly string Schema_UI_SyncWizard_Background = Resources.Schema_UI_SyncWizard_Background;
		public static readonly string Schema_UI_SyncWizard_btAdvance = Resources.Schema_UI_SyncWizard_btAdvance;
		public static readonly string Schema_UI_SchemaWizard_OptionsPage = Resources.Schema_UI_SchemaWizard_OptionsPage;
		public static readonly string Schema_UI_AdvanceOptionsPage = Resources.Schema_UI_AdvanceOptionsPage;
		public static readonly string Schema_UI_FilterNotValidated_Message = Resources.Schema_UI_FilterNotValidated_Message;
		public static readonly string Schema_UI_MigrationWizard_SyncWizard = Resources.Schema_UI_MigrationWizard_SyncWizard;
		public static readonly string Schema_UI_CompareWizard_SyncWizard = Resources.Schema_UI_CompareWizard_SyncWizard;
		public static readonly string Schema_UI_SchemaWizard_ExitMess_Text = Resources.Schema_UI_SchemaWizard_ExitMess_Text;
		public static readonly string Schema_UI_SchemaWizard_PageConnect_BannerText = Resources.Schema_UI_SchemaWizard_PageConnect_BannerText;
		public static readonly string Schema_UI_SchemaWizard_PageMapping_BannerCaption = Resources.Schema_UI_SchemaWizard_PageMapping_BannerCaption;
		public static readonly string Schema_UI_SchemaWizard_PageMapping_BannerText = Resources.Schema_UI_SchemaWizard_PageMapping_BannerText;
		public static readonly string Schema_UI_SchemaWizard_PageProgress_BannerCaption = Resources.Schema_UI_SchemaWizard_PageProgress_BannerCaption;
		public static readonly string Schema_UI_SchemaWizard_PageProgress_BannerText = Resources.Schema_UI_SchemaWizard_PageProgress_BannerText;
		public static readonly string Schema_UI_SchemaWizard_SyncWizard = Resources.Schema_UI_SchemaWizard_SyncWizard;
		public static readonly string Schema_UI_MigrationWizard_WelcomeTitle = Resources.Schema_UI_MigrationWizard_WelcomeTitle;
		public static readonly string Schema_UI_MigrationWizard_WelcomeDescription = Resources.Schema_UI_MigrationWizard_WelcomeDescription;
		public static readonly string Schema_UI_MigrationWizard_PageConnect_BannerCaption = Resources.Schema_UI_MigrationWizard_PageConnect_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageConnect_BannerText = Resources.Schema_UI_MigrationWizard_PageConnect_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageFilter_BannerCaption = Resources.Schema_UI_MigrationWizard_PageFilter_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageFilter_BannerText = Resources.Schema_UI_MigrationWizard_PageFilter_BannerText;
		public static readonly string Schema_UI_SchemaWizard_PageFilter_BannerCaption = Resources.Schema_UI_SchemaWizard_PageFilter_BannerCaption;
		public static readonly string Schema_UI_SchemaWizard_PageFilter_BannerText = Resources.Schema_UI_SchemaWizard_PageFilter_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageMapping_BannerCaption = Resources.Schema_UI_MigrationWizard_PageMapping_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageMapping_BannerText = Resources.Schema_UI_MigrationWizard_PageMapping_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageSave_BannerCaption = Resources.Schema_UI_MigrationWizard_PageSave_BannerCaption;
		public static readonly string Schema_UI_CompareWizard_PageSave_BannerText = Resources.Schema_UI_CompreWizard_PageSave_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageSave_BannerText = Resources.Schema_UI_MigrationWizard_PageSave_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageMigrationOpen_BannerCaption = Resources.Schema_UI_MigrationWizard_PageMigrationOpen_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageMigrationOpen_BannerText = Resources.Schema_UI_MigrationWizard_PageMigrationOpen_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageReview_BannerCaption = Resources.Schema_UI_MigrationWizard_PageReview_BannerCaption;
		public static readonly string Schema_UI_CompareWizard_PageComparison_BannerCaption = Resources.Schema_UI_CompareWizard_PageComparison_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageReview_BannerText = Resources.Schema_UI_MigrationWizard_PageReview_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageComparisonReport_BannerText = Resources.Schema_UI_MigrationWizard_PageComparison_BannerText;
		public static readonly string Schema_UI_SchemaWizard_PageReview_BannerCaption = Resources.Schema_UI_SchemaWizard_PageReview_BannerCaption;
		public static readonly string Schema_UI_SchemaWizard_PageReview_BannerText = Resources.Schema_UI_SchemaWizard_PageReview_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageOptions_BannerCaption = Resources.Schema_UI_MigrationWizard_PageOptions_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageOptions_BannerText = Resources.Schema_UI_MigrationWizard_PageOptions_BannerText;
		public static readonly string Schema_UI_SchemaWizard_PageOptions_BannerCaption = Resources.Schema_UI_SchemaWizard_PageOptions_BannerCaption;
		public static readonly string Schema_UI_SchemaWizard_PageOptions_BannerText = Resources.Schema_UI_SchemaWizard_PageOptions_BannerText;
		public static readonly string Schema_UI_MigrationWizard_PageProgress_BannerCaption = Resources.Schema_UI_MigrationWizard_PageProgress_BannerCaption;
		public static readonly string Schema_UI_MigrationWizard_PageProgress_BannerText = Resources.Schema_UI_MigrationWizard_PageProgress_BannerText;
		public static readonly string Schema_UI_MigrWizard_PageOptions_FileNameFormat = Resources.Schema_UI_MigrationWizard_PageOptions_FileNameFormat;
		public static readonly string Schema_UI_MigrWizard_PageOptions_DefProjectDescription = Resources.Schema_UI_MigrationWizard_PageOptions_DefProjectDescription;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_Title = Resources.Schema_UI_MigrationWizard_PageFinish_Title;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_TopText = Resources.Schema_UI_MigrationWizard_PageFinish_TopText;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_MigratedObjectsFormat = Resources.Schema_UI_MigrationWizard_PageFinish_MigratedObjectsFormat;
		public static readonly string Schema_UI_SchemaWizard_PageFinish_MigratedObjectsFormat = Resources.Schema_UI_SchemaWizard_PageFinish_MigratedObjectsFormat;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_ReportGenerated = Resources.Schema_UI_MigrationWizard_PageFinish_ReportGenerated;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_NoReportGenerated = Resources.Schema_UI_MigrationWizard_PageFinish_NoReportGenerated;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_ScriptGenerated = Resources.Schema_UI_MigrationWizard_PageFinish_ScriptGenerated;
		public static readonly string Schema_UI_MigrationWizard_PageFinish_NoScriptGenerated = Resources.Schema_UI_MigrationWizard_PageFinish_NoScriptGenerated;
		/// <summary>
		/// Separate wizard control that holds only the save-project page, built in
		/// CreateWizardPages with Back hidden and a Save caption on Finish.
		/// </summary>
		private WizardControlSC saveProjectControl;
		/// <summary>
		/// Static, so the number in script editor captions keeps growing across every wizard
		/// instance in the process; RaiseOpenScript raises it once per call that has a
		/// ScriptGenerated subscriber.
		/// </summary>
		private static int generatedScriptCounter = 0;
		private QueriesForm m_QFrm;
		private TreeControl SchemaCompareTree;
		/// <summary>
		/// Cursor returned by SetBlockState on the filter or options page and handed back to
		/// SetUnBlockState later, so the wait state is undone with the cursor that was active
		/// before it.
		/// </summary>
		private Cursor normalcursor;
		private MigrationOpenPage PageMigrationOpen;
		private ConnectToDBPage m_PageConnect;
		private MappingPage m_PageMapping;
		private MigrationExecutionOptionsPage m_PageMigrationOptions;
		private MigrationProgressPage m_PageMigrationProgress;
		private MigrationSaveProjectPage m_PageMigrationSaveProject;
		private SyncFinishPage m_PageMigrationFinish;
		private FilterPage pageFilter;
		private MigrationReviewPage m_PageReview;
		private MigrationMainOptionsPage m_OptionsPages;
		/// <summary>
		/// Set when loading the model fails, which also hides the report step.
		/// PageMigrationProgress_Selecting clears it on a forward entry, and
		/// PageMigrationProgress_Deselecting passes its negation as the success flag when the user
		/// moves on.
		/// </summary>
		private bool _skipReportPageDueToError;
		/// <summary>
		/// Holds the message of the last exception caught by SaveReportToFile.
		/// </summary>
		private string m_SaveErrMess = "";
		/// <summary>
		/// Three states for SetUpFilter's error handling: false until an incompatible server pair
		/// is found, true just before that error is thrown, and null once its message box has been
		/// shown; null sends later errors to DoRaiseException.
		/// </summary>
		private bool? bShowException = false;
		/// <summary>
		/// Cleared after the first incompatible-pair message box, so that box appears at most once
		/// per wizard.
		/// </summary>
		private bool bFlagMessage = true;
		/// <summary>
		/// Starts as a report over no root manager, so ReportItems can be checked before any model
		/// is loaded; OnProcessFinished replaces it when CNSCmdLoadModel succeeds.
		/// </summary>
		private Report report = new Report(null);
		/// <summary>
		/// Reads and writes the project held in WizardArgs; LoadProject replaces it, and most
		/// option changes in this class go through Project.ProjectOptions.
		/// </summary>
		public DorleRia.Schema.Common.PlInterfaces.ICNSProject Project
		{
			get
			{
				return WizardArgs.Project;
			}
			set
			{
				WizardArgs.Project = value;
			}
		}
		/// <summary>
		/// Setting writes the same object to three places: the options in the parameters, the
		/// project, and the parameters themselves. Assigning a clone, as PageMapping_Deselected
		/// does, switches all three at once.
		/// </summary>
		public ICNSPLSettings PLSettings
		{
			get
			{
				return WizardArgs.Parameters.Options.PLSettings;
			}
			set
			{
				WizardArgs.Parameters.Options.PLSettings = value;
				Project.PLSettings = value;
				WizardArgs.Parameters.PLSettings = value;
			}
		}
		private ProcessingModeInd m_Processing = ProcessingModeInd.WaitingUser;
		/// <summary>
		/// The setter updates the progress control's state text and the Back and Next buttons, but
		/// only once m_SCProcess has a ProgressCtrl, which CreateWizardPages assigns; before that
		/// only the field changes. Processing and Refreshing disable both buttons and WaitingUser
		/// enables both. Finished enables Back and leaves Next as it was.
		/// </summary>
		public ProcessingModeInd Processing
		{
			get
			{
				return m_Processing;
			}
			set
			{
				m_Processing = value;
				if (m_SCProcess != null && m_SCProcess.ProgressCtrl != null)
				{
					switch (value)
					{
						case ProcessingModeInd.Processing:
							m_SCProcess.ProgressCtrl.SetProgressState(Resources.Schema_UI_MigrationWizard_Processing_Text, ProgressStateInd.InProgress);
							WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, false);
							WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, false);
							break;
						case ProcessingModeInd.Refreshing:
							m_SCProcess.ProgressCtrl.SetProgressState(null, ProgressStateInd.Rebuilding);
							WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, false);
							WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, false);
							break;
						case ProcessingModeInd.WaitingUser:
							m_SCProcess.ProgressCtrl.SetProgressState(Resources.Schema_UI_MigrationWizard_WaitingUser_Text, ProgressStateInd.Paused);
							WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, true);
							WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, true);
							break;
						case ProcessingModeInd.Finished:
							m_SCProcess.ProgressCtrl.SetProgressState(Resources.Schema_UI_MigrationWizard_Finished_Text, ProgressStateInd.Finished);
							// In OpenProject mode Finished leaves Back in whatever state it had,
							// which PageMigrationReport_Selecting and
							// bwStateChanged_RunWorkerCompleted set to disabled.
							if (MigrationMode != MigrationModeInd.OpenProject)
							{
								WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, true);
							}
							break;
					}
					((WizardControlSC)WizardControl).Refresh();
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageConnect property in this Control.
		/// </summary>
		public ConnectToDBPage PageConnect
		{
			get
			{
				return m_PageConnect;
			}
			set
			{
				if (m_PageConnect != value)
				{
					m_PageConnect = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageFilter property in this Control.
		/// </summary>
		public FilterPage PageFilter
		{
			get
			{
				return pageFilter;
			}
			set
			{
				if (pageFilter != value)
				{
					pageFilter = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageMigrationReview property in this Control.
		/// </summary>
		public MigrationReviewPage PageMigrationReview
		{
			get
			{
				return m_PageReview;
			}
			set
			{
				if (m_PageReview != value)
				{
					m_PageReview = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageOptions property in this Control.
		/// </summary>
		public MigrationMainOptionsPage PageOptions
		{
			get
			{
				return m_OptionsPages;
			}
			set
			{
				if (m_OptionsPages != value)
				{
					m_OptionsPages = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageMapping property in this Control.
		/// </summary>
		public MappingPage PageMapping
		{
			get
			{
				return m_PageMapping;
			}
			set
			{
				if (m_PageMapping != value)
				{
					m_PageMapping = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageMigrationExecutionOptions property in this Control.
		/// </summary>
		public MigrationExecutionOptionsPage PageMigrationExecutionOptions
		{
			get
			{
				return m_PageMigrationOptions;
			}
			set
			{
				if (m_PageMigrationOptions != value)
				{
					m_PageMigrationOptions = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageMigrationSaveProject property in this Control.
		/// </summary>
		public MigrationSaveProjectPage PageMigrationSaveProject
		{
			get
			{
				return m_PageMigrationSaveProject;
			}
			set
			{
				if (m_PageMigrationSaveProject != value)
				{
					m_PageMigrationSaveProject = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageMigrationReport property in this Control.
		/// </summary>
		public MigrationReportCtrl PageMigrationReport { get; set; }
		/// <summary>
		/// This property gets/sets the PageMigrationFinish property in this Control.
		/// </summary>
		public SyncFinishPage PageMigrationFinish
		{
			get
			{
				return m_PageMigrationFinish;
			}
			set
			{
				if (m_PageMigrationFinish != value)
				{
					m_PageMigrationFinish = value;
				}
			}
		}
		/// <summary>
		/// This property gets/sets the PageMigrationProgress property in this Control.
		/// </summary>
		public MigrationProgressPage PageMigrationProgress
		{
			get
			{
				return m_PageMigrationProgress;
			}
			set
			{
				if (m_PageMigrationProgress != value)
				{
					m_PageMigrationProgress = value;
				}
			}
		}
		/// <summary>
		/// The compare process created in the constructor; its Commander runs the commands whose
		/// completions arrive in OnProcessFinished.
		/// </summary>
		private readonly SchemaCompareProcess m_SCProcess;
		private bool m_NeedSaveNotification;
		/// <summary>
		/// True only when LoadProject read a project from an existing file. It decides whether the
		/// open page is added, whether defaults and default file names are applied, how SetUpFilter
		/// loads the filter, and whether SetMapping resolves conflicts.
		/// </summary>
		private bool m_ProjectLoaded;
		/// <summary>
		/// Set by Start and when the source root manager brings a filter of its own; SetUpFilter
		/// loads the filter only while this is set, then clears it.
		/// </summary>
		private bool m_NeedLoadFilter;
		/// <summary>
		/// When set, WizardForm_Canceling lets one cancel pass without asking and clears the flag.
		/// </summary>
		private bool m_FakeClose = false;
		private InitRegisteredListHandler m_RegisteredListHandler;
		private ScriptGenEventHandler m_ScriptGenerated;
		public ScriptGenEventHandler ScriptGenerated
		{
			get
			{
				return m_ScriptGenerated;
			}
			set
			{
				m_ScriptGenerated = value;
			}
		}
		public bool NeedSaveNotification
		{
			get
			{
				return m_NeedSaveNotification;
			}
			set
			{
				m_NeedSaveNotification = value;
			}
		}
		/// <summary>
		/// Line break appended after summary lines and file-exists messages.
		/// </summary>
		private const String m_BrakeLine = "\r\n";
		/// <summary>
		/// Object type list for image lists and type combos, loaded lazily by
		/// LoadDBObjectTypeListIfNeeded once a source server exists.
		/// </summary>
		private IList m_DBObjectTypeList = null;
		/// <summary>
		/// Answer from CheckFiles when the execution options page is left forward.
		/// </summary>
		private DialogResult m_RewriteFilesMethod;
		/// <summary>
		/// Counts from CalculateMigratedObjects: Y is the total of counted objects, and X is that
		/// total minus the unmatched pairs counted without the new-object flag.
		/// </summary>
		private Point m_MigratedObjectsCount;
		public InitRegisteredListHandler RegisteredListHandler
		{
			get
			{
				return m_RegisteredListHandler;
			}
			set
			{
				m_RegisteredListHandler = value;
			}
		}
		/// <summary>
		/// The extra buttons are placed in the wizard's button panel by AddButtons and stay hidden
		/// until a page shows them.
		/// </summary>
		private SimpleButton m_btnDefaultOptions;
		private SimpleButton m_btnToEditor;
		private SimpleButton m_btnReset;
		private SimpleButton m_btnRebuild;
		private SimpleButton m_btnAdvance;
		private SimpleButton m_btnQuerie;
		private MigrationModeInd m_migrationMode;
		/// <summary>
		/// This property gets/sets the MigrationMode property in this Control.
		/// </summary>
		public MigrationModeInd MigrationMode
		{
			get
			{
				return this.m_migrationMode;
			}
			set
			{
				this.m_migrationMode = value;
			}
		}
		/// <summary>
		/// Shared argument bag holding connections, project, parameters, commander and delegates;
		/// almost every handler reads or writes through it.
		/// </summary>
		private ConnectDlgEventArgs wizardArgs;
		/// <summary>
		/// This property gets/sets the WizardArgs property in this Control.
		/// </summary>
		public ConnectDlgEventArgs WizardArgs
		{
			get
			{
				return this.wizardArgs;
			}
			set
			{
				if (this.wizardArgs != value)
				{
					this.wizardArgs = value;
				}
			}
		}
		/// <summary>
		/// This property gets the WizardControl property in this Control.
		/// </summary>
		public IWizardControlSC WizardControl
		{
			get
			{
				return this.wizardControl;
			}
		}
		/// <summary>
		/// This property gets/sets the SaveProjectControl property in this Control.
		/// </summary>
		public DorleRia.General.UI.WizardControlSC SaveProjectControl
		{
			get
			{
				return this.saveProjectControl;
			}
			set
			{
				if (this.saveProjectControl != value)
				{
					this.saveProjectControl = value;
				}
			}
		}
		/// <summary>
		/// Creates the wizard document form and the compare process for the given arguments.
		/// </summary>
		/// <param name="args">
		///	The connection and project arguments the wizard works with.
		///	</param>
		public MigrationWizardDlg(object sender, ConnectDlgEventArgs args)
		{
			WizardArgs = args;
			m_Sender = sender;
			wizardDocumentForm = new WizardDocumentForm();
			wizardDocumentForm.SaveProject += wizardDocumentForm_SaveProject;
			wizardDocumentForm.AdvOptsClick += m_btnAdvance_Click;
			wizardDocumentForm.OpenOEClick += wizardDocumentForm_OpenOEClick;
			this.wizardDocumentForm.ShowSmartFilterItem.ItemClick += wizardDocumentForm_ShowSmartFilterClick;
			wizardDocumentForm.OpenScriptInEditorClick += wizardDocumentForm_OpenScriptInEditorClick;
			wizardDocumentForm.ViewReportClick += wizardDocumentForm_ViewReportClick;
			wizardDocumentForm.ShowDiffCheckedChanged += wizardDocumentForm_ShowDiffCheckedChanged;
			wizardDocumentForm.ShowEqualsCheckedChanged += wizardDocumentForm_ShowEqualsCheckedChanged;
			wizardDocumentForm.ShowDiffDetailsCheckedChanged += wizardDocumentForm_ShowDiffDetailsCheckedChanged;
			wizardDocumentForm.ShowSourceOnlyCheckedChanged += wizardDocumentForm_ShowSourceOnlyCheckedChanged;
			wizardDocumentForm.ShowTargetOnlyCheckedChanged += wizardDocumentForm_ShowTargetOnlyCheckedChanged;
			wizardDocumentForm.Closed += wizardDocumentForm_Closed;
			// The wizard control belongs to the document form; everything after this line
			// configures that instance.
			this.wizardControl = wizardDocumentForm.WizardControl;
			WizardControl.SetInstance(WizardArgs.InstanceEnvironment);
			WizardControl.Finishing += WizardControl_Finishing;
			WizardControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Back, Schema_UI_SyncWizard_Back);
			WizardControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Next, Schema_UI_SyncWizard_Next);
			WizardControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Finish, Schema_UI_SyncWizard_Finish);
			// Only Migration and Comparison set an image index and a save filter. Schema mode sets
			// just the caption, and any other mode keeps the form's defaults.
			switch (WizardArgs.Parameters.UsedBy.ManageMode)
			{
				case ManageModeInd.Schema:
					wizardDocumentForm.Caption = Schema_UI_SchemaWizard_SyncWizard;
					break;
				case ManageModeInd.Migration:
					wizardDocumentForm.Caption = Schema_UI_MigrationWizard_SyncWizard;
					wizardDocumentForm.ImageIndex = 506;
					wizardDocumentForm.FilterForSave = "Migration project files (*.db2mprj)|*.db2mprj";
					break;
				case ManageModeInd.Comparison:
					wizardDocumentForm.Caption = Schema_UI_CompareWizard_SyncWizard;
					wizardDocumentForm.ImageIndex = 178;
					wizardDocumentForm.FilterForSave = "Compare project files (*.db2cprj)|*.db2cprj";
					break;
			}
			WizardControl.AllowBackNext = true;
			// The process gets the same WizardArgs, and SchemaCompareTree is whatever Tree holds
			// at this moment; PageConnect_Deselecting assigns the tree again on a forward move.
			m_SCProcess = new SchemaCompareProcess(sender, WizardArgs);
			m_SCProcess.TheTree = SchemaCompareTree;
			// SetConnection later invokes this delegate on the wizard control's thread to connect
			// the servers.
			WizardArgs.GetServersDelegate = new MethodInvoker(m_SCProcess.GetServers);
			// The process's commander is stored back into WizardArgs, so later calls through
			// Commander reach the commander of this process.
			WizardArgs.Commander = (CNSCommander)m_SCProcess.Commander;
		}
		/// <summary>
		/// Opens the connection described by the connect page's source options and makes it the
		/// plugin's current connection. The command service then runs an extension DB command on
		/// that connection.
		/// </summary>
		void wizardDocumentForm_OpenOEClick(object sender, ItemClickEventArgs e)
		{
			Plugin.CurrentConnection = (Quest.Toad.Db.IConnection)ConnectionFacade.GetConnection((ConnectMediator)PageConnect.DualConnect.SourceConnOpts, true);
			var service = ToadServiceManager.GetService<CommandService>();
			service.ExecuteDBCommand(EnumToadExtCommands.OEComapareNotMatchedObjects, (Quest.Toad.Db.Connection)Plugin.CurrentConnection, null, null);
		}
		/// <summary>
		/// Finish never closes the wizard through this event: the event is always cancelled after
		/// the sync script build starts, and its result arrives through OnProcessFinished.
		/// </summary>
		void WizardControl_Finishing(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			BuildSyncScript();
			e.Cancel = true;
		}

		/// <summary>
		/// Tells the DB2 root manager which pairs to leave out of the script: the FullIDs of report
		/// items the user unchecked, or null when no report has been built. It then asks the
		/// process for the tree sync script. Example: items A, B and C with only B unchecked give
		/// an ignore set holding B's pair id.
		/// </summary>
		void BuildSyncScript()
		{
			var manager = (DorleRia.Schema.DB2.DBModel.CNS2RootManager)WizardArgs.Parameters.SourceServer.RootManager;
			manager.IgnoreList = report.ReportItems != null ? new HashSet<NodeId>
				(report.ReportItems.Where(ri => !ri.Selected).Select(ri => ri.PairObject.FullID)) : null;
			SCProcess.GetTreeSyncScript();
		}
		/// <summary>
		/// Toggles the report's smart filter panel and refreshes the toolbar image to match.
		/// </summary>
		void wizardDocumentForm_ShowSmartFilterClick(object sender, ItemClickEventArgs e)
		{
			PageMigrationReport.ShowSmartFilterPanel = !PageMigrationReport.ShowSmartFilterPanel;
			UpdateShowSmartFilterItem();
		}
		/// <summary>
		/// Chooses between two image indexes for the toolbar item, depending on whether the panel
		/// is shown.
		/// </summary>
		void UpdateShowSmartFilterItem()
		{
			if (PageMigrationReport.ShowSmartFilterPanel)
				wizardDocumentForm.ShowSmartFilterItem.ImageIndex = 79;
			else
				wizardDocumentForm.ShowSmartFilterItem.ImageIndex = 139;
		}

		/// <summary>
		/// When the document form closes, the report's UI settings are stored and a test snapshot
		/// is written if DB2 testing is on. Loading in the review control is then aborted, each
		/// server present is disconnected, and the wizard control is cancelled.
		/// </summary>
		void wizardDocumentForm_Closed(object sender, EventArgs e)
		{
			PageMigrationReport.SaveUISettings();
			if (Db2TestAllowed)
			{
				SaveTestSnapshot();
			}
			PageMigrationReview.MigrationControl.SetAbortLoading();
			if (WizardArgs.Parameters.TargetServer != null)
			{
				WizardArgs.Parameters.TargetServer.Connection.Disconnect();
			}
			if (WizardArgs.Parameters.SourceServer != null)
			{
				WizardArgs.Parameters.SourceServer.Connection.Disconnect();
			}
			((WizardControlSC)wizardDocumentForm.WizardControl).CancelWizard();
		}
		/// <summary>
		/// Each of these toolbar check items drives one visibility flag of the report; the sender
		/// is the BarCheckItem whose state changed.
		/// </summary>
		void wizardDocumentForm_ShowDiffDetailsCheckedChanged(object sender, ItemClickEventArgs e)
		{
			PageMigrationReport.ShowDiffDetails = ((BarCheckItem)sender).Checked;
		}

		void wizardDocumentForm_ShowTargetOnlyCheckedChanged(object sender, ItemClickEventArgs e)
		{
			PageMigrationReport.ShowTargetOnly = ((BarCheckItem)sender).Checked;
		}

		void wizardDocumentForm_ShowSourceOnlyCheckedChanged(object sender, ItemClickEventArgs e)
		{
			PageMigrationReport.ShowSourceOnly = ((BarCheckItem)sender).Checked;
		}

		void wizardDocumentForm_ShowEqualsCheckedChanged(object sender, ItemClickEventArgs e)
		{
			PageMigrationReport.ShowEqual = ((BarCheckItem)sender).Checked;
		}

		void wizardDocumentForm_ShowDiffCheckedChanged(object sender, ItemClickEventArgs e)
		{
			PageMigrationReport.ShowDiff = ((BarCheckItem)sender).Checked;
		}
		/// <summary>
		/// Asks for a report file, with a default name built from both connections joined by '_'.
		/// The chosen path is stored in the project's execution options, and the report is written
		/// on a BackgroundWorker so the UI thread is not held while the file is produced.
		/// </summary>
		void wizardDocumentForm_ViewReportClick(object sender, ItemClickEventArgs e)
		{
			using (SaveFileDialog saveFileDialog1 = new SaveFileDialog
			{
				FileName = String.Format(MigrationWizardDlg.Schema_UI_MigrWizard_PageOptions_FileNameFormat,
					GetConnectString(WizardArgs.Connect1, "_"), GetConnectString(WizardArgs.Connect2, "_")),
				Title = @"Select report file name",
				DefaultExt = "pdf",
				Filter = "PDF file (*.pdf)|*.pdf|HTML file (*.html; *.htm)|*.html;*.htm|Excel 97-2003(*.xls)|*.xls|Excel (*.xlsx)|*.xlsx|Rich Text Format file (*.rtf)|*.rtf|Web archive, single file (*.mht)|*.mht",
				RestoreDirectory = true,
				CheckFileExists = false,
				AddExtension = true
			})
			{
				// Cancelling the dialog leaves the stored report path unchanged and starts no
				// worker.
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{

					Project.ProjectOptions.MigrationAdvOptions.ReportPath = saveFileDialog1.FileName;
					var bwReportGenerator = new BackgroundWorker();
					bwReportGenerator.DoWork += bwReportGenerator_DoWork;
					bwReportGenerator.RunWorkerCompleted += bwReportGenerator_RunWorkerCompleted;
					bwReportGenerator.RunWorkerAsync(Project.ProjectOptions.MigrationAdvOptions);
				}
			}

		}
		/// <summary>
		/// BackgroundWorker raises this on the thread that started it, here the UI thread. An error
		/// from DoWork is rethrown as an InformationException; otherwise the saved file, whose path
		/// DoWork put in Result, is opened with its associated program.
		/// </summary>
		void bwReportGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				throw new InformationException(e.Error.Message);
			}
			Process.Start((String)e.Result);
		}
		/// <summary>
		/// Equal objects are left out when either the execution options say so or the report view
		/// hides them. Example: IgnoreEqualObjects false with Show Equal unchecked still gives
		/// true.
		/// </summary>
		void bwReportGenerator_DoWork(object sender, DoWorkEventArgs e)
		{
			var mo = (MigrationExecutionOptions)e.Argument;
			bool ignoreEqualObjects = false;
			ignoreEqualObjects = mo.IgnoreEqualObjects;
			if (!PageMigrationReport.ShowEqual)
			{
				ignoreEqualObjects = true;
			}
			SaveReportToFile(mo.ReportPath, mo.AddCompareDetailsToReport, ignoreEqualObjects);
			e.Result = mo.ReportPath;
		}
		/// <summary>
		/// Takes the same path as Finish: the sync script is built with unchecked report items
		/// ignored.
		/// </summary>
		void wizardDocumentForm_OpenScriptInEditorClick(object sender, ItemClickEventArgs e)
		{
			BuildSyncScript();
		}

        /// <summary>
        /// Called after construction. It loads the project, builds the pages, sets connections and
        /// defaults, hooks the process and parameter events, and shows the document form. A project
        /// file that raises FileLoadException stops Start with a warning, before any page is
        /// created.
        /// </summary>
        public void Start()
        {
            try
            {
                m_ProjectLoaded = LoadProject();
            }
            catch (System.IO.FileLoadException ex)
            {
                NotificationManager.Exception(this,
                    new InformationException(default(Confirmations), SystemIcons.Warning,
                        Global.GetString("Project file cannot be loaded.\nOnly current version of Toad for DB2 {0} projects are supported.",
                            WizardArgs.Parameters.UsedBy.ManageMode.ToString()), ex));
				return;
            }
            // Pages must exist before this point, because the connection setup below uses
            // PageConnect.
            this.CreateWizardPages();
            m_NeedLoadFilter = true;
            // A project without PL settings takes both the PL settings and the execution options
            // from the global options.
            if (Project.PLSettings == null)
            {
                PLSettings = WizardArgs.Parameters.Options.PLSettings;
                var options = WizardArgs.Project.ProjectOptions;
                options.MigrationAdvOptions = WizardArgs.Parameters.Options.GeneralPageOptions.MigrateExecutionOptions;
                WizardArgs.Project.ProjectOptions = options;
            }

            if (((WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Migration) || (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)))
            {
                // An opened project supplies both connections; a missing one stops Start with an
                // InformationException, and the form keeps the project's file name.
                if (MigrationMode == MigrationModeInd.OpenProject)
                {
                    var conn1 = this.PageConnect.ConnectionOptions2ConnectMediator(this.Project.Connection1);
                    if (conn1 == null)
                        throw new InformationException(Global.GetString("Can't set source connection"));
                    var conn2 = this.PageConnect.ConnectionOptions2ConnectMediator(this.Project.Connection2);
                    if (conn2 == null)
                        throw new InformationException(Global.GetString("Can't set target connection"));
                    PageConnect.DualConnect.SourceConnOpts = conn1;
                    PageConnect.DualConnect.TargetConnOpts = conn2;
                    wizardDocumentForm.FileName = this.ProjectFile;
                }
                else
                {
                    // For a new run, both sides start from the current global connection. In DDL
                    // compare mode the source is a DDL mediator built from it; without a current
                    // connection both sides stay unset. The form's file name is cleared either
                    // way.
                    var conn = Global.CurrentConnection;
                    if (conn != null)
                    {
                        if (MigrationMode == MigrationModeInd.CompareDDLToLiveObjects)
                            PageConnect.DualConnect.SourceConnOpts = this.PageConnect.CreateDDLConnectionMediator(Global.CurrentConnection);
                        else
                            PageConnect.DualConnect.SourceConnOpts = conn.ConnectOptions;
                        PageConnect.DualConnect.TargetConnOpts = conn.ConnectOptions;
                    }
                    wizardDocumentForm.FileName = String.Empty;
                }
            }

            // Defaults apply only to a project that was not read from a file.
            if (!m_ProjectLoaded)
                SetUpProjectOptionsDefaults();
            Commander.SetPLSettings(PLSettings, UsedBy.ManageMode, LogicalCommandArgs.Empty);
			// Removing the handler first keeps OnProcessFinished from being attached twice if
			// Start runs again on the same process.
			SCProcess.ProcessFinished -= OnProcessFinished;
			WizardArgs.Parameters.StateChanged += Parameters_StateChanged;
			SCProcess.ProcessFinished += OnProcessFinished;
			// Test mode makes the wizard 50 pixels taller.
			if (Db2TestAllowed)
			{
				WizardControl.Height += 50;
			}
			wizardDocumentForm.ShowDocumentForm();
		}

		/// <summary>
		/// Raizes NeedShow event.
		/// </summary>
		/// <param name="sMess">
		///	The message passed to the subscribers.
		///	</param>
		void RaizeNeedShow(string sMess)
		{
			// The delegate is copied to a local before the null check, so a subscriber removed in
			// between cannot turn the call into a null invocation.
			NeedShowWindowEventHandler lNeedShow = this.NeedShow;
			if (lNeedShow != null)
			{
				lNeedShow(sMess);
			}
			// The wizard is also brought back when the execution options ask for it, whether or
			// not anyone subscribed to NeedShow.
			if (Project.ProjectOptions.MigrationAdvOptions.AutoShowFromBackground)
			{
				ShowWizard();
			}
		}

		/// <summary>
		/// Hands the generated scripts to ScriptGenerated subscribers, one editor per script.
		/// Outside the console, a non-empty data export script goes first on the source connection,
		/// then the sync script on the target. The console gets a single script: the data script
		/// followed by the sync script. Example: a third call with both scripts gives the captions
		/// "1. Data Export (3)" and "2. Sync Script (3)"; with no data script the caption is "Sync
		/// Script (3)".
		/// </summary>
		void RaiseOpenScript()
		{
			if (this.ScriptGenerated != null)
			{
				bool hasMigrationScript = false;
				generatedScriptCounter++;
				if (UsedBy.ApplicationType != ApplicationInd.Console)
				{
					if (!String.IsNullOrEmpty(SCProcess.ScriptUnloadMigrateData))
					{
						hasMigrationScript = true;
						var event1 = new ScriptGenEventArgs();
						event1.ConnectParams = WizardArgs.Connect1.ToStructure();
						event1.ScriptText = SCProcess.ScriptUnloadMigrateData;
						event1.EditorCaption = String.Format("1. Data Export ({0})", generatedScriptCounter);
						this.ScriptGenerated(this, event1);
					}
				}
				var event2 = new ScriptGenEventArgs();
				event2.ConnectParams = WizardArgs.Connect2.ToStructure();
				event2.ScriptText = UsedBy.ApplicationType == ApplicationInd.Console ?
					SCProcess.ScriptUnloadMigrateData + SCProcess.Script : SCProcess.Script;
				event2.EditorCaption = String.Format("{0}Sync Script ({1})", hasMigrationScript ? "2. " : string.Empty, generatedScriptCounter);
				this.ScriptGenerated(this, event2);
			}
		}
		void GoToNextStep_Click(object sender, EventArgs e)
		{
			WizardControl.GoToNextStep();
		}
		/// <summary>
		/// Sends the scripts to editors, clears m_FakeClose and closes the document form.
		/// </summary>
		void m_btnToEditor_Click(object sender, EventArgs e)
		{
			RaiseOpenScript();
			m_FakeClose = false;
			wizardDocumentForm.Close();
		}

		public DorleRia.General.UI.SchemaCompareProcess SCProcess
		{
			get { return m_SCProcess; }
		}
		public ICNSRootManager LoadProjectManager
		{
			get
			{
				return this.m_LoadProjectManager;
			}
			set
			{
				this.m_LoadProjectManager = value;
			}
		}

		private ResourceHelper m_ResHelper = null;
		public ResourceHelper ResHelper
		{
			get
			{
				return this.m_ResHelper;
			}
			set
			{
				this.m_ResHelper = value;
			}
		}

		private readonly object m_Sender;

		/// <summary>
		/// Builds every page, sets banners, names, step names and help topics by manage mode, and
		/// wires the page events. Pages are added to WizardControl in step order: open-project page
		/// (only for a project read from a file), connection, filter (only in Entry mode), review,
		/// mapping, progress, report. It also builds the separate save-project wizard and the extra
		/// buttons, and relies on m_ProjectLoaded being set by LoadProject first.
		/// </summary>
		private void CreateWizardPages()
		{
			SaveProjectControl = new WizardControlSC(Quest.Windows.UI.WizardMode.New);
			SaveProjectControl.BeforeShowDialog();
			SaveProjectControl.SetInstance(WizardArgs.InstanceEnvironment);
			SaveProjectControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Finish, Schema_UI_SyncWizard_Save);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				SaveProjectControl.Text = Schema_UI_CompareWizard_SyncWizard;
			}
			else
			{
				SaveProjectControl.Text = Schema_UI_MigrationWizard_SyncWizard;
			}
			SaveProjectControl.AllowBackNext = false;
			SaveProjectControl.Size = new Size(400, 300);
			// The save wizard's minimum size is the main wizard's minimum reduced by 50 pixels in
			// each direction.
			SaveProjectControl.MinimumSize = WizardControl.MinimumSize - new Size(50, 50);
			SaveProjectControl.SetButtonVisible(Quest.Windows.UI.WizardButtonType.Back, false);
			PageMigrationOpen = new MigrationOpenPage();
			PageMigrationOpen.BannerCaption = Schema_UI_MigrationWizard_PageMigrationOpen_BannerCaption;
			PageMigrationOpen.BannerText = Schema_UI_MigrationWizard_PageMigrationOpen_BannerText;
			PageMigrationOpen.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.select.gif");
			PageMigrationOpen.Name = "PageMigrationOpen";
			PageMigrationOpen.StepName = "StepMigrationOpen";
			PageMigrationOpen.Selected += PageMigrationOpen_Selected;
			PageMigrationOpen.Deselecting += PageMigrationOpen_Deselecting;
			// The open page can move the wizard forward on its own through this event.
			PageMigrationOpen.MigrationOptions.GoToNextStep += GoToNextStep_Click;
			PageMigrationOpen.MigrationOptions.LoadDefaults();
			if (m_ProjectLoaded)
			{
				WizardControl.Add(PageMigrationOpen);
				WizardControl.HelpTopicProvider.SetHelpFile(PageMigrationOpen, "TS340.chm");
				WizardControl.HelpTopicProvider.SetHelpTopic(PageMigrationOpen, "243");
			}
			PageConnect = new ConnectToDBPage(WizardArgs.Parameters, WizardArgs.Commander);
			PageConnect.DualConnect.IsDDLMode = MigrationMode == MigrationModeInd.CompareDDLToLiveObjects;
			this.AddCommanderTo(PageConnect);
			PageConnect.ConnectArgs = WizardArgs;
			PageConnect.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageConnect_BannerCaption;
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageConnect.BannerText = MigrationWizardDlg.Schema_UI_SchemaWizard_PageConnect_BannerText;
			}
			else
			{
				PageConnect.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageConnect_BannerText;
			}
			PageConnect.Name = "PageConnectivity";
			PageConnect.StepName = "StepConnectivity";
			PageConnect.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.connections.gif");
			PageConnect.Selecting += PageConnect_Selecting;
			PageConnect.Deselecting += PageConnect_Deselecting;
			PageConnect.HandleCreated += ConnectionPage_HandleCreated;
			PageConnect.LinkLog.OpenLink += PageConnect_OpenLogLink;
			WizardControl.Add(PageConnect);
			WizardControl.HelpTopicProvider.SetHelpFile(PageConnect, "TS340.chm");
			WizardControl.HelpTopicProvider.SetHelpTopic(PageConnect, IsMigrateMode ? "235" : "227");
			PageFilter = new FilterPage(WizardArgs.Parameters);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageFilter.BannerCaption = MigrationWizardDlg.Schema_UI_SchemaWizard_PageFilter_BannerCaption;
				PageFilter.BannerText = MigrationWizardDlg.Schema_UI_SchemaWizard_PageFilter_BannerText;
			}
			else
			{
				PageFilter.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageFilter_BannerCaption;
				PageFilter.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageFilter_BannerText;
			}
			PageFilter.Name = "PageSchemasList";
			PageFilter.StepName = "StepSchemasList";
			PageFilter.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.extract_schema.bmp");
			PageFilter.Selected += PageFiler_Selected;
			PageFilter.Deselecting += PageFiler_Deselecting;
			// The queries form is created once here and reused by every Queries click.
			m_QFrm = new QueriesForm();
			if (MigrationMode == MigrationModeInd.Entry)
			{
				WizardControl.Add(PageFilter);
			}
			// The options page shares PLSettings and Parameters; IsMigrate is true in every mode
			// but Comparison.
			m_OptionsPages = new MigrationMainOptionsPage(PLSettings);
			m_OptionsPages.IsMigrate = (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Comparison);
			m_OptionsPages.Parameters = WizardArgs.Parameters;
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				m_OptionsPages.BannerCaption = Resources.Schema_UI_SchemaWizard_PageOptionsAdvanced_BannerCaption;
				m_OptionsPages.BannerText = Resources.Schema_UI_SchemaWizard_PageOptionsAdvanced_BannerText;
			}
			else
			{
				m_OptionsPages.BannerCaption = Schema_UI_SchemaWizard_OptionsPage;
				m_OptionsPages.BannerText = Schema_UI_AdvanceOptionsPage;
			}
			m_OptionsPages.Name = "PageOptionsList";
			// PageOptions_Selecting is hooked to the Selected event.
			m_OptionsPages.Selected += PageOptions_Selecting;
			m_OptionsPages.Deselecting += PageOptions_Deselecting;
			m_OptionsPages.StepName = "StepOptionsList";
			m_OptionsPages.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.extract_schema.bmp");
			m_OptionsPages.FilterComponent = Project.Filter;
			// A new advanced options control replaces the one from the field initializer;
			// SetEqualSettings replaces it again each time it runs.
			this.advancedOptionsControl = new AdvanceOptions();
			PageMigrationReview = new MigrationReviewPage(WizardArgs.Parameters);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMigrationReview.BannerCaption = MigrationWizardDlg.Schema_UI_SchemaWizard_PageReview_BannerCaption;
				PageMigrationReview.BannerText = MigrationWizardDlg.Schema_UI_SchemaWizard_PageReview_BannerText;
				if (MigrationMode == MigrationModeInd.CompareDDLToLiveObjects)
				{
					PageMigrationReview.MigrationControl.LimitForDDLToLiveCompareMode();
				}
			}
			else
			{
				PageMigrationReview.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageReview_BannerCaption;
				PageMigrationReview.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageReview_BannerText;
			}
			PageMigrationReview.Name = "SchemasList";
			PageMigrationReview.StepName = "StepSchemasList";
			PageMigrationReview.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.choose_records.bmp");
			PageMigrationReview.Selected += PageMigrationReview_Selected;
			PageMigrationReview.Deselected += PageMigrationReview_Deselected;
			WizardControl.Add(PageMigrationReview);
			WizardControl.HelpTopicProvider.SetHelpFile(PageMigrationReview, "TS340.chm");
			WizardControl.HelpTopicProvider.SetHelpTopic(PageMigrationReview, IsMigrateMode ? "237" : "229");
			PageMapping = new MappingPage(WizardArgs.Parameters);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMapping.BannerCaption = MigrationWizardDlg.Schema_UI_SchemaWizard_PageMapping_BannerCaption;
				PageMapping.BannerText = MigrationWizardDlg.Schema_UI_SchemaWizard_PageMapping_BannerText;
			}
			else
			{
				PageMapping.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageMapping_BannerCaption;
				PageMapping.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageMapping_BannerText;
			}
			PageMapping.Name = "Mapping";
			PageMapping.StepName = "StepMapping";
			PageMapping.Selected += PageMapping_Selected;
			PageMapping.Deselected += PageMapping_Deselected;
			PageMapping.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.options.gif");
			// The mapping control reports its inner page index through PageChanged;
			// MappingPageChanged then shows the Default button on every page but the first.
			PageMapping.MappingControl.PageChanged += MappingPageChanged;
			PageMapping.MappingControl.MigrationMode = MigrationMode;
			// The document form's mapping toolbar commands go straight to the mapping control's
			// button handlers.
			this.wizardDocumentForm.OpenMappingClick += PageMapping.MappingControl.btnLoad_Click;
			this.wizardDocumentForm.SaveMappingClick += PageMapping.MappingControl.btnSave_Click;
			this.wizardDocumentForm.RefreshMIClick += PageMapping.MappingControl.btnRefresh_Click;
			this.wizardDocumentForm.AddMIClick += PageMapping.MappingControl.btnAdd_Click;
			this.wizardDocumentForm.DeleteMIClick += PageMapping.MappingControl.btnDel_Click;
			this.wizardDocumentForm.DeleteAllMIClick += PageMapping.MappingControl.btnClear_Click;
			WizardControl.Add(PageMapping);
			WizardControl.HelpTopicProvider.SetHelpFile(PageMapping, "TS340.chm");
			WizardControl.HelpTopicProvider.SetHelpTopic(PageMapping, "230");
			PageMigrationExecutionOptions = new MigrationExecutionOptionsPage(WizardArgs.Parameters);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMigrationExecutionOptions.BannerCaption = MigrationWizardDlg.Schema_UI_SchemaWizard_PageOptions_BannerCaption;
				PageMigrationExecutionOptions.BannerText = MigrationWizardDlg.Schema_UI_SchemaWizard_PageOptions_BannerText;
			}
			else
			{
				PageMigrationExecutionOptions.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageOptions_BannerCaption;
				PageMigrationExecutionOptions.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageOptions_BannerText;
			}
			PageMigrationExecutionOptions.Name = "PageMigrationOptions";
			PageMigrationExecutionOptions.StepName = "StepMigrationOptions";
			PageMigrationExecutionOptions.Selected += PageMigrationExecutionOptions_Selected;
			PageMigrationExecutionOptions.Deselecting += PageMigrationExecutionOptions_Deselecting;
			PageMigrationExecutionOptions.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.options.gif");
			PageMigrationProgress = new MigrationProgressPage(WizardArgs.Parameters);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMigrationProgress.BannerCaption = MigrationWizardDlg.Schema_UI_SchemaWizard_PageProgress_BannerCaption;
				PageMigrationProgress.BannerText = MigrationWizardDlg.Schema_UI_SchemaWizard_PageProgress_BannerText;
			}
			else
			{
				PageMigrationProgress.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageProgress_BannerCaption;
				PageMigrationProgress.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageProgress_BannerText;
			}
			PageMigrationProgress.Name = "PageMigrationProgress";
			PageMigrationProgress.StepName = "StepMigrationProgress";
			PageMigrationProgress.Selected += PageMigrationProgress_Selected;
			PageMigrationProgress.Deselecting += PageMigrationProgress_Deselecting;
			PageMigrationProgress.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.processing.png");
			// The progress page links to a log file only when the options are CNSOptions whose
			// ControlLogger is a Logger.
			CNSOptions opts = WizardArgs.Parameters.Options as CNSOptions;
			if (opts != null)
			{
				Logger logger = opts.ControlLogger as Logger;
				if (logger != null)
				{
					PageMigrationProgress.ProgressStatusCtrl.SetLogPath(logger.FullName);
				}
			}
			WizardControl.Add(PageMigrationProgress);
			WizardControl.HelpTopicProvider.SetHelpFile(PageMigrationProgress, "TS340.chm");
			WizardControl.HelpTopicProvider.SetHelpTopic(PageMigrationProgress, "232");
			// From here on the Processing setter can update the progress control and the buttons.
			m_SCProcess.ProgressCtrl = PageMigrationProgress.ProgressStatusCtrl;
			PageMigrationSaveProject = new MigrationSaveProjectPage(WizardArgs.Parameters);
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMigrationSaveProject.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageSave_BannerCaption;
				PageMigrationSaveProject.BannerText = MigrationWizardDlg.Schema_UI_CompareWizard_PageSave_BannerText;
			}
			else
			{
				PageMigrationSaveProject.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageSave_BannerCaption;
				PageMigrationSaveProject.BannerText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageSave_BannerText;
			}
			PageMigrationSaveProject.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.save_project.gif");
			PageMigrationSaveProject.Name = "PageMigrationSaveProject";
			PageMigrationSaveProject.StepName = "StepMigrationSaveProject";
			PageMigrationSaveProject.MigrationOptions.Args = this.WizardArgs;
			SaveProjectControl.Add(PageMigrationSaveProject);
			// Calls the save wizard's activation handler directly, with a null sender and null
			// arguments.
			saveProjectControl.WizardForm_Activated(null, null);
			PageMigrationReport = new MigrationReportCtrl(WizardArgs.Parameters)
			{
				Dock = DockStyle.Fill,
				StepName = "StepReport",
				TopBanner = Resources.ico_report,
				WizardControl = this.WizardControl
			};
			// Each entry into the report step refills the page in PageMigrationReport_Selecting,
			// so the page shows the report built by the latest model load.
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMigrationReport.BannerCaption = Resources.Schema_UI_SchemaWizard_PageComparison_BannerCaption;
				PageMigrationReport.BannerText = Resources.Schema_UI_SchemaWizard_PageComparison_BannerText;
			}
			else
			{
				PageMigrationReport.BannerCaption = Resources.Schema_UI_MigrationWizard_PageComparison_BannerCaption;
				PageMigrationReport.BannerText = Resources.Schema_UI_MigrationWizard_PageComparison_BannerText;
			}
			PageMigrationReport.Selecting += PageMigrationReport_Selecting;
			PageMigrationReport.Selected += PageMigrationReport_Selected;
			PageMigrationReport.Deselected += PageMigrationReport_Deselected;

			WizardControl.Add(PageMigrationReport);
			WizardControl.HelpTopicProvider.SetHelpFile(PageMigrationReport, "TS340.chm");
			WizardControl.HelpTopicProvider.SetHelpTopic(PageMigrationReport, IsMigrateMode ? "245" : "234");
			PageMigrationFinish = new SyncFinishPage();
			PageMigrationFinish.StepName = "StepFinish";
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
			{
				PageMigrationFinish.Title = PageMigrationFinish.BannerCaption = Resources.Schema_UI_SchemaWizard_PageFinish_Title;
				PageMigrationFinish.TopText = Resources.Schema_UI_SchemaWizard_PageFinish_TopText;
			}
			else
			{
				PageMigrationFinish.Title = PageMigrationFinish.BannerCaption = MigrationWizardDlg.Schema_UI_MigrationWizard_PageFinish_Title;
				PageMigrationFinish.TopText = MigrationWizardDlg.Schema_UI_MigrationWizard_PageFinish_TopText;
			}
			// The finish page shows only Title, TopText and Summary; the other texts and the
			// banner image are cleared.
			PageMigrationFinish.BannerText = "";
			PageMigrationFinish.Caption = "";
			PageMigrationFinish.SummaryLabel = "";
			PageMigrationFinish.TopBanner = null;
			// WizardForm_ShowHelp looks up a GUID for help. The finish page gets one value in
			// Migration mode and another in every other mode.
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Migration)
			{
				PageMigrationFinish.GUID = "CF7168FD-5F9D-4dbd-BE78-3C6C8A24309F";
			}
			else
			{
				PageMigrationFinish.GUID = "43AB9230-B466-4a2e-AEBC-AC681C6A0383";
			}
			PageMigrationFinish.Deselecting += PageMigrationDeselcting;
			WizardControl.Finished += WizardForm_Finished;
			WizardControl.Canceling += WizardForm_Canceling;
			WizardControl.ShowHelp += WizardForm_ShowHelp;
			// AddButtons needs the Back button already created by the wizard control to find the
			// panel and row for the extra buttons.
			AddButtons();
            DorleRia.General.UI.ControlStyles.Instance.PrepareControls((WizardControlSC)WizardControl);
        }

		/// <summary>
		/// Moves the commander control onto the connect page and realigns the extra buttons. The
		/// source connection is locked when objects are already chosen: the filter's selected items
		/// when a filter exists, otherwise the plugin's migrated IDs. Example: two IDs passed in
		/// with no filter yet give selectedCount 2, so the source cannot be changed.
		/// </summary>
		private void PageConnect_Selecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			this.AddCommanderTo(PageConnect);
			InitButtonsLocation();
			int selectedCount = 0;
			if (PageFilter.FilterComponent.Filter != null)
			{
				selectedCount = PageFilter.FilterComponent.Filter.FilterComponentPL.SelectedItems.Count;
			}
			else if (WizardArgs.Parameters.PluginOptions.MigratedIDCollection != null)
			{
				selectedCount = WizardArgs.Parameters.PluginOptions.MigratedIDCollection.Count;
			}
			PageConnect.DualConnect.SourceConnIsReadOnly = selectedCount > 0;
			PageConnect.ProjectDescription = Project.ProjectOptions.ProjectDescription;
			wizardDocumentForm.AdvOptsVisible = false;
		}

		/// <summary>
		/// Shows the load log in a new editor document; SetLinkLog stored the text in the link's
		/// Tag.
		/// </summary>
		private void PageConnect_OpenLogLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
		{
			var frm = new EditorForm();
			frm.Caption = "Load.log";
			frm.Editor.Document.Text = (sender as Control).Tag as string;
			Global.MainForm.AddDocument(frm);
		}

		/// <summary>
		/// Leaving the review page calls FillSettings with true on its control (entering forward
		/// uses false) and hides the OpenOE toolbar item.
		/// </summary>
		private void PageMigrationReview_Deselected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			PageMigrationReview.MigrationControl.FillSettings(true);
			wizardDocumentForm.OpenOEVisible = false;
		}

		/// <summary>
		/// Leaving the report step hides its toolbar items, stores its UI settings and enables Next
		/// again.
		/// </summary>
		private void PageMigrationReport_Deselected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			wizardDocumentForm.OpenScriptInEditorVisible = false;
			wizardDocumentForm.ViewReportVisible = false;
			wizardDocumentForm.FilterButtonsVisible = false;
			PageMigrationReport.SaveUISettings();
			WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, true);
		}
		/// <summary>
		/// The filter buttons appear on the report step in every mode except Migration.
		/// </summary>
		private void PageMigrationReport_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			wizardDocumentForm.OpenScriptInEditorVisible = true;
			wizardDocumentForm.ViewReportVisible = true;
			wizardDocumentForm.FindPanelButtonVisible = true; 
			if (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Migration)
				wizardDocumentForm.FilterButtonsVisible = true;
			UpdateShowSmartFilterItem();
		}
		/// <summary>
		/// Each entry refills the report page from the current report. Type images are loaded if
		/// needed, and the item list is rebuilt from report.ReportItems, staying empty when there
		/// are none. Next is relabelled for sending to the editor and, for an opened project, Back
		/// is disabled.
		/// </summary>
		private void PageMigrationReport_Selecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			LoadDBObjectTypeListIfNeeded();
			PageMigrationReport.InitImageList(m_DBObjectTypeList);
			PageMigrationReport.Source.Clear();
            if (report.ReportItems != null)
                foreach (ReportItem item in report.ReportItems)
                    PageMigrationReport.Source.Add(item);
			PageMigrationReport.InvalidateReport();
			if (MigrationMode == MigrationModeInd.OpenProject)
			{
				WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, false);
			}
			WizardControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Next, Global.GetString("Send To Editor"));
		}

		/// <summary>
		/// Asks the help system for the wizard control's GUID holder and shows help only when one
		/// is found.
		/// </summary>
		void WizardForm_ShowHelp(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			IGUIDHelper guid = DorleRia.General.UI.Help.HelpSystem.Instance.GetIGUIDControl((Control)WizardControl);
			if (guid != null)
				DorleRia.General.UI.Help.HelpSystem.Instance.ShowHelp(guid.GUID, true);
		}

		/// <summary>
		/// Returns a name that does not exist yet in the same directory, made by appending _1, _2
		/// and so on to the bare name. Example: with report.pdf and report_1.pdf present the loop
		/// stops at report_2.pdf; if report.pdf does not exist, the same path comes back.
		/// </summary>
		private static String GenerateNewFileName(String sFileName)
		{
			int i = 0;
			String sPureName = Path.GetFileNameWithoutExtension(sFileName);
			String sExt = Path.GetExtension(sFileName);
			String sDir = Path.GetDirectoryName(sFileName);
			String sExistsName = sPureName;
			while (File.Exists(sDir + Path.DirectorySeparatorChar + sExistsName + sExt))
			{
				i++;
				sExistsName = sPureName + "_" + i.ToString();
			}
			return sDir + Path.DirectorySeparatorChar + sExistsName + sExt;
		}

		/// <summary>
		/// Checks the report and script targets before the run. If an enabled output file already
		/// exists, the user is asked: Yes keeps the paths, No renames both paths, and Cancel is
		/// returned as is. Each enabled file's directory is then created and the file created
		/// empty, which empties a kept file; any failure there turns the result into Cancel after
		/// the exception is reported.
		/// </summary>
		private DialogResult CheckFiles()
		{
			String sBuf = "";
			DialogResult res = DialogResult.OK;
			if (Project.ProjectOptions.MigrationAdvOptions.GenerateReport && File.Exists(Project.ProjectOptions.MigrationAdvOptions.ReportPath))
				sBuf += Resources.Schema_UI_MigrationWizard_RepFileExists_Text + m_BrakeLine + Project.ProjectOptions.MigrationAdvOptions.ReportPath + "\r\n\r\n";
			if (Project.ProjectOptions.MigrationAdvOptions.SaveScript && File.Exists(Project.ProjectOptions.MigrationAdvOptions.ScriptPath))
				sBuf += Resources.Schema_UI_MigrationWizard_ScrptFileExists_Text + m_BrakeLine + Project.ProjectOptions.MigrationAdvOptions.ScriptPath + "\r\n\r\n";
			if (!String.IsNullOrEmpty(sBuf))
			{
				sBuf += Resources.Schema_UI_MigrationWizard_CheckFiles_Question + m_BrakeLine;
				res = XtraMessageBox.Show(sBuf, Resources.Schema_UI_MigrationWizard_CheckFiles_Caption, MessageBoxButtons.YesNoCancel);
			}
			// No renames both paths, including one whose file did not exist; GenerateNewFileName
			// returns such a path unchanged.
			if (res == DialogResult.No)
			{
				var projectOptions = Project.ProjectOptions;
				var executionOptions = projectOptions.MigrationAdvOptions;
				executionOptions.ReportPath = GenerateNewFileName(Project.ProjectOptions.MigrationAdvOptions.ReportPath);
				executionOptions.ScriptPath = GenerateNewFileName(Project.ProjectOptions.MigrationAdvOptions.ScriptPath);
				projectOptions.MigrationAdvOptions = executionOptions;
				Project.ProjectOptions = projectOptions;
			}
			// Opening with FileMode.Create and FileShare.None checks that each target can be
			// written now, before the run starts.
			try
			{
				if (Project.ProjectOptions.MigrationAdvOptions.GenerateReport)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Project.ProjectOptions.MigrationAdvOptions.ReportPath));
					FileStream FS = new FileStream(Project.ProjectOptions.MigrationAdvOptions.ReportPath, FileMode.Create,
												   FileAccess.Write, FileShare.None);
					FS.Close();
				}
				if (Project.ProjectOptions.MigrationAdvOptions.SaveScript)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Project.ProjectOptions.MigrationAdvOptions.ScriptPath));
					FileStream FS = new FileStream(Project.ProjectOptions.MigrationAdvOptions.ScriptPath, FileMode.Create,
												   FileAccess.Write, FileShare.None);
					FS.Close();
				}
			}
			catch (Exception ex)
			{
				res = DialogResult.Cancel;
				ErrorSystem.SendException(ex);
			}
			return res;
		}
		/// <summary>
		/// Writes the report through report.SaveReport and returns whether that worked. On failure
		/// the message goes to m_SaveErrMess, the log and the notification manager. On the View
		/// Report path this runs on the BackgroundWorker's thread.
		/// </summary>
		private bool SaveReportToFile(string sFileName, bool addCompareDetails, bool ignoreEqualObjects)
		{
			ICNSPLLoggerInstance.LogTrace(Resources.Log__AttemptToSaveReport, this.MigrationMode, sFileName);
			bool isOk = false;
			try
			{
				report.SaveReport(sFileName, addCompareDetails, ignoreEqualObjects);
				isOk = true;
				ICNSPLLoggerInstance.LogTrace(Resources.Log__ReportFileSaved, sFileName);
			}
			catch (System.Exception e)
			{
				m_SaveErrMess = e.Message;
				ICNSPLLoggerInstance.LogTrace(Resources.Log__ErrorWhenSavingReport);
				ICNSPLLoggerInstance.LogException(e);
				NotificationManager.Exception(this, e);
			}
			return isOk;
		}
		/// <summary>
		/// Replaces the PL settings with a loaded project's settings, but keeps the current value
		/// of every UDB option that IsOptionUsedIn reports as unused in Migration. Such an option
		/// keeps its value from before the load, while options used in Migration take the project's
		/// values.
		/// </summary>
		private void LoadPLSettings(ICNSPLSettings iNewSettings)
		{
			SortedList<PlOptionIdx, Object> OldMigrironSettings = new SortedList<PlOptionIdx, Object>();
			foreach (KeyValuePair<PlOptionIdx, Object> Iter in PLSettings.GetOptionsIndexes(DBInd.UDB))
			{
				if (!PLSettings.IsOptionUsedIn(Iter.Key, ManageModeInd.Migration))
				{
					OldMigrironSettings.Add(Iter.Key, Iter.Value);
				}
			}
			PLSettings = iNewSettings;
			foreach (KeyValuePair<PlOptionIdx, Object> iter in OldMigrironSettings)
			{
				PLSettings.SetOption(iter.Key, iter.Value);
			}
		}
		/// <summary>
		/// Reads the project named by ProjectFile and copies its connections, PL settings and
		/// mapper into WizardArgs and the commander. A name with no file behind it gives null, then
		/// the same fallback as no name: LoadProjectInfo(null). A null ProjectFile passes the != ""
		/// test, File.Exists returns false, and the fallback runs. Returns true only when a project
		/// was read from a file.
		/// </summary>
		public bool LoadProject()
		{
			bool bRes = false;
			if (ProjectFile != "")
			{
                if (File.Exists(ProjectFile))
                {
                    Project = LoadProjectManager.LoadProjectInfo(ProjectFile);
                }
                else
                {
                    Project = null;
                }

				if (Project != null)
				{
					bRes = true;
					WizardArgs.Connect1.SetFromStructure(Project.Connection1);
					WizardArgs.Connect2.SetFromStructure(Project.Connection2);
					WizardArgs.Commander.SetConnectParams(Project.Connection1, true, LogicalCommandArgs.Empty);
					WizardArgs.Commander.SetConnectParams(Project.Connection2, true, LogicalCommandArgs.Empty);
					if (Project.PLSettings != null)
					{
						LoadPLSettings(Project.PLSettings);
					}
					if (Project.Mapper != null)
						WizardArgs.Commander.SetMapper(Project.Mapper, LogicalCommandArgs.Empty);
				}
			}
			// With an empty ProjectFile, a project already in WizardArgs is kept; only a null
			// project gets the fallback.
			if (Project == null)
			{
				Project = LoadProjectManager.LoadProjectInfo(null);
			}
			return bRes;
		}

		public String ProjectFile
		{
			get { return WizardArgs.Parameters.ProjectFileName; }
			set
			{
				WizardArgs.Parameters.ProjectFileName = value;
			}
		}
		public ICNSCommander Commander
		{
			get { return WizardArgs.Commander; }
		}
		/// <summary>
		/// Builds the connection's full definition with the given delimiter and replaces the
		/// literal no-connection text with the localized resource.
		/// </summary>
		private static string GetConnectString(IConnectParams oParams, string sDelim)
		{
			ConnectionOptions co = oParams.ToStructure();
			String sRes = co.GetFullDef(sDelim, false);
			if (sRes == "[No connection]")
				sRes = Resources.resNoConnection;
			return sRes;
		}

		/// <summary>
		/// Derives the project, report and script file names from the connection names. An empty
		/// target uses a single-connection format; otherwise a two-connection format uses '_' in
		/// file names and '.' in the description. Existing report and script paths keep their
		/// directory and take the new name, so a report in folder out becomes out plus the new name
		/// with .pdf. Empty paths go to the personal documents folder, and MigrateObjectsNow is
		/// switched off.
		/// </summary>
		private void SetUpDefaultFileNames()
		{
			String sMyDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			String FileName;
			String ProjectName;
			if (WizardArgs.Connect2.ConnectionType == ConnectionTypeInd.Empty)
			{
				FileName = String.Format(Resources.Schema_UI_MigrationWizard_PageOptions_FileNameFormat_Empty, GetConnectString(WizardArgs.Connect1, "_"));
				ProjectName = String.Format(Resources.Schema_UI_MigrationWizard_PageOptions_DefProjectDescription_Empty, GetConnectString(WizardArgs.Connect1, "_"));
			}
			else
			{
				FileName = String.Format(Schema_UI_MigrWizard_PageOptions_FileNameFormat, GetConnectString(WizardArgs.Connect1, "_"), GetConnectString(WizardArgs.Connect2, "_"));
				ProjectName = String.Format(Schema_UI_MigrWizard_PageOptions_DefProjectDescription, GetConnectString(WizardArgs.Connect1, "."), GetConnectString(WizardArgs.Connect2, "."));
			}
			var oCNSProjectOptions = Project.ProjectOptions;
			var ME = oCNSProjectOptions.MigrationAdvOptions;
			// The project file always gets the .db2mprj extension here, in every manage mode.
			this.ProjectFile = sMyDocuments + Path.DirectorySeparatorChar + FileName + ".db2mprj";
			ME.MigrateObjectsNow = false;
			if (String.IsNullOrEmpty(ME.ReportPath))
			{
				ME.ReportPath = sMyDocuments + Path.DirectorySeparatorChar + FileName + ".pdf";
			}
			else
			{
				ME.ReportPath = Path.Combine(Path.GetDirectoryName(ME.ReportPath), FileName + ".pdf");
			}

			if (String.IsNullOrEmpty(ME.ScriptPath))
			{
				ME.ScriptPath = sMyDocuments + Path.DirectorySeparatorChar + FileName + ".sql";
			}
			else
			{
				ME.ScriptPath = Path.Combine(Path.GetDirectoryName(ME.ScriptPath), FileName + ".sql");
			}
			oCNSProjectOptions.ProjectDescription = ProjectName;
			oCNSProjectOptions.MigrationAdvOptions = ME;
			Project.ProjectOptions = oCNSProjectOptions;
		}
		/// <summary>
		/// Sets the defaults for a project not read from a file. Saved projects keep connections,
		/// filter, mapping and PL settings but no snapshots. Recovery script settings come from the
		/// DB2 settings, with a null path when recovery is off, and the console copies the output
		/// attributes option from the plugin options.
		/// </summary>
		private void SetUpProjectOptionsDefaults()
		{
			CNSProjectOptions options = Project.ProjectOptions;

			if (this.UsedBy.ApplicationType == ApplicationInd.Console)
			{
				this.PLSettings.SetOption(PlOptionIdx.Migration_ObjectOutputAttributes, this.WizardArgs.Parameters.PluginOptions.PLSettings.GetOption(PlOptionIdx.Migration_ObjectOutputAttributes));
			}
			options.NoConnections = false;
			options.NoSnapshots = true;
			options.IncludeFilter = true;
			options.IncludeMapping = true;
			options.IncludePLSettings = true;
			Project.ProjectOptions = options;
			this.PLSettings.SetOption(PlOptionIdx.DB2_GenerateRecoveryScript, Quest.Toad.DB2.DB2Settings.Instance.GenerateRecoveryScript);
			this.PLSettings.SetOption(PlOptionIdx.DB2_RecoveryScriptPath, Quest.Toad.DB2.DB2Settings.Instance.GenerateRecoveryScript
				? Quest.Toad.DB2.DB2Settings.Instance.RecoveryPath : null);
			// The migrated IDs are copied into a new list, so the option does not hold the
			// plugin's own collection.
			List<NodeId> idList = new List<NodeId>();
			foreach (NodeId item in this.WizardArgs.Parameters.PluginOptions.MigratedIDCollection)
				idList.Add(item);
			PLSettings.SetOption(PlOptionIdx.Migration_MigratedIDCollection, idList);
		}

		/// <summary>
		/// Adds the commander control to the given control.
		/// </summary>
		/// <param name="sender">
		///	The control that hosts the commander.
		///	</param>
		private void AddCommanderTo(Control sender)
		{
			sender.Controls.Add((Control)m_SCProcess.Commander);
		}

		/// <summary>
		/// In the console application the registered connection list comes from
		/// RegisteredListHandler, invoked on the connect page's thread once its handle exists. A
		/// missing handler is reported with a message box before the Invoke.
		/// </summary>
		private void ConnectionPage_HandleCreated(object sender, EventArgs e)
		{
			if (this.UsedBy.ApplicationType == ApplicationInd.Console)
			{
				if (this.RegisteredListHandler == null)
				{
					MessageBox.Show("Error\nRegisteredListHandler == null");
				}
				WizardArgs.Parameters.Options.RegisteredConnectionList = (List<ConnectParams>)this.PageConnect.Invoke(this.RegisteredListHandler);
			}
		}
		/// <summary>
		/// Searches the control tree depth first, checking each child before its own children; the
		/// first match in that order wins, and null means no match.
		/// </summary>
		private static Control FindControl(Control container, string name)
		{
			foreach (Control ctrl in container.Controls)
			{
				if (ctrl.Name != null && ctrl.Name == name)
					return ctrl;
				Control childFound = FindControl(ctrl, name);
				if (childFound != null)
					return childFound;
			}
			return null;
		}

		/// <summary>
		/// Places the extra buttons in the same panel and row as the wizard's Back button, each
		/// hidden until a page shows it. A button already in that panel is not created again; the
		/// fields start null and Contains(null) is false, so the first call creates all six. Most
		/// share X 11, Queries sits at 114, and with To Editor at 11 and 105 wide, Rebuild lands at
		/// 118.
		/// </summary>
		private void AddButtons()
		{
			Control btnCaptionControl = FindControl((WizardControlSC)WizardControl, "btnBack");
			Control panel = btnCaptionControl.Parent;
			Size SingleButtonSize = new Size(98, 22);
			Size DoubleButtonSize = new Size(105, 22);
			if (!panel.Contains(m_btnDefaultOptions))
			{
				m_btnDefaultOptions = new SimpleButton();
				m_btnDefaultOptions.Name = "btnDefault";
				m_btnDefaultOptions.Size = SingleButtonSize;
				m_btnDefaultOptions.Text = Schema_UI_SyncWizard_Default;
				m_btnDefaultOptions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				m_btnDefaultOptions.Location = new Point(11, btnCaptionControl.Location.Y);
				panel.Controls.Add(m_btnDefaultOptions);
				m_btnDefaultOptions.BringToFront();
				m_btnDefaultOptions.Hide();
			}
			if (!panel.Contains(m_btnToEditor))
			{
				m_btnToEditor = new SimpleButton();
				m_btnToEditor.Name = "btnToEditor";
				m_btnToEditor.Size = DoubleButtonSize;
				m_btnToEditor.Text = Resources.Schema_UI_MigrationWizard_BtnOpenInEditor_Text;
				m_btnToEditor.Click += m_btnToEditor_Click;
				m_btnToEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				m_btnToEditor.Location = new Point(11, btnCaptionControl.Location.Y);
				panel.Controls.Add(m_btnToEditor);
				m_btnToEditor.BringToFront();
				m_btnToEditor.Hide();
			}
			if (!panel.Contains(m_btnReset))
			{
				m_btnReset = new SimpleButton();
				m_btnReset.Name = "btnReset";
				m_btnReset.Size = SingleButtonSize;
				m_btnReset.Text = Resources.Schema_UI_MigrationWizard_BtnReset_Text;
				m_btnReset.Click += m_btnReset_Click;
				m_btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				m_btnReset.Location = new Point(11, btnCaptionControl.Location.Y);
				panel.Controls.Add(m_btnReset);
				m_btnReset.BringToFront();
				m_btnReset.Hide();
			}
			if (!panel.Contains(m_btnRebuild))
			{
				m_btnRebuild = new SimpleButton();
				m_btnRebuild.Name = "btnRebuild";
				m_btnRebuild.Size = SingleButtonSize;
				m_btnRebuild.Text = Resources.Schema_UI_MigrationWizard_BtnRebuild_Text;
				m_btnRebuild.Click += m_btnRebuild_Click;
				m_btnRebuild.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				// Rebuild sits 2 pixels to the right of the To Editor button, so To Editor must
				// exist first.
				m_btnRebuild.Location = new Point(m_btnToEditor.Size.Width + m_btnToEditor.Location.X + 2, btnCaptionControl.Location.Y);
				panel.Controls.Add(m_btnRebuild);
				m_btnRebuild.BringToFront();
				m_btnRebuild.Hide();
			}
			if (!panel.Contains(m_btnAdvance))
			{
				m_btnAdvance = new SimpleButton();
				m_btnAdvance.Name = "btnAdvance";
				m_btnAdvance.Size = SingleButtonSize;
				m_btnAdvance.Text = Schema_UI_SyncWizard_btAdvance;
				m_btnAdvance.Click += m_btnAdvance_Click;
				m_btnAdvance.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				m_btnAdvance.Location = new Point(11, btnCaptionControl.Location.Y);
				panel.Controls.Add(m_btnAdvance);
				m_btnAdvance.BringToFront();
				m_btnAdvance.Hide();
			}
			if (!panel.Contains(m_btnQuerie))
			{
				m_btnQuerie = new SimpleButton();
				m_btnQuerie.Name = "btnQuerie";
				m_btnQuerie.Size = SingleButtonSize;
				m_btnQuerie.Text = "Queries";
				m_btnQuerie.Click += m_btnQuerie_Click;
				m_btnQuerie.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				m_btnQuerie.Location = new Point(114, btnCaptionControl.Location.Y);
				panel.Controls.Add(m_btnQuerie);
				m_btnQuerie.BringToFront();
				m_btnQuerie.Hide();
			}
		}
		/// <summary>
		/// Puts the extra buttons back on the Back button's current row, with the same X positions
		/// AddButtons uses; buttons not yet created are skipped.
		/// </summary>
		private void InitButtonsLocation()
		{
			Control btnCaptionControl = FindControl((WizardControlSC)WizardControl, "btnBack");
			if (m_btnAdvance != null)
				m_btnAdvance.Location = new Point(11, btnCaptionControl.Location.Y);
			if (m_btnQuerie != null)
				m_btnQuerie.Location = new Point(114, btnCaptionControl.Location.Y);
			if (m_btnRebuild != null)
				m_btnRebuild.Location = new Point(m_btnToEditor.Size.Width + m_btnToEditor.Location.X + 2, btnCaptionControl.Location.Y);
			if (m_btnReset != null)
				m_btnReset.Location = new Point(11, btnCaptionControl.Location.Y);
			if (m_btnToEditor != null)
				m_btnToEditor.Location = new Point(11, btnCaptionControl.Location.Y);
			if (m_btnDefaultOptions != null)
				m_btnDefaultOptions.Location = new Point(11, btnCaptionControl.Location.Y);
		}

		/// <summary>
		/// A new instance lands here from the field initializer, from CreateWizardPages and from
		/// every SetEqualSettings call.
		/// </summary>
		private AdvanceOptions advancedOptionsControl = new AdvanceOptions();
		private MigrationAdvanceOptions MigrationAdvanceOptionsControl
		{
			get { return advancedOptionsControl.OptionsControl; }
		}
		/// <summary>
		/// Opens the advanced options in a slider over the document form. The review settings are
		/// flushed first, and SetEqualSettings rebuilds the control from the current PL settings
		/// and execution options before its UI settings load. The slider therefore starts from the
		/// current state, and sliderAdvancedOpts_Closed applies its results.
		/// </summary>
		private void m_btnAdvance_Click(object sender, EventArgs e)
		{
			PageMigrationReview.MigrationControl.FillSettings(true);
			SetEqualSettings();
			advancedOptionsControl.OptionsControl.LoadUISettings();
			Slider sliderAdvancedOpts = new Slider(this.wizardDocumentForm, advancedOptionsControl, true);
			sliderAdvancedOpts.Text = Global.GetString("Advanced Options");
			sliderAdvancedOpts.Closed += new EventHandler(sliderAdvancedOpts_Closed);
			sliderAdvancedOpts.Show();
		}

		/// <summary>
		/// Applies the slider only on OK. Settings are saved into PLSettings and the options store,
		/// the edited execution options go into the project, the review control is refilled, and
		/// the commander receives the mapper and settings. Any other result drops the edits.
		/// </summary>
		private void sliderAdvancedOpts_Closed(object sender, EventArgs e)
		{
			if (this.advancedOptionsControl.DialogResult == DialogResult.OK)
			{
				advancedOptionsControl.OptionsControl.Settings.Save(PLSettings);
				SaveOptions();
				WizardArgs.Project.ProjectOptions.MigrationAdvOptions = advancedOptionsControl.LinkParametres.Options.GeneralPageOptions.MigrateExecutionOptions;
				PageMigrationReview.MigrationControl.FillSettings(false);
				Commander.SetMapper(WizardArgs.Parameters.SourceServer.RootManager.Mapper, LogicalCommandArgs.Empty);
				Commander.SetPLSettings(PLSettings, UsedBy.ManageMode, LogicalCommandArgs.Empty);
			}
		}

		/// <summary>
		/// Gives the queries form the source type, server version, and the ListDetailsUDB and
		/// ListDetailsZOS lists; any result but Cancel compiles the chosen queries into the source
		/// filter.
		/// </summary>
		private void m_btnQuerie_Click(object sender, EventArgs e)
		{
			m_QFrm.DataBase = WizardArgs.Parameters.SourceServer.DBType;
			m_QFrm.VersionServer = WizardArgs.Parameters.SourceServer.Connection.ServerVersion;
			m_QFrm.InsertQuirieList(WizardArgs.Parameters.SourceServer.RootManager.FilterComponent.ListDetailsUDB,
									  WizardArgs.Parameters.SourceServer.RootManager.FilterComponent.ListDetailsZOS);
			if (m_QFrm.ShowDialog() != DialogResult.Cancel)
			{
				WizardArgs.Parameters.SourceServer.RootManager.FilterComponent.CompileFilterProcessor(m_QFrm.UDB, m_QFrm.ZOS);
			}
		}

		/// <summary>
		/// Creates a new advanced options control linked to the options page's parameters, loads it
		/// from PLSettings and gives it the project's execution options, so the control matches the
		/// current settings.
		/// </summary>
		private void SetEqualSettings()
		{
			advancedOptionsControl = new AdvanceOptions();
			advancedOptionsControl.LinkParametres = PageOptions.Parameters;
			advancedOptionsControl.OptionsControl.Settings.Load(PLSettings);
			advancedOptionsControl.LinkParametres.Options.GeneralPageOptions.MigrateExecutionOptions = WizardArgs.Project.ProjectOptions.MigrationAdvOptions;
		}

		/// <summary>
		/// Rebuild hides itself, switches to Refreshing (Back and Next disabled) and reassembles
		/// the pairs tree; on success OnProcessFinished continues with the dependent object list.
		/// </summary>
		private void m_btnRebuild_Click(object sender, EventArgs e)
		{
			m_btnRebuild.Hide();
			Processing = ProcessingModeInd.Refreshing;
			m_SCProcess.ReassemblePairsTree(false);
		}
		/// <summary>
		/// Reset sets up the filter again with defaults forced.
		/// </summary>
		private void m_btnReset_Click(object sender, EventArgs e)
		{
			SetUpFilter(true);
		}
		/// <summary>
		/// True disables Back and Next; false enables them.
		/// </summary>
		private void SetWaitState(bool bSet)
		{
			this.WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, !bSet);
			this.WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, !bSet);
		}
		/// <summary>
		/// Saving runs as a commander command. The buttons stay disabled until OnProcessFinished
		/// sees its completion, enables them and shows the file name.
		/// </summary>
		private void wizardDocumentForm_SaveProject(string fileName)
		{
			SetWaitState(true);
			Commander.SaveProject(fileName, Project.ProjectOptions, LogicalCommandArgs.Empty);
			ProjectFile = fileName;
		}
		/// <summary>
		/// Leaving the finish page activates the form that holds it.
		/// </summary>
		private void PageMigrationDeselcting(object sender, EventArgs e)
		{
			PageMigrationFinish.FindForm().Activate();
		}
		/// <summary>
		/// Writes test data into named streams of the source root manager's snapshot: selected IDs,
		/// review data, filter, mapper and both connections. The snapshot is then disposed. Nothing
		/// is written without a source server, root manager or snapshot, and the first-selected
		/// entry only when migrated IDs exist.
		/// </summary>
		private void SaveTestSnapshot()
		{
			ICNSRootManager rootManager = null;
			if (WizardArgs.Parameters.SourceServer != null)
			{
				rootManager = WizardArgs.Parameters.SourceServer.RootManager;
			}
			if (rootManager != null)
			{
				var snapshot = rootManager.Snapshot;
				if (snapshot != null)
				{
					if (WizardArgs.Parameters.PluginOptions.MigratedIDCollection != null)
					{
						BinaryReaderExt.Write(new BinaryWriter(snapshot["/FirstSelected"], Encoding.UTF8), (object)WizardArgs.Parameters.PluginOptions.MigratedIDCollection.ToList());
					}
					BinaryReaderExt.Write(new BinaryWriter(snapshot["/SecondSelected"], Encoding.UTF8), (object)PageMigrationReview.MigrationControl.DataSource);
					BinaryReaderExt.Write(new BinaryWriter(snapshot["/FilterComponent"], Encoding.UTF8), (object)PageFilter.FilterComponent.Filter.FilterComponentPL);
					BinaryReaderExt.Write(new BinaryWriter(snapshot["/Mapper"], Encoding.UTF8), (object)rootManager.Mapper);
					CNSRootManager.Prj_SaveConnection(new BinaryWriter(snapshot["/ConnectionFirst"], Encoding.UTF8), rootManager.ServerFirst.Connection.Parameters, true);
					CNSRootManager.Prj_SaveConnection(new BinaryWriter(snapshot["/ConnectionSecond"], Encoding.UTF8), rootManager.ServerSecond.Connection.Parameters, true);
					snapshot.Dispose();
				}
			}
		}
		private void SaveOptions()
		{
			WizardArgs.Parameters.Options.Save();
		}
		/// <summary>
		/// The sender carries the mapping control's page index as a boxed int: page 0 hides
		/// Default, and any other page shows it.
		/// </summary>
		private void MappingPageChanged(object sender, EventArgs e)
		{
			int pageIndex = (int)sender;
			if (pageIndex == 0)
				m_btnDefaultOptions.Hide();
			else
				m_btnDefaultOptions.Show();
		}
		/// <summary>
		/// Reacts to the end of a commander operation and moves the wizard on accordingly.
		/// </summary>
		private void OnProcessFinished(Type typeCmd, bool bSuccess, bool bCanceled)
		{
			// Cancelled commands, and completions that arrive after the form has lost its parent,
			// are ignored.
			if (bCanceled || wizardDocumentForm.Parent == null) return; // Guard.
			// Set when a command ends the run; only then, and outside Schema mode, are the finish
			// summary built and the report step chosen below.
			bool bReportProcessFinished = false;
			// Project save done: shows its file name and enables the buttons that
			// wizardDocumentForm_SaveProject disabled.
			if (typeCmd == typeof(CNSCmdSaveProject) || typeCmd.IsSubclassOf(typeof(CNSCmdSaveProject)))
			{
				wizardDocumentForm.FileName = ProjectFile;
				SetWaitState(false);
			}
			else if (typeCmd == typeof(CNSCmdReassemblePairsTree) || typeCmd.IsSubclassOf(typeof(CNSCmdReassemblePairsTree)))
			{
				// After Rebuild, success continues the chain with the dependent object list, whose
				// completion leads to the sync script.
				if (!bSuccess)
				{
					MessageBox.Show("Rebuild operation failed!", "Error");
				}
				else
				{
					m_SCProcess.GetDependentObjectList();
				}
			}
			else if (typeCmd == typeof(CNSCmdLoadModel))
			{
				// Model load: failure hands control back to the user and hides the report step;
				// success builds a report over the source root manager and ends the run.
				if (!bSuccess)
				{
					Processing = ProcessingModeInd.WaitingUser;
					this.WizardControl.HideStep("StepReport");
					_skipReportPageDueToError = true;
				}
				else
				{
					report = new Report(WizardArgs.Parameters.SourceServer.RootManager);
					report.ManageMode = WizardArgs.Parameters.UsedBy.ManageMode;
					report.FillReportItems();
					LoadDBObjectTypeListIfNeeded();
					m_SCProcess.ProgressCtrl.PrepareObjectTypes(m_DBObjectTypeList);
					bReportProcessFinished = true;
				}
			}
			else if (typeCmd == typeof(CNSCmdFillPairTree) || typeCmd == typeof(CNSCmdGetDependentObjectList) || typeCmd.IsSubclassOf(typeof(CNSCmdGetDependentObjectList)))
			{
				// Pair tree or dependencies ready: success asks for the sync script, and failure
				// ends the run with errors.
				if (!bSuccess)
				{
					bReportProcessFinished = true;
				}
				else
				{
					LoadDBObjectTypeListIfNeeded();
					m_SCProcess.ProgressCtrl.PrepareObjectTypes(m_DBObjectTypeList);
					m_SCProcess.GetTreeSyncScript();
				}
			}
			else if (typeCmd == typeof(CNSCmdGetPairsAndScript) ||
						typeCmd == typeof(CNSCmdGetTreeSyncScript) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)))
			{
				// Script ready: failure ends the run. With conflict resolution set to Stop,
				// conflicts present and a run in progress, the run pauses on page 2 of the
				// progress control with Rebuild shown and the user is called. Otherwise the
				// scripts go to the editors and are either executed through ExecuteScriptInToad
				// when MigrateObjectsNow is set, or the run ends.
				if (!bSuccess)
				{
					bReportProcessFinished = true;
				}
				else
				{
					// Example: Stop with 3 conflicts while Processing pauses here; the same
					// conflicts while WaitingUser, as when PageMigrationProgress_Deselecting calls
					// in, go on to the editors.
					if (Project.ProjectOptions.MigrationAdvOptions.ConflictResolution == MigrationExecutionOptions.ConflictResolutionInd.Stop &&
						 m_SCProcess.ConflictsCount != 0 &&
						 (Processing == ProcessingModeInd.Processing || Processing == ProcessingModeInd.Refreshing))
					{
						Processing = ProcessingModeInd.WaitingUser;
						m_SCProcess.ProgressCtrl.SelectedPage = 2;
						m_btnRebuild.Show();
						RaizeNeedShow(Resources.Schema_UI_MigrationWizard_NeedShowMessConflicts_Text);
					}
					else
					{
						RaiseOpenScript();
						if ((Project.ProjectOptions.MigrationAdvOptions.MigrateObjectsNow))
						{
							Processing = ProcessingModeInd.Processing;
							WizardArgs.Parameters.RootNode.RootManager.ExecuteScriptInToad = ExecuteScriptInToad;
							m_SCProcess.ExecuteScript();
						}
						else
						{
							bReportProcessFinished = true;
						}
					}
				}
			}
			else if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
			{
				// Script execution done, whatever its success: the run ends.
				Processing = ProcessingModeInd.Finished;
				bReportProcessFinished = true;
			}
			else if (typeCmd == typeof(CNSCmdGetServer) || typeCmd.IsSubclassOf(typeof(CNSCmdGetServer)))
			{
				// Server fetched in Schema mode: once the target's type is known, the mapping page
				// is enabled and set up. This happens only once, because it requires the page to
				// still be disabled.
				if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Schema &&
						WizardArgs.Parameters.TargetServer != null &&
						WizardArgs.Parameters.TargetServer.DBType != SystemInd.Unknown &&
						!PageMapping.Enabled)
				{
					PageMapping.Enabled = true;
					SetMapping();
				}
			}
			// In Schema mode a finished command never reaches the finish summary or the report
			// step here.
			if (bReportProcessFinished && (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Schema))
			{
				Processing = ProcessingModeInd.Finished;
				string sMess; if (bSuccess)
					sMess = Resources.Schema_UI_MigrationWizard_NeedShowFinalMessSuccess_Text;
				else
					sMess = Resources.Schema_UI_MigrationWizard_NeedShowFinalMessErrors_Text;
				PrepareFinishPage(typeCmd, bSuccess);
				// The report step is selected only if the wizard is visible; otherwise ShowWizard
				// selects it later.
				if (((WizardControlSC)WizardControl).Visible) SelectFinishPage();
				RaizeNeedShow(sMess);
			}
		}
		/// <summary>
		/// Jumps to the report step, with InProgress set during the jump and cleared again in
		/// finally even if the jump throws.
		/// </summary>
		private void SelectFinishPage()
		{
			WizardControl.InProgress = true;
			try
			{
				string sStep = "StepReport";
				WizardControl.SelectStep(sStep);
				WizardControl.ShowStep(sStep);
				// Assigning the property to itself reruns the setter, which applies the progress
				// state and Back and Next again for the current mode after the jump.
				Processing = Processing;
			}
			finally
			{
				WizardControl.InProgress = false;
			}
		}
		/// <summary>
		/// Builds the finish summary from the command result; without a root manager it only says
		/// so. Otherwise it counts objects and lets ReformatScript subscribers work on the script
		/// through eventArgs, whose Tag decides the text. The choices are no objects, migrated or
		/// success text, identical plus a data-only note, or plain identical; failures name the
		/// failing step and the object total. Notes on scripts not saved, reports not generated and
		/// execution results follow.
		/// </summary>
		private void PrepareFinishPage(Type typeCmd, bool bSuccess)
		{
			PageMigrationFinish.Summary = "";
			if (WizardArgs.Parameters.RootNode != null && WizardArgs.Parameters.RootNode.RootManager != null)
			{
				m_MigratedObjectsCount = CalculateMigratedObjects();
				var eventArgs = new EventArgsAdv(SCProcess.Script);
				ReformatScript(this, eventArgs);
				if (bSuccess)
				{
					// Y holds the total from CalculateMigratedObjects, so zero means no pair was
					// counted.
					if (m_MigratedObjectsCount.Y == 0)
					{
						PageMigrationFinish.Summary += String.Format(Resources.Schema_UI_MigrationWizard_SumNoObj_Text, GetConnectString(WizardArgs.Connect1, "."), GetConnectString(WizardArgs.Connect2, "."));
					}
					else if (!String.IsNullOrEmpty(eventArgs.Tag.ToString()))
					{
						if (typeCmd == typeof(CNSCmdExecuteScript) || (typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript))))
						{
							PageMigrationFinish.Summary += String.Format((WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison) ?
									Schema_UI_SchemaWizard_PageFinish_MigratedObjectsFormat : Schema_UI_MigrationWizard_PageFinish_MigratedObjectsFormat);
						}
						else
						{
							PageMigrationFinish.Summary += String.Format(
								(WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison) ?
									Resources.Schema_UI_SchemaWizard_SumSuccess_Text :
									Resources.Schema_UI_MigrationWizard_SumSuccess_Text);
						}
					}
					else if (!String.IsNullOrEmpty(SCProcess.ScriptUnloadMigrateData))
					{
						PageMigrationFinish.Summary += String.Format(Resources.Schema_UI_MigrationWizard_SumIdentical_Text, GetConnectString(WizardArgs.Connect1, "."), GetConnectString(WizardArgs.Connect2, "."));
						PageMigrationFinish.Summary += String.Format("\r\nData migration script was generated only.");
					}
					else
					{
						PageMigrationFinish.Summary += String.Format(Resources.Schema_UI_MigrationWizard_SumIdentical_Text);
					}
				}
				else
				{
					if (typeCmd == typeof(CNSCmdFillPairTree) || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)))
					{
						PageMigrationFinish.Summary += Resources.Schema_UI_MigrationWizard_SumErrBuild_Text + m_BrakeLine;
					}
					if (typeCmd == typeof(CNSCmdGetDependentObjectList) || typeCmd.IsSubclassOf(typeof(CNSCmdGetDependentObjectList)))
					{
						PageMigrationFinish.Summary += Resources.Schema_UI_MigrationWizard_SumErrGetObjList_Text + m_BrakeLine;
					}
					if (typeCmd == typeof(CNSCmdGetTreeSyncScript) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)))
					{
						PageMigrationFinish.Summary += Resources.Schema_UI_MigrationWizard_SumErrCreateScript_Text + m_BrakeLine;
					}
					// The failure text also gets both connection names and the object total.
					PageMigrationFinish.Summary += String.Format(Resources.Schema_UI_MigrationWizard_SumFailed_Text, GetConnectString(WizardArgs.Connect1, "."), GetConnectString(WizardArgs.Connect2, "."), m_MigratedObjectsCount.Y);
				}
				PageMigrationFinish.Summary += "\r\n\r\n";
				if (!String.IsNullOrEmpty(eventArgs.Tag.ToString()))
				{
					if (!Project.ProjectOptions.MigrationAdvOptions.SaveScript)
					{
						PageMigrationFinish.Summary += (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison) ?
							Resources.Schema_UI_SchemaWizard_PageFinish_NoScriptGenerated : Schema_UI_MigrationWizard_PageFinish_NoScriptGenerated;
					}
					PageMigrationFinish.Summary += "\r\n\r\n";
				}
				if (!Project.ProjectOptions.MigrationAdvOptions.GenerateReport)
				{
					PageMigrationFinish.Summary += (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison) ?
						Resources.Schema_UI_SchemaWizard_PageFinish_NoReportGenerated : Schema_UI_MigrationWizard_PageFinish_NoReportGenerated;
				}
				// After an execution command the execution outcome is appended, with the process's
				// error text on failure.
				if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
				{
					PageMigrationFinish.Summary += "\r\n\r\n";
					if (bSuccess)
					{
						PageMigrationFinish.Summary += Resources.Schema_UI_MigrationWizard_SumExecutionSuccess_Text + m_BrakeLine;
					}
					else
					{
						PageMigrationFinish.Summary += Resources.Schema_UI_MigrationWizard_SumExecutionFailed_Text + m_BrakeLine + SCProcess.ScriptExecutionError;
					}
				}
			}
			else
			{
				PageMigrationFinish.Summary += Resources.Schema_UI_MigrationWizard_SumErrNoRootManager_Text;
			}
			PageMigrationFinish.Summary += " \r\n";
		}

		/// <summary>
		/// Link 0 opens the saved script and link 1 the report, each with its associated program; a
		/// failure is shown in a message box.
		/// </summary>
		private void OpenFinishLink(object sender, EventArgs e)
		{
			switch (((RTBLinkController.Link)sender).Index)
			{
				case 0:
					try
					{
						Process.Start(Project.ProjectOptions.MigrationAdvOptions.ScriptPath);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					break;
				case 1:
					try
					{
						Process.Start(Project.ProjectOptions.MigrationAdvOptions.ReportPath);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					break;
			}
		}
		/// <summary>
		/// Counts checkable pairs other than tablespaces. X gets Different, ModelChange and Equal
		/// pairs, plus Unmatched ones when AddNewObjectsWithoutFlag is on; otherwise Unmatched
		/// pairs go to Y. Y then becomes Y plus X. Example: 3 Different, 1 Equal and 2 Unmatched
		/// with the option off give X 4 and Y 6.
		/// </summary>
		private Point CalculateMigratedObjects()
		{
			Point RetVal = new Point(0, 0);
			CNSRootManager manager = (CNSRootManager)WizardArgs.Parameters.RootNode.RootManager;
			List<ICNSPair> objects = new List<ICNSPair>(manager.IterateThroughCheckableObjects());
			foreach (var pair in objects)
				if (pair.ItemType != SQLObject.TABLESPACE)
					switch (pair.GetCompareStatus())
					{
						case CompareStatus.Unmatched:
							if (manager.PLSettings.GetBoolean(PlOptionIdx.AddNewObjectsWithoutFlag)) RetVal.X++;
							else RetVal.Y++;
							break;
						case CompareStatus.ModelChange:
						case CompareStatus.Different:
							RetVal.X++;
							break;
						case CompareStatus.Equal:
							RetVal.X++;
							break;
					}
			RetVal.Y = RetVal.Y + RetVal.X;
			return RetVal;
		}

		/// <summary>
		/// A forward move off the progress step is always cancelled. When the run waits for the
		/// user, it continues as if the sync script had just finished, with success unless loading
		/// the model failed. Backward clears the source root manager's content. In both directions
		/// To Editor and Rebuild hide and Next gets its normal text.
		/// </summary>
		private void PageMigrationProgress_Deselecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			m_btnToEditor.Hide();
			m_btnRebuild.Hide();
			WizardControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Next, MigrationWizardDlg.Schema_UI_SyncWizard_Next);
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				e.Cancel = true;
				if (Processing == ProcessingModeInd.WaitingUser)
				{
					OnProcessFinished(typeof(CNSCmdGetTreeSyncScript),
									  !_skipReportPageDueToError, false);
				}
			}
			else
			{
				WizardArgs.Parameters.SourceServer.RootManager.ClearContent();
			}
		}
		/// <summary>
		/// With an empty target connection, MigrateObjectsNow is forced off and its checkbox
		/// disabled. The page then loads the manage mode, the text encoding from the PL settings,
		/// and the project's execution options.
		/// </summary>
		private void PageMigrationExecutionOptions_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (WizardArgs.Connect2.ConnectionType == ConnectionTypeInd.Empty)
			{
				var projectOptions = Project.ProjectOptions;
				var executionOptions = projectOptions.MigrationAdvOptions;
				executionOptions.MigrateObjectsNow = false;
				projectOptions.MigrationAdvOptions = executionOptions;
				Project.ProjectOptions = projectOptions;
			}
			PageMigrationExecutionOptions.MigrationOptions.MigrateObjectsNowEnabled = (WizardArgs.Connect2.ConnectionType != ConnectionTypeInd.Empty);
			PageMigrationExecutionOptions.MigrationOptions.ManageMode = WizardArgs.Parameters.UsedBy.ManageMode;
			PageMigrationExecutionOptions.MigrationOptions.CharSetCode = (Encoding)PLSettings.GetOption(PlOptionIdx.Common_TextEncProg);
			PageMigrationExecutionOptions.MigrationOptions.LoadOptions(WizardArgs.Project.ProjectOptions.MigrationAdvOptions);
		}
		/// <summary>
		/// The page's options are stored in either direction; going forward also runs CheckFiles
		/// and stays on the page when it returns Cancel.
		/// </summary>
		private void PageMigrationExecutionOptions_Deselecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			Project.ProjectOptions.MigrationAdvOptions = PageMigrationExecutionOptions.MigrationOptions.GetCurrentOptions();
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				m_RewriteFilesMethod = CheckFiles();
				if (m_RewriteFilesMethod == DialogResult.Cancel) e.Cancel = true;
			}
		}
		/// <summary>
		/// Prepares the mapping page from the source root manager. In Schema mode the filter is set
		/// to the connection's current schema, for example [SchemaName] = 'S1'. Conflicts are
		/// resolved automatically only for a project not read from a file, when the option is on
		/// and the target has an open connection.
		/// </summary>
		private void SetMapping()
		{
			PageMapping.ApplyParameters(WizardArgs.Parameters.SourceServer.RootManager);
			PageMapping.MappingControl.LoadMapper();
			if (WizardArgs.Parameters.SourceServer.RootManager.ManageMode == ManageModeInd.Schema)
				PageFilter.FilterComponent.Filter.FilterComponentPL.FilterString =
					String.Format("[SchemaName] = '{0}'", WizardArgs.Connect1.CurrentSchema);
			if (Project != null && WizardArgs.Parameters.TargetServer != null
				&& this.advancedOptionsControl.OptionsControl.Settings.CommonPL.AutoResolveConflicts
				&& !m_ProjectLoaded && WizardArgs.Parameters.TargetServer.Connection.Connection != null)
			{
				PageMapping.MappingControl.ResolveConflict();
			}
		}
		/// <summary>
		/// Going forward in every mode but Schema fills the mapper from the source root manager. In
		/// Schema mode the page is disabled until OnProcessFinished enables it after the server
		/// fetch.
		/// </summary>
		private void PageMapping_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			WizardControl.ProgressPanel.Description = Global.GetString("Loading mapping...");
			wizardDocumentForm.MappingButtonsVisible = true;
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				if (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Schema)
				{
					PageMapping.ApplyParameters(WizardArgs.Parameters.SourceServer.RootManager);
					PageMapping.MappingControl.FillMapper();
				}
				else
				{
					((Control)PageMapping).Enabled = false;
				}
			}
		}

		/// <summary>
		/// A clone of PLSettings taken before the UI settings are saved becomes the settings again
		/// afterwards, in all three places the setter writes. Whatever those calls change on the
		/// previous settings object is not carried over.
		/// </summary>
		private void PageMapping_Deselected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			wizardDocumentForm.MappingButtonsVisible = false;
			var settingsCopy = (ICNSPLSettings)PLSettings.Clone();
			PageMapping.MappingControl.SaveUISettings();
			if (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Schema)
			{
				PageMigrationReview.MigrationControl.SaveUISettings();
			}
			this.PLSettings = settingsCopy;
			m_btnDefaultOptions.Hide();
		}
		/// <summary>
		/// The cancel is held back by default. Finished Schema runs close without a question;
		/// otherwise a mode-specific exit question decides, and OK lets the close through after
		/// Cancel stops and disconnects everything.
		/// </summary>
		void WizardForm_Canceling(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (m_FakeClose) 
			{
				m_FakeClose = false;
				return;
			}
			else e.Cancel = true;
			if (Processing == ProcessingModeInd.Finished && WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Schema)
			{
				e.Cancel = false;
				Cancel();
				return;
			}
			String text;
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison)
				text = Resources.Schema_UI_SchemaWizard_Comparison_ExitMess_Text;
			else if (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Schema)
				text = Resources.Schema_UI_MigrationWizard_ExitMess_Text;
			else
				text = Resources.Schema_UI_SchemaWizard_ExitMess_Text;
			if (XtraMessageBox.Show((IWin32Window)wizardControl, text, Resources.Schema_UI_MigrationWizard_ExitMess_Caption, MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				e.Cancel = false;
				Cancel();
			}
		}
		/// <summary>
		/// Stores the CommonPL, LUW and ZOS settings groups and the options, then tears down. PL
		/// settings are cleared outside Entry mode, the process is deinitialized, state handlers
		/// are reset, the return state is taken from the dialog result, and the target is
		/// disconnected. Opening the script in an editor is queued through Plugin.BeginInvoke, so
		/// it does not run inside this handler.
		/// </summary>
		void WizardForm_Finished(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			advancedOptionsControl.OptionsControl.Settings.CommonPL.Save(PLSettings);
			advancedOptionsControl.OptionsControl.Settings.LUW.Save(PLSettings);
			advancedOptionsControl.OptionsControl.Settings.ZOS.Save(PLSettings);
			SaveOptions();
			if (MigrationMode != MigrationModeInd.Entry)
			{
				WizardArgs.Parameters.Options.PLSettings = null;
			}
			m_SCProcess.DeInitialize();
			WizardArgs.Parameters.ResetStateChanged();
			WizardArgs.ReturnState = ((WizardControlSC)WizardControl).DialogResult == DialogResult.OK;
			WizardArgs.Parameters.TargetServer.Connection.Disconnect();
			Plugin.BeginInvoke(new System.Threading.ThreadStart(() => {
				if (Project.ProjectOptions.MigrationAdvOptions.OpenScriptInEditor)
				{
					RaiseOpenScript();
				}
			}));
		}

		/// <summary>
		/// Loads the type list once; until a source server exists it stays null and callers receive
		/// null.
		/// </summary>
		private void LoadDBObjectTypeListIfNeeded()
		{
			if (this.m_DBObjectTypeList == null && WizardArgs.Parameters.SourceServer != null)
				this.m_DBObjectTypeList = ImageListsColl.GetDBObjectTypeList(WizardArgs.Parameters.Options,
					WizardArgs.Parameters.SourceServer.DBType, this.ResHelper);
		}

		/// <summary>
		/// Entering forward turns off file saving, syncs the advanced settings, and sends the
		/// mapper and settings to the commander. It copies the options page's five choices into the
		/// filter and refreshes the preview. In Comparison mode, with migrated IDs and no test
		/// path, a default DB2 test path is proposed under a fixed folder.
		/// </summary>
		private void PageMigrationReview_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			WizardControl.ProgressPanel.Description = Global.GetString("Getting dependencies...");
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				wizardDocumentForm.CanSaveFile = wizardDocumentForm.CanSaveFileAs = false;
				SetEqualSettings();
				PageMigrationReview.MigrationControl.FillSettings(false);
				// A chosen test path is stored as its directory in the execution options.
				var db2TestPath = wizardDocumentForm.Db2TestPath;
				if(!String.IsNullOrWhiteSpace(db2TestPath))
				{
					var fileInfo = new FileInfo(db2TestPath);
					var projectOptions = Project.ProjectOptions;
					projectOptions.MigrationAdvOptions.Db2TestPath = fileInfo.DirectoryName;
					Project.ProjectOptions = projectOptions;
				}
				Commander.SetMapper(WizardArgs.Parameters.SourceServer.RootManager.Mapper, LogicalCommandArgs.Empty);
				Commander.SetPLSettings(PLSettings, UsedBy.ManageMode, LogicalCommandArgs.Empty);
				PageFilter.FilterComponent.SetFilter(OptionsValue.MigrateData, PageOptions.GetAnOptionsValue(OptionsValue.MigrateData));
				PageFilter.FilterComponent.SetFilter(OptionsValue.MigrateStatistics, PageOptions.GetAnOptionsValue(OptionsValue.MigrateStatistics));
				PageFilter.FilterComponent.SetFilter(OptionsValue.RunStatistics, PageOptions.GetAnOptionsValue(OptionsValue.RunStatistics));
				PageFilter.FilterComponent.SetFilter(OptionsValue.MigrateObjects, PageOptions.GetAnOptionsValue(OptionsValue.MigrateObjects));
				PageFilter.FilterComponent.SetFilter(OptionsValue.IsReserveData, PageOptions.GetAnOptionsValue(OptionsValue.IsReserveData));
				normalcursor = PageOptions.SetBlockState();
				LoadDBObjectTypeListIfNeeded();
				PageMigrationReview.MigrationControl.PrepareComboTypeItems(m_DBObjectTypeList);
				PageMigrationReview.MigrationControl.RefreshPreviewGrid();
				if (this.WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Comparison
					&& String.IsNullOrWhiteSpace(this.wizardDocumentForm.Db2TestPath)
					&& this.WizardArgs.Parameters.PluginOptions.MigratedIDCollection != null)
				{
					this.wizardDocumentForm.Db2TestAllow = Db2TestAllowed;
					var testObjects = WizardArgs.Parameters.PluginOptions.MigratedIDCollection.ToList();
					String path = "C:\\Work\\Db2Tests";
					// The suffix is the current time in parentheses, formatted as
					// yyyy-MM-dd-HH-mm.
					var d = "(" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm") + ")";
					// One object names the folder after the object, with invalid path characters
					// replaced by '_'. Several objects of one type use the type name, and mixed
					// types use db2test.
					if (testObjects.Count == 1)
					{
						path = Path.Combine(path,
							Regex.Replace(testObjects[0]?.ToString() + d, "[" + new string(Path.GetInvalidPathChars()) + "]", "_"));
					}
					else
					{
						var groups = testObjects.ToLookup(id => id.Type);
						if (groups.Count == 1)
						{
							path = Path.Combine(path, groups.First().Key.ToString() + d);
						}
						else
						{
							path = Path.Combine(path, "db2test" + d);
						}
					}
					this.wizardDocumentForm.Db2TestPath = path;
				}
			}
			// The OpenOE item shows on entry in both directions.
			wizardDocumentForm.OpenOEVisible = true;
		}
		/// <summary>
		/// The Reset and Queries buttons belong to the filter page.
		/// </summary>
		private void PageFiler_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			m_btnReset.Show();
			m_btnQuerie.Show();
		}

		/// <summary>
		/// Going forward needs a validated filter and then puts the page in its wait state. Going
		/// backward marks the filter uninitialized and applies its clause again. The buttons hide
		/// only when the page is actually left.
		/// </summary>
		private void PageFiler_Deselecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				e.Cancel = !PageFilter.IsValidated;
				if (e.Cancel)
				{
					MessageBox.Show(Schema_UI_FilterNotValidated_Message);
				}
				else
				{
					normalcursor = PageFilter.SetBlockState();
				}
			}
			else
			{
				PageFilter.FilterComponent.Initialized = false;
				PageFilter.FilterComponent.ApplyClause();
			}
			if (!e.Cancel)
			{
				m_btnReset.Hide();
				m_btnQuerie.Hide();
			}
		}
		/// <summary>
		/// A forward entry clears the load-failure flag, shows the report step again and clears the
		/// progress control's error text.
		/// </summary>
		private void PageMigrationProgress_Selecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				_skipReportPageDueToError = false;
				WizardControl.ShowStep("StepReport");
				((ICommandProgress)SCProcess.ProgressCtrl).ClearErrorText();
			}
		}

		/// <summary>
		/// Forward: the test path goes into the PL settings in test mode, and the mapping is
		/// applied and sent to the commander with the settings. Progress is reset, the mode becomes
		/// Processing, the execution flag comes from the options, and Next is relabelled when
		/// scripts will run. The commander moves into the process, the options are copied back, and
		/// DoStartCompare starts the command chain. Backward jumps to the mapping step.
		/// </summary>
		private void PageMigrationProgress_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				if (Db2TestAllowed)
				{
					PLSettings.SetOption(PlOptionIdx.Internal_OutputDB2TestPath, wizardDocumentForm.Db2TestPath);
				}
				PageMapping.MappingControl.ApplyMapping(true);
				Commander.SetMapper(WizardArgs.Parameters.SourceServer.RootManager.Mapper, LogicalCommandArgs.Empty);
				Commander.SetPLSettings(PLSettings, UsedBy.ManageMode, LogicalCommandArgs.Empty);
				PageMigrationProgress.ProgressStatusCtrl.SetProgressState("", ProgressStateInd.Unknown);
				Processing = ProcessingModeInd.Processing;
				m_SCProcess.ExecuteMigrationScript = Project.ProjectOptions.MigrationAdvOptions.MigrateObjectsNow;
				if (Project.ProjectOptions.MigrationAdvOptions.MigrateObjectsNow)
				{
					WizardControl.SetButtonText(Quest.Windows.UI.WizardButtonType.Next, Resources.Schema_UI_MigrationWizard_BtnExecute_Text);
				}
				AddCommanderTo(m_SCProcess);
				WizardArgs.Parameters.Options.GeneralPageOptions.MigrateExecutionOptions = WizardArgs.Project.ProjectOptions.MigrationAdvOptions;
				m_SCProcess.DoStartCompare();
			}
			else
			{
				WizardControl.SelectStep("StepMapping");
			}
		}

		/// <summary>
		/// The open page receives the wizard arguments, and Back is disabled because this page is
		/// added before all others.
		/// </summary>
		private void PageMigrationOpen_Selected(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			PageMigrationOpen.MigrationOptions.ApplyParameters(WizardArgs);
			WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, false);
		}
		/// <summary>
		/// Going forward without editing does not move to the next page: the move is cancelled and
		/// the servers are connected instead, except in Schema mode. The StateChanged completion
		/// then jumps straight to the progress step.
		/// </summary>
		private void PageMigrationOpen_Deselecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (!PageMigrationOpen.MigrationOptions.EditProjectSelected && e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				e.Cancel = true;
				if (WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Schema)
					SetConnection();
			}
		}

		/// <summary>
		/// Runs GetServersDelegate on the wizard control's thread; an exception goes to the
		/// options' DoRaiseException as a connection error.
		/// </summary>
		private bool SetConnection()
		{
			bool Result = true;
			try
			{
				WizardControl.Invoke(WizardArgs.GetServersDelegate);
				Result = true;
			}
			catch (Exception ex)
			{
				WizardArgs.Parameters.Options.DoRaiseException(this, ex, ExceptionTypes.Connection);
			}
			return Result;
		}
		private void PageConnect_Deselecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward && WizardArgs.Parameters.SourceServer == null)
			{
				// The later pages work on the connected source (and target): without them the page is not left.
				e.Cancel = true;
				MessageBox.Show("Choose the source and the target first.");
				return;
			}
			// The logger comes from the source root manager, or is a new CNSPLLogger when the
			// manager has none or the lookup hits null. Attaching the control logger can also
			// fail, which is only reported.
			try
			{
				m_ICNSPLloggerInstance = this.WizardArgs.Parameters.SourceServer.RootManager.PLLogger;
				if (m_ICNSPLloggerInstance == null)
					m_ICNSPLloggerInstance = new CNSPLLogger();
				try
				{
					m_ICNSPLloggerInstance.Logger = WizardArgs.Parameters.Options.ControlLogger;
				}
				catch (NullReferenceException loggerEx)
				{
					NotificationManager.Exception(this, loggerEx);
				}
			}
			catch (NullReferenceException ex)
			{
				m_ICNSPLloggerInstance = new CNSPLLogger();
				NotificationManager.Exception(this, ex);
			}
			// Forward also sets default file names for new projects, moves the commander onto the
			// wizard control and hands the tree to the process.
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				if (!m_ProjectLoaded) SetUpDefaultFileNames();
				AddCommanderTo((Control)WizardControl);
				m_SCProcess.TheTree = SchemaCompareTree;
			}
			// In both directions the project description, the Advanced Options item and the form's
			// connection display are updated.
			Project.ProjectOptions.ProjectDescription = PageConnect.ProjectDescription;
			wizardDocumentForm.AdvOptsVisible = true;
			wizardDocumentForm.SourceConn = WizardArgs.Connect1;
			wizardDocumentForm.TargetConn = WizardArgs.Connect2;
		}

		/// <summary>
		/// Leaving hides Advanced. Going forward syncs the settings to the commander and filter,
		/// then resets the filter string to its default, connects the source and refreshes the list
		/// while the page is blocked; finally unblocks it even on failure.
		/// </summary>
		private void PageOptions_Deselecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			m_btnAdvance.Hide();
			if (e.Direction == Quest.Windows.UI.WizardDirection.Forward)
			{
				SetEqualSettings();
				Commander.SetMapper(WizardArgs.Parameters.SourceServer.RootManager.Mapper, LogicalCommandArgs.Empty);
				Commander.SetPLSettings(PLSettings, UsedBy.ManageMode, LogicalCommandArgs.Empty);
				PageFilter.FilterComponent.SetFilter(OptionsValue.MigrateData, PageOptions.GetAnOptionsValue(OptionsValue.MigrateData));
				PageFilter.FilterComponent.SetFilter(OptionsValue.MigrateStatistics, PageOptions.GetAnOptionsValue(OptionsValue.MigrateStatistics));
				PageFilter.FilterComponent.SetFilter(OptionsValue.RunStatistics, PageOptions.GetAnOptionsValue(OptionsValue.RunStatistics));
				PageFilter.FilterComponent.SetFilter(OptionsValue.MigrateObjects, PageOptions.GetAnOptionsValue(OptionsValue.MigrateObjects));
				PageFilter.FilterComponent.SetFilter(OptionsValue.IsReserveData, PageOptions.GetAnOptionsValue(OptionsValue.IsReserveData));
				normalcursor = PageOptions.SetBlockState();
				try
				{
					PageFilter.FilterComponent.Filter.FilterComponentPL.FilterString =
						PageFilter.FilterComponent.Filter.FilterComponentPL.DefaultFilterString;
					WizardArgs.Parameters.SourceServer.Connection.Connect();
					PageFilter.FilterComponent.Filter.FilterComponentPL.RefreshList();
				}
				finally
				{
					PageOptions.SetUnBlockState(normalcursor);
				}
			}
		}
		/// <summary>
		/// Runs on the options page's Selected event and restores the cursor saved when the filter
		/// page was blocked.
		/// </summary>
		private void PageOptions_Selecting(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			PageOptions.Parameters = WizardArgs.Parameters;
			PageFilter.SetUnBlockState(normalcursor);
		}
		/// <summary>
		/// Runs when the connection parameters change. In Schema mode the mapping page gets the
		/// source root manager. Next is disabled, and both servers are connected on a
		/// BackgroundWorker; Next comes back only when the completion handler's filter setup
		/// succeeds.
		/// </summary>
		private void Parameters_StateChanged(object sender, WizardEventArgs args)
		{
			if (WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Schema && WizardArgs.Parameters.SourceServer != null)
			{
				PageMapping.ApplyParameters(WizardArgs.Parameters.SourceServer.RootManager);
			}
			WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, false);
			var bw = new BackgroundWorker();
			bw.DoWork += bwStateChanged_DoWork;
			bw.RunWorkerCompleted += bwStateChanged_RunWorkerCompleted;
			bw.RunWorkerAsync();
		}
		/// <summary>
		/// Ends parent loading and keeps Back off for an opened project. It stops on a worker
		/// error; otherwise it sets up the filter, forcing defaults in DDL compare mode. For an
		/// opened project run without editing, a successful setup jumps straight to the progress
		/// step with InProgress set.
		/// </summary>
		private void bwStateChanged_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.PageConnect.DualConnect.ParentsLoading = false;
			if (this.MigrationMode == MigrationModeInd.OpenProject)
			{
				this.WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Back, false);
			}
			if (e.Error != null) return;
			if (SetUpFilter(this.MigrationMode == MigrationModeInd.CompareDDLToLiveObjects))
			{
				if (MigrationMode == MigrationModeInd.OpenProject && !PageMigrationOpen.MigrationOptions.EditProjectSelected)
				{
					string sStep = "StepMigrationProgress";
					WizardControl.InProgress = true;
					try
					{
						WizardControl.SelectStep(sStep);
						WizardControl.ShowStep(sStep);
						wizardDocumentForm.AdvOptsVisible = true;
						wizardDocumentForm.SourceConn = WizardArgs.Connect1;
						wizardDocumentForm.TargetConn = WizardArgs.Connect2;
					}
					finally
					{
						WizardControl.InProgress = false;
					}
				}
				SetLinkLog();
				WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, true);
			}
		}

		/// <summary>
		/// Shows the DB2 root manager's load log as link text, for example "120 objects loaded, no
		/// errors, 2 warnings", and keeps the full log in Tag for PageConnect_OpenLogLink; without
		/// a log the text is empty.
		/// </summary>
		private void SetLinkLog()
		{
			var loadLog = (WizardArgs.Parameters.SourceServer.RootManager as DorleRia.Schema.DB2.DBModel.CNS2RootManager).LoadLog;
			if(loadLog != null)
			{
				PageConnect.LinkLog.Text = String.Format("{0} objects loaded, {1} errors, {2} warnings",
					loadLog.LoadedCount, loadLog.ErrorsCount > 0 ? loadLog.ErrorsCount.ToString() : "no",
					loadLog.WarningsCount > 0 ? loadLog.WarningsCount.ToString() : "no");
				PageConnect.LinkLog.Tag = loadLog.Text;
			}
			else
			{
				PageConnect.LinkLog.Text = String.Empty;
			}
		}

		/// <summary>
		/// Runs off the UI thread; the filter page does the connection work.
		/// </summary>
		private void bwStateChanged_DoWork(object sender, DoWorkEventArgs e)
		{
			PageFilter.Connect2Servers();
		}
		/// <summary>
		/// Prepares the source filter after both servers are connected; returns true on success and
		/// false when not connected or on error. A new project or a forced default loads the filter
		/// by MigrationMode: Entry applies the default filter, while the object and object-list
		/// modes preselect the passed-in IDs and reset dependency, statistics, data and structure
		/// choices to their defaults. A loaded project uses its saved filter, or stores the current
		/// one, and makes its choices the defaults.
		/// </summary>
		private bool SetUpFilter(bool bForseDefault)
		{
			bool bRes = false;
			if (WizardArgs.Parameters.Connected)
			{
				try
				{
					// A source of UDB_ZOS with a target of UDB_LUW, or the reverse, ORs to the
					// compared value, and the pair is rejected before any filter work.
					if ((WizardArgs.Parameters.SourceServer.DBType
						| WizardArgs.Parameters.TargetServer.DBType) == (SystemInd.UDB_ZOS | SystemInd.UDB_LUW))
					{
						bShowException = true;
						string src = WizardArgs.Parameters.SourceServer.DBType.ToString();
						string trg = WizardArgs.Parameters.TargetServer.DBType.ToString();
						throw new Exception(
							String.Format(Resources.ExceptionServersNotCompatible, WizardArgs.Parameters.SourceServer,
								src, WizardArgs.Parameters.TargetServer, trg));
					}
					if (PageFilter.FilterComponent.Filter != null)
					{
						PageFilter.FilterComponent.Filter.FilterComponentPL.Init();
						// A source set again (the connect page sets both sides at each pick) comes with a filter of
						// its own, which is set up as on the first pass.
						if (PageFilter.FilterComponent.Filter.FilterComponentPL != WizardArgs.Parameters.SourceServer.RootManager.FilterComponent)
							m_NeedLoadFilter = true;
					}
					if (!m_ProjectLoaded || bForseDefault)
					{
						if (m_NeedLoadFilter || bForseDefault)
						{
							PageFilter.FilterComponent.Init(WizardArgs.Parameters.SourceServer.RootManager.FilterComponent);
							var FP = PageFilter.FilterComponent.Filter.FilterComponentPL;
							switch (MigrationMode)
							{
								case MigrationModeInd.Entry:
									PageFilter.FilterComponent.ShowHintText = true;
									FP.ApplyDefaultFilter();
									break;
								case MigrationModeInd.MigrateObjectLists:
								case MigrationModeInd.MigrateObjects:
								case MigrationModeInd.CompareObjectLists:
								case MigrationModeInd.CompareObjects:
								case MigrationModeInd.CompareDDLToLiveObjects:
									// With no passed-in IDs every query is selected.
									if (PageOptions.Parameters.PluginOptions.MigratedIDCollection.Count == 0)
										WizardArgs.Parameters.SourceServer.RootManager.
														  		 FilterComponent.SelectAllQueries();
									var plugin = WizardArgs.Parameters.PluginOptions;
									// The hint text shows only when fewer than two IDs were
									// passed.
									PageFilter.FilterComponent.ShowHintText = plugin.MigratedIDCollection.Count < 2;
									FP.DependenciesKind = FP.DefaultDependenciesKind;
									FP.IncludeStatistic = FP.DefaultIncludeStatistic;
									FP.MigrateData = FP.DefaultMigrateData;
									FP.MigrateStructure = FP.DefaultMigrateStructure;
									FP.ApplyCriteria(plugin.MigratedIDCollection.ToList(), plugin.DisplayNames);
									break;
								default:
									PageFilter.FilterComponent.ShowHintText = true;
									FP.ApplyDefaultFilter();
									break;
							}
							m_NeedLoadFilter = false;
						}
					}
					else
					{
						if (m_NeedLoadFilter)
						{
							if (Project.Filter != null)
							{
								WizardArgs.Parameters.SourceServer.RootManager.FilterComponent = Project.Filter;
								PageFilter.FilterComponent.ShowHintText = false;
							}
							else
							{
								Project.Filter = WizardArgs.Parameters.SourceServer.RootManager.FilterComponent;
							}
							PageFilter.FilterComponent.Init(WizardArgs.Parameters.SourceServer.RootManager.FilterComponent);
							m_NeedLoadFilter = false;
							var FP = WizardArgs.Parameters.SourceServer.RootManager.FilterComponent;
							FP.DefaultDependenciesKind = FP.DependenciesKind;
							FP.DefaultIncludeStatistic = FP.IncludeStatistic;
							FP.DefaultMigrateData = FP.MigrateData;
							FP.DefaultMigrateStructure = FP.MigrateStructure;
						}
					}
					// For the object-driven modes and OpenProject, the row criteria become the
					// default filter string. Except for an opened project, the selected items are
					// then replaced by the passed-in IDs.
					PageFilter.FilterComponent.RestoreClause(bForseDefault);
					if (MigrationMode == MigrationModeInd.MigrateObjects ||
						MigrationMode == MigrationModeInd.CompareObjectLists ||
						MigrationMode == MigrationModeInd.MigrateObjectLists ||
						MigrationMode == MigrationModeInd.CompareObjects ||
						MigrationMode == MigrationModeInd.CompareDDLToLiveObjects ||
						MigrationMode == MigrationModeInd.OpenProject)
					{
						if (PageFilter.FilterComponent.Filter.RowCriteria != null)
						{
							PageFilter.FilterComponent.Filter.FilterComponentPL.DefaultFilterString =
									PageFilter.FilterComponent.Filter.RowCriteria.ToString();
						}
						if (MigrationMode != MigrationModeInd.OpenProject)
						{
							PageFilter.FilterComponent.Filter.FilterComponentPL.SelectedItems =
										new List<NodeId>();
							if (WizardArgs.Parameters.PluginOptions.MigratedIDCollection != null)
								PageFilter.FilterComponent.Filter.FilterComponentPL.SelectedItems.AddRange(WizardArgs.Parameters.PluginOptions.MigratedIDCollection);
						}
					}
					bRes = true;
				}
				catch (Exception ex)
				{
					// On failure the wizard returns to the connection step with Next disabled, and
					// an opened project switches to editing. The first incompatible-pair error
					// shows a message box and sets bShowException to null; after that, errors go
					// to DoRaiseException. A later incompatible pair sets it to true again, but
					// with bFlagMessage cleared neither branch runs. Errors while bShowException
					// is still false show a plain message box.
					if (MigrationMode == MigrationModeInd.OpenProject)
						PageMigrationOpen.MigrationOptions.EditProjectSelected = true;
					WizardControl.SelectStep("StepConnectivity");
					WizardControl.ShowStep("StepConnectivity");
					WizardControl.SetButtonEnabled(Quest.Windows.UI.WizardButtonType.Next, false);
					if (bShowException == true || bShowException == null)
					{
						if (bShowException == true && bFlagMessage)
						{
							bShowException = null;
							bFlagMessage = false;
							MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else if (bShowException == null)
							WizardArgs.Parameters.Options.DoRaiseException(this, ex, ExceptionTypes.Connection);
					}
					else
						MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return bRes;
		}
		/// <summary>
		/// Brings the document form back when the wizard is hidden. A finished run outside Schema
		/// mode selects the report step first, and Migration mode also hides the top panel.
		/// WizardForm_Shown is attached only while ShowDocumentForm runs, so only an activation
		/// during that call makes Next the default and focused button.
		/// </summary>
		public void ShowWizard()
		{
			if (!((WizardControlSC)WizardControl).Visible)
			{
				if (Processing == ProcessingModeInd.Finished && WizardArgs.Parameters.UsedBy.ManageMode != ManageModeInd.Schema)
				{
					SelectFinishPage();
					if (UsedBy.ManageMode == ManageModeInd.Migration)
					{
						PageMigrationFinish.TopBanner = null;
						WizardControl.HideTopPanel();
					}
				}
				wizardDocumentForm.Activated += WizardForm_Shown;
				wizardDocumentForm.ShowDocumentForm();
				wizardDocumentForm.Activated -= WizardForm_Shown;
			}
		}
		void WizardForm_Shown(object sender, EventArgs e)
		{
			WizardControl.SetDefaultButton(Quest.Windows.UI.WizardButtonType.Next);
			WizardControl.SetFocus(Quest.Windows.UI.WizardButtonType.Next);
		}

		/// <summary>
		/// Stops a running command and closes its command manager, clears PL settings outside Entry
		/// mode, marks the run Finished and deinitializes the process. It then resets state
		/// handlers, disconnects both servers, and disposes the snapshot of the target's root
		/// manager, or the source's when there is no target.
		/// </summary>
		public void Cancel()
		{
			if (Processing == ProcessingModeInd.Processing)
			{
				Commander.CancelCurrentCommand();
				Commander.CloseCurrentCmdManager();
			}
			if (MigrationMode != MigrationModeInd.Entry)
			{
				WizardArgs.Parameters.Options.PLSettings = null;
			}
			Processing = ProcessingModeInd.Finished;
			m_SCProcess.DeInitialize();
			CNSParameters MP = WizardArgs.Parameters;
			MP.ResetStateChanged();
			if (MP.SourceServer != null) MP.SourceServer.Connection.Disconnect();
			if (MP.TargetServer != null) MP.TargetServer.Connection.Disconnect();
			var iBaseNode = MP.TargetServer?? MP.SourceServer;
			if (iBaseNode != null)
			{
				var rootManager = iBaseNode.RootManager;
				var snapshot = rootManager.Snapshot;
				if (snapshot != null) snapshot.Dispose();
			}
		}
		/// <summary>
		/// Disposes the wizard controls, pages and options.
		/// </summary>
		public void Dispose()
		{
			if (m_SCProcess != null) m_SCProcess.Dispose();
			if (wizardControl != null) wizardControl.Dispose();
			if (saveProjectControl != null) saveProjectControl.Dispose();
			if (advancedOptionsControl != null) advancedOptionsControl.Dispose();
			if (m_QFrm != null) m_QFrm.Dispose();
			// Pages held in non-public instance fields of a WizardBaseSC type are found by
			// reflection, disposed unless already disposed, and their fields cleared unless
			// readonly.
			FieldInfo[] fields = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (FieldInfo fi in fields)
				if (typeof(WizardBaseSC).IsAssignableFrom(fi.FieldType))
				{
					WizardBaseSC page = fi.GetValue(this) as WizardBaseSC;
					if (page != null)
					{
						if (!page.IsDisposed)
							page.Dispose();
						if (!fi.IsInitOnly)
							fi.SetValue(this, null);
					}
				}
			// The options are disposed only when they implement IDisposable.
			if ((wizardArgs != null) && (wizardArgs.Parameters != null) && (wizardArgs.Parameters.Options is IDisposable))
				((IDisposable)wizardArgs.Parameters.Options).Dispose();
			// The finish page is checked with IsDisposed again, so a page already disposed above
			// is not disposed twice.
			if (m_PageMigrationFinish != null && !m_PageMigrationFinish.IsDisposed)
				m_PageMigrationFinish.Dispose();
			wizardDocumentForm.Dispose();
		}
		#region Logging
		private ICNSPLLogger m_ICNSPLloggerInstance = null;
		/// <summary>
		/// Creates a CNSPLLogger on first use when PageConnect_Deselecting set none, so logging
		/// calls always get an instance.
		/// </summary>
		public ICNSPLLogger ICNSPLLoggerInstance
		{
			get
			{
				if (m_ICNSPLloggerInstance == null)
				{
					m_ICNSPLloggerInstance = new CNSPLLogger();
				}
				return m_ICNSPLloggerInstance;
			}
		}
		#endregion Logging
		public WhoUseIt UsedBy
		{
			get
			{
				return this.WizardArgs.Parameters.UsedBy;
			}
		}
		/// <summary>
		/// PrepareFinishPage calls this with the sync script wrapped in EventArgsAdv; the Tag
		/// afterwards decides the script parts of the summary.
		/// </summary>
		public EventHandlerAdv ReformatScript;

		/// <summary>
		/// Handed to the source root manager in OnProcessFinished just before a script is executed.
		/// </summary>
		private ICNSExecuteScriptInToad m_ExecuteScriptInToad;
		public ICNSExecuteScriptInToad ExecuteScriptInToad
		{
			get { return this.m_ExecuteScriptInToad; }
			set { this.m_ExecuteScriptInToad = value; }
		}

		/// <summary>
		/// Read when the process is created and when the connect page is left forward.
		/// </summary>
		public TreeControl Tree
		{
			get { return SchemaCompareTree; }
			set { SchemaCompareTree = value; }
		}

		private bool IsMigrateMode
		{
			get { return WizardArgs.Parameters.UsedBy.ManageMode == ManageModeInd.Migration; }
		}

		private WizardDocumentForm wizardDocumentForm;

		#region staticMethods

		/// <summary>
		/// True when any command-line argument equals /DB2TEST=ON, ignoring case. It is read on
		/// each use and turns on test snapshots, the test path and a taller wizard.
		/// </summary>
		public static bool Db2TestAllowed
		{
			get
			{
				return Environment.GetCommandLineArgs().Any(s => String.Equals(s, "/DB2TEST=ON", StringComparison.OrdinalIgnoreCase));
			}
		}
		#endregion
	}
}
