/*
 * Decides whether the publishing wizard may finish, and turns the form's settings into publishing
 * actions when Finish is clicked. ValidateFinishButton resets the error marks, checks the
 * connection, credentials, existing objects, destination schema, sharing, authentication and bind
 * variables, and switches Finish on or off through EnableFinishButton. The two checkbox handlers
 * and the Finish handler call it again. When Finish is clicked, either the single publishingAction
 * or each container's PublishAction is filled from the controls and handed to a PublishingEngine.
 * That engine is then either started or stored in EngineToReturn. The static PublishAny shows a
 * source picker and sends the chosen source to PublishObject, PublishGenericFile or
 * PublishSnapshot.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraWizard;
using System.Collections;
using System.Data;
using System.Linq;
using Quest.Common.HtmlHelper;
using Quest.Common.Text;
using Quest.Common.Util.Extensions;
using Quest.Toad.CloudDB.DataSource;
using Quest.Toad.Db;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Controls;
using Quest.Toad.CloudDB.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Query;
using Quest.Toad.Util;
using Quest.Toad.Storage;
using Quest.Toad.GraphMLProvider.Publishing;
using Quest.Toad.CloudDB.Dispatcher;
using System.Threading;
using Quest.Toad.Manager;
using Quest.Toad.Manager.Grid;
using Quest.Toad.CloudDB.Managers.Automation;
using Quest.Toad.Tip;
using Quest.Toad.Workbook;
using Quest.Toad.Util.TornadoGraph;
using Quest.Toad.Util.Enums;
using Quest.Toad.Managers;
using Quest.Toad.Publishing;
using Quest.Toad.CloudDB.Trl.Publishing;
using Quest.Toad.Util.ExternalTables;
using Quest.Toad.Workbook.Constants;
using Quest.Common.ErrorManagement.TrialBanner;
using Quest.Toad.CloudDB;
using Quest.Toad.Settings.User;
using Quest.Toad.DimensionalBrowser.Intelligence;
using Quest.Toad.ThinTopicV1;
using Quest.Toad.CloudDB.Csv;
using Quest.FastData;
using Quest.Toad.Exceptions;
using Quest.Toad.Util.Constants;
using Quest.Toad.CloudDB.Providers;
using Quest.Toad.Util.Toad;
using Quest.Toad.Controls;
using Quest.Toad.Common;
using Quest.Toad.ToadMonitor;
using Quest.Toad.CloudDB.HTTP;
using Quest.Toad.CloudDB.Trl.Automation;
using Quest.Msg.Patrol;
using Quest.Toad.CloudDB.Utils;
using Quest.Common.Core;
using Quest.Toad.Reactive;
using DevExpress.Data.Browsing;
using DevExpress.XtraDataLayout;
using Quest.Toad.CloudDB.Trl.TrialBanner;
using Quest.Toad.ConnMonitor;
using Quest.Toad.Storage.WEB;
using Quest.Toad.CloudDB.Web;
using Quest.Toad.TableSearch;
using Quest.Toad.Gui.UserCredentials;
using Quest.Toad.SimplifyWorkflow;
using Quest.WorkflowInterface;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using Quest.Common.Controls.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.CloudDB.Drawing;
using Quest.Trl.RALLEREX.ThinTopicV1;
using Quest.Toad.Settings;
using DevExpress.Utils.Menu;
using Quest.Toad.Trl.Impl;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.Processing;
using Quest.Toad.Publishing.Grid;
using Quest.FastETL;
using Quest.Toad.Workbook.Controls;
using DevExpress.XtraGrid.Views.Layout;

using static Quest.Toad.CloudDB.Utils.Logger;
using static Quest.Toad.Util.Global;
using static Quest.Toad.CloudDB.Utils.UtilStrings;
using static Quest.Toad.CloudDB.Grid.Helper;
using static Quest.Toad.CloudDB.ThinTopicV1.Helper;
using static Quest.WorkflowInterface.Helper;
using static Quest.Toad.CloudDB.Csv.Helper;

namespace Quest.Toad.CloudDB.Publishing
{
  /// <summary>
  /// Wizard for publishing the results of a select statement
  /// </summary>
  public partial class PublishingWizardAero : BaseDialogForm, IPublishingWizard
  {
    #region Methods

    /// <summary>
    /// Returns the information loaded for the rallerex publsiher publishing wizard
    /// This information is loaded into the allobjectsInfoTrl trl and cached for
    /// use.  Subsiquent calls to the wizard form will use the cache instead of 
    /// loading up the information again.
    /// </summary>
    /// <returns></returns>
    private IEnumerable<FastRow> GetPublishedObjectInfo()
    {
      // allobjectsInfoTrl is built only on the first call and reused afterwards. The publish
      // session variable is set on publishingConnection before the trl is created from that same
      // connection.
      if (allobjectsInfoTrl == null)
      {
        // we need to cache information about the existing rallerex objects so we
        // can check for naming conflics as the user types
        PublishingHelper.SetPublishSessionVariable(publishingConnection, true, null);
        allobjectsInfoTrl = RALLEREXAllObjectInfoTrl.CreateAllobjectInfoTrl(publishingConnection);
      }

      // A generic file is checked only against its own file type from GetObjectTypeString. Every
      // other kind is checked against all four table-like types at once, so a view name can clash
      // with an existing dataset name.
      var types = new List<string>();
      if (publishingAction.ObjectType == ObjectType.GenericFile)
        types.Add(GetObjectTypeString());
      else // dataset table, view, and snapshot
        types.AddRange(new[] { "DATASET", "VIEW", "SNAPSHOT", "DIMENSIONDATASET" });

      // Stays null when ObjectName is empty or when the filtering below throws, so callers get
      // null rather than an empty sequence in both cases.
      IEnumerable<FastRow> info = null;

      // Only filled in the fildering with filter txt
      // So the object from RALLEREX that own tod and dim will not load at the first time loading
      // Then improve the system loading performance
      if (string.IsNullOrEmpty(publishingAction.ObjectName))
        return info;

      // The casts of Data to CachedTrl and FastTable run inside this try. Where is deferred,
      // though, so the row predicates run only when the caller enumerates the result, outside this
      // try.
      try
      {
        // A null FolderIdentifier means the root: only rows whose folder_id is null or DBNull
        // match. Otherwise folder_id must unbox to the same int. Names match as a case-insensitive
        // prefix of FinalName, so a display name "Sales" matches both "sales" and "SalesQ1".
        if (publishingAction.FolderIdentifier == null)
          info = ((FastTable)((CachedTrl)allobjectsInfoTrl).Data).Rows.Where(
              o => o["object_type"].ToString().In(types, StringComparison.InvariantCultureIgnoreCase)
                && (o["folder_id"] == null || o["folder_id"] is DBNull)
                && o["FinalName"].ToString().StartsWith(publishingAction.ObjectDisplayName, StringComparison.InvariantCultureIgnoreCase));
        else
          info = ((FastTable)((CachedTrl)allobjectsInfoTrl).Data).Rows.Where(
              o => o["object_type"].ToString().In(types, StringComparison.InvariantCultureIgnoreCase)
                && o["folder_id"] != null 
                && (o["folder_id"] as int? == publishingAction.FolderIdentifier)
                && o["FinalName"].ToString().StartsWith(publishingAction.ObjectDisplayName, StringComparison.InvariantCultureIgnoreCase));
      }
      catch
      {
      }

      return info;
    }


    /// <summary>
    /// Gets the object type as a string
    /// </summary>
    /// <returns>Object Type</returns>
    private string GetObjectTypeString()
    {
      // Object types not listed below leave the result as an empty string. A generic file returns
      // its FileType rather than a fixed word.
      string type = string.Empty;

      //DATASET, VIEW, SNAPSHOT, GENERICFILE
      if (publishingAction.ObjectType == ObjectType.GenericFile)
        type = publishingAction.FileType;
      else if (publishingAction.ObjectType == ObjectType.Dataset)
        type = "DATASET";
      else if (publishingAction.ObjectType == ObjectType.Snapshot)
        type = "SNAPSHOT";
      else if (publishingAction.ObjectType == ObjectType.View)
        type = "VIEW";
      else if (publishingAction.ObjectType == ObjectType.DimensionalDataset)
        type = "DIMENSIONDATASET";

      return type;
    }

    /// <summary>
    /// The Sharing link also needs objectVisibilityControl1 to be enabled, so passing true does not
    /// by itself enable it.
    /// </summary>
    private void EnableObjectControls(bool enable)
    {
      memoEditDescription.Enabled = enable;
      tagIt1.Enabled = enable;
      linkLabelSharing.Enabled = enable && objectVisibilityControl1.Enabled;
      linkLabelIndexing.Enabled = enable;
      linkLabelAuthentication.Enabled = enable;
      linkLabelRefresh.Enabled = enable;
    }

    /// <summary>
    /// With checkObjectExistance false, the server-side existence check is skipped. The Finish
    /// handler calls it that way. Each run first re-enables the object controls and clears
    /// errorProvider, so the marks are rebuilt from scratch every time.
    /// </summary>
    private void ValidateFinishButton(bool checkObjectExistance = true)
    {
      DebugStart("ValidateFinishButton", "");
      // Commits any cell edit in progress so the values read below include it.
      containersGridView.CloseEditor();
      EnableObjectControls(true);
      errorProvider.Clear();
      // Mview should not allow editing description
      if (publishingAction.ObjectType.Equals(ObjectType.DimensionalDataset))
        memoEditDescription.Enabled = false;

      // The warning label is shown when there is no connection or when connectionWarning holds
      // text. enableCreate below reads its visibility, so this block must come first.
      if ((PublishingConnection == null) ||
          (!string.IsNullOrEmpty(connectionWarning)))
      {
        errorProvider.SetError(btnConnectionProperties, connectionWarning);
        lbConnWarning.Visible = true;
        lbConnWarning.Text = (connectionWarning != null) ? connectionWarning : string.Empty;
      }
      else
      {
        lbConnWarning.Visible = false;
      }

      // Computed once here with false. It is used only by the "data_" schema check further down.
      string destinationSchema = GetDefaultDestinationSchemaWithPublishAction(false);
      bool hasErrors = false;

      // Finish starts as allowed only with a connection name, an object name, no visible
      // connection warning and a live connection.
      var enableCreate =
          !string.IsNullOrEmpty(cbeConnection.Text)
          && (!string.IsNullOrEmpty(cbeObjectName.Text))
          && !lbConnWarning.Visible
          && PublishingConnection != null;

      // Mview is always enable to publish
      if (publishingAction.ObjectType == ObjectType.DimensionalDataset)
      {
        // Dimensional datasets are allowed to finish even with a blank name or a connection
        // warning. The loading check below still overrides this.
        memoEditDescription.Enabled = false;
        enableCreate = true;
      }

      // During the initializeCredentialsList, the wizard should not enable finish button #63710
      if (loading)
        enableCreate = false;

      // This is the only place Finish may be switched on. Every later step can only switch it off
      // again.
      EnableFinishButton(enableCreate);


      // The warning icon first follows the Credentials link's enabled state. The block below then
      // refines it.
      peCredentialsWarning.Visible = linkLabelCredentials.Enabled;

      if (linkLabelCredentials.Enabled)
      {
        // Credentials fail when either the form validation or CredentialsValid is false. The link
        // turns red, shows the summary, and the icon is placed 6 pixels right of the link's right
        // edge. For example, a link at X=100 that is 80 wide puts the icon at X=186.
        if (!publishingCredentialControl1.ValidateForm() || !publishingCredentialControl1.CredentialsValid)
        {
          linkLabelCredentials.LinkColor = Color.Red;
          peCredentialsWarning.Visible = true;
          hasErrors = true;

          linkLabelCredentials.Text = publishingCredentialControl1.GetSummary();
          var linkLabelX = linkLabelCredentials.Location.X + linkLabelCredentials.Size.Width + 6;
          peCredentialsWarning.Location = new Point(linkLabelX, linkLabelCredentials.Location.Y);
        }
        else
        {
          peCredentialsWarning.Visible = false;
          linkLabelCredentials.LinkColor = Color.Blue;
        }
      }

      string schemaName = string.Empty;

      // The datasource names, folder and object name are written into publishingAction before the
      // existence check, so the check sees the current form state.
      PublishingHelper.SetDatasourceNamesToUse(PublishingConnection, publishingAction.Datasources);
      publishingAction.FolderIdentifier = folderControl.SelectedFolderIdent;

      SetObjectNameForPublishGenericFile(publishingAction);

      // Defaults to true so that, when the existence check is skipped, an overwrite is not blocked
      // for missing rights.
      bool userHasManageRights = true;

      if (checkObjectExistance)
      {
        // The returned text doubles as the warning: a non-empty string marks a problem. schemaName
        // is reused from here on as the general message holder for later checks.
        schemaName = lblObjectWarning.Text = CheckObjectExistanceAndManageRight(out userHasManageRights);
        if (!string.IsNullOrEmpty(schemaName))
        {
          lblObjectWarning.Visible = true;
          errorProvider.SetError(cbeObjectName, schemaName);
          hasErrors = true;
        }
      }

      // objectExist is a field not assigned directly in this method. When the check is skipped,
      // the result of an earlier run decides this block.
      if (objectExist)
      {
        // overwrite allows
        if (chkOverwrite.Checked || ceAppend.Checked)
        {
          if (!userHasManageRights)
          {
            // An existing object may be overwritten or appended only with manage rights. Without
            // them, the object controls are locked.
            schemaName = Global.GetString("You don't have manage rights to overwrite. Please try another name.");
            EnableObjectControls(false);
          }
          else
          {
            lblObjectWarning.Visible = false;
          }
        }
        else if (cmbPublishType.SelectedIndex == 2 && ceAppend.Checked)
          lblObjectWarning.Visible = false;
        else
        {
          schemaName = Global.GetString("Object already exists");
          EnableObjectControls(false);
        }

        // schemaName here may still carry the message from the existence check as well as one set
        // in the branches above.
        if (!string.IsNullOrEmpty(schemaName))
        {
          lblObjectWarning.Text = schemaName;
          lblObjectWarning.Visible = true;
          errorProvider.SetError(cbeObjectName, schemaName);
          hasErrors = true;
        }
        else
        {
          lblObjectWarning.Visible = false;
        }
      }

      // Verify the destination schema exists
      var isDestinationSchemaExisted = true;
      // Only destination schemas whose name starts with "data_" are verified, and never for the
      // SCRIPT file type. Any returned row counts as proof that the schema exists. With zero rows,
      // the destination warning is shown and destinationError is set on the schema button.
      if (destinationSchema.StartsWith("data_")
          && publishingAction.FileType != "SCRIPT")
      {
        isDestinationSchemaExisted = false;
        using (var r = PublishingConnection.Query(ConnectionType.MetaData, "SELECT 1 FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = ?", destinationSchema))
          while (r.Read())
          {
            isDestinationSchemaExisted = true;
          }

        lbDestinationWarning.Visible = !isDestinationSchemaExisted;

        if (!isDestinationSchemaExisted)
        {
          errorProvider.SetError(btnDestinationSchema, destinationError);
          hasErrors = true;
        }
      }
      else
        lbDestinationWarning.Visible = false;

      // A visibility of "NONE" means no sharing option was chosen yet, which blocks publishing.
      if (objectVisibilityControl1.VisibilitySetting.Equals("NONE"))
      {
        schemaName = Global.GetString("Please choose sharing options on the Sharing tab before publishing.");
        errorProvider.SetError(linkLabelSharing, schemaName);
        hasErrors = true;
      }

      // Authentication errors are ignored for publish type index 2. InitializeError is shown in
      // preference to the generic message when it has text.
      if (cmbPublishType.SelectedIndex != 2 &&
          publishingAuthenticationControl1.HasErrors)
      {
        if (!string.IsNullOrEmpty(publishingAuthenticationControl1.InitializeError))
          schemaName = publishingAuthenticationControl1.InitializeError;
        else
          schemaName = Global.GetString("Please set required keys on the Authentication tab before publishing.");
        errorProvider.SetError(linkLabelAuthentication, schemaName);
        hasErrors = true;
      }

      // Mview go to finesh directly
      if (publishingAction.ObjectType.Equals(ObjectType.DimensionalDataset) || cmbPublishType.SelectedIndex == 4)
      {
        // Dimensional datasets and publish type index 4 discard every error gathered so far and
        // hide indexing. A non-empty object warning text still keeps Finish off.
        hasErrors = false;
        errorProvider.Clear();
        linkLabelIndexing.Visible = false;
        lcIndexing.Visible = false;
        if (!lblObjectWarning.Text.Equals(string.Empty))
          EnableFinishButton(false);
      }

      if (hasErrors)
      {
        EnableFinishButton(false);
      }

      // Bind variables are checked last and apply on every path, including the dimensional one
      // that cleared the other errors.
      if (!ValidateBindVariables())
      {
        EnableFinishButton(false);
      }

      DebugEnd("ValidateFinishButton", "");
    }

    /// <summary>
    /// Enables the Finish button of Publishing Wizard.
    /// </summary>
    /// <param name="enable">true to enable the button, otherwise false.</param>
    private void EnableFinishButton(bool enable)
    {
      try
      {
        // AllowFinish on welcomeWizardPage changes only when the wizard's third child control is a
        // WizardButton. Any exception, such as too few child controls, is swallowed, leaving
        // Finish as it was.
        if (wizardControlPublish.Controls[2] is WizardButton)
          welcomeWizardPage.AllowFinish = enable;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Handles the CheckedChanged event of the chkOverwrite control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void chkOverwrite_CheckedChanged(object sender, EventArgs e)
    {
      // Ignored while the form is loading. Overwrite and append exclude each other. The append
      // handler is detached while it is unchecked here so its own validation does not run too, and
      // then reattached.
      if (!loading)
      {
        publishingAction.OverwriteObject = chkOverwrite.Checked;

        if (chkOverwrite.Checked)
        {
          ceAppend.CheckedChanged -= ceAppend_CheckedChanged;
          ceAppend.Checked = false;
          ceAppend.CheckedChanged += ceAppend_CheckedChanged;
        }

        ValidateFinishButton(true);
      }
    }

    /// <summary>
    /// Handles the CheckedChanged event of the ceAppend control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void ceAppend_CheckedChanged(object sender, EventArgs e)
    {
      // Unlike the overwrite handler, this one runs during loading as well. It clears
      // OverwriteObject together with the checkbox while the overwrite handler is detached.
      if (ceAppend.Checked)
      {
        chkOverwrite.CheckedChanged -= chkOverwrite_CheckedChanged;
        publishingAction.OverwriteObject = chkOverwrite.Checked = false;
        chkOverwrite.CheckedChanged += chkOverwrite_CheckedChanged;
      }

      ValidateFinishButton(true);
    }

    /// <summary>
    /// Publishing is not supported using: Oracle Direct
    /// </summary>
    /// <param name="connection"></param>
    /// <returns></returns>
    private static bool isPublishingSupported(IConnection connection)
    {
      CloudDBConnection cloudConnection = connection as CloudDBConnection;

      // Returns false after an exclamation dialog when CurrentConnectionOracleDirect reports true.
      // Every other connection returns true.
      if (CurrentConnectionOracleDirect(connection))
      {
        var msg = Global.GetString("Publishing using an Oracle Direct Connection is not supported. Please use an OCI Connection.");

        // error message dialog
        ConfirmationForm.Show(SystemIcons.Exclamation, msg);

        return false;
      }

      return true;
    }

    /// <summary>
    /// Wizard finish click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void wizardControlPublish_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Receives a value only on the workbook path, through CreateWorkbookFolder's out parameter.
      int? workbookFolderId = null;

      // Refreshes the Finish state and error marks without the existence check. It does not cancel
      // the click itself; only the checks below set e.Cancel.
      ValidateFinishButton(false);

      // Verify combo box has new changes of object name if not closed
      containersGridView.CloseEditor();

      // The Busy scope covers folder creation, the action setup and starting the engine.
      using (new Busy())
      {
        if (forWorkbook)
        {
          // When IsTeamServer53 returns false, a workbook is published with FileType
          // "GENERICFILE".
          if (!CloudDBConnection.IsTeamServer53(PublishingConnection, true))
          {
            publishingAction.FileType = "GENERICFILE";
          }

          var created = folderControl.CreateWorkbookFolder(publishingAction.ObjectDisplayName, publishingAction.FolderIdentifier, publishingAction.OverwriteObject, out workbookFolderId);

          // If the workbook folder cannot be created, the click is cancelled so the wizard stays
          // open.
          if (!created)
          {
            e.Cancel = true;
            return;
          }

          // Waits for the workflow engine to finish saving files. It polls every 500 ms and pumps
          // window messages so the UI keeps drawing.
          while (WorkflowEngine.IsFileSaving)
          {
            Thread.Sleep(500);
            Application.DoEvents();
          }
        }

        //Chck security for folder , start
        if (!AbletoPublishToSelectedFolder())
        {
          ConfirmationForm.Show(SystemIcons.Error, Global.GetString("You do not have publish rights to publish to this Secured Folder."));
          e.Cancel = true;
          return;
        }

        // save cache value
        UpdateBindVarsCache();

        // A null list or a list with at most one container uses the single publishingAction. Two
        // or more containers take the per-container path below.
        if (ContainersList == null || ContainersList.Count <= 1)
        {
          if (publishingAction.ObjectType != ObjectType.View)
            publishingAction.IndexingTable = publishingIndexingControl1.NewTableDefinition;

          publishingAction.PublicCanManage = objectVisibilityControl1.CanPublicManage;
          // Enum.Parse throws ArgumentException if the visibility text is not a member name of
          // Visibility.
          publishingAction.ObjectVisibility = (Visibility)Enum.Parse(typeof(Visibility), objectVisibilityControl1.VisibilitySetting);
          publishingAction.UsersCanManage = objectVisibilityControl1.AllSharedUsers;

          // only want the last part of the object name to exist
          SetObjectNameForPublishGenericFile(publishingAction);
          publishingAction.Description = memoEditDescription.Text;
          publishingAction.UserName = publishingCredentialControl1.Username;
          publishingAction.Password = publishingCredentialControl1.Password;
          publishingAction.Domain = publishingCredentialControl1.Domain;
          publishingAction.MaxExecutionTime = publishingCredentialControl1.MaxExecutionTime;
          publishingAction.Tags = tagIt1.ListOfTagsAdded.ToArray(); // these are set on the advance controls tab
          // On the workbook path, the newly created workbook folder replaces the folder picked in
          // the control.
          if (forWorkbook && workbookFolderId.HasValue)
          {
            publishingAction.FolderIdentifier = new int?(workbookFolderId.Value);
          }
          else
          {
            publishingAction.FolderIdentifier = folderControl.SelectedFolderIdent;
          }

          publishingAction.SecuredFolderTrl = folderControl.SelectedFolderTrl;
          publishingAction.UseSecuredFolder = folderControl.SelectedFolderSecured;

          //For the AutomationScript and Story. we need to save the Destination
          publishingAction.DestinationSchema = GetDefaultDestinationSchemaWithPublishAction(ForAutomation);
          publishingAction.OverwriteObject = chkOverwrite.Checked;

          // Only script need to use publish and run script checkbox
          publishingAction.TestRun = !publishGenericFile && ceTestRunScript.Checked;
          publishingAction.EmailNotifications = ceEmailNotifications.Checked;

          publishingAction.EnableScheduling = !publishingSnapshotSchedueler1.DisableAutoScript;
          publishingAction.OneTimeRun = publishingSnapshotSchedueler1.OneTimeRun;
          publishingAction.SchedulingType = publishingSnapshotSchedueler1.SchedulingType;
          publishingAction.SchedulingTimeStart = publishingSnapshotSchedueler1.SchedulingTimeStart;
          publishingAction.SchedulingTimeRefresh = publishingSnapshotSchedueler1.SchedulingTimeRefresh;
          publishingAction.RepetitionValue = publishingSnapshotSchedueler1.RepetitionValue;
          publishingAction.RepetitionTimeUnit = publishingSnapshotSchedueler1.RepetitionTimeUnit;
          publishingAction.DoRefresh = publishingSnapshotSchedueler1.DoRefresh;
          publishingAction.SchedulingTimeEnd = publishingSnapshotSchedueler1.SchedulingEndTimeRefresh;

          // Actions other than generic files with no default schema take the original connection's
          // LastSchema. This is left alone when there is no original connection.
          if (!(publishingAction.ObjectType == ObjectType.GenericFile) && string.IsNullOrEmpty(publishingAction.DefaultSchema) && publishingAction.OriginalConnection != null)
          {
            publishingAction.DefaultSchema = publishingAction.OriginalConnection.LastSchema;
          }

          // A new script is owned by the user of the publishing connection. An existing script
          // keeps its FileOwner.
          if (publishingAction.ObjectType == ObjectType.GenericFile && !IsExisitingScript)
          {
            publishingAction.FileOwner = PublishingConnection.ConnectOptions.UserName;
          }

          if (ReturnEngineOnly)
          {
            // Engines handed back to the caller do not create the dataset table.
            publishingAction.CreateDatasetTable = false; // These publishes go to another location. don't hit disk.
          }

          // A single container without an action of its own receives publishingAction, so both
          // refer to the same action object.
          if (containersList != null && containersList.Count == 1)
          {
            var container = containersList.FirstOrDefault();
            if (container != null && container.PublishAction == null)
            {
              containersList.FirstOrDefault().PublishAction = publishingAction;
            }
          }

          // Returns after the action is filled but before any engine is built.
          // SaveLastConfiguration is skipped as well.
          if (doNotPublish) return;

          // The original schema argument is empty when there is no original connection.
          PublishingEngine engine = new PublishingEngine(new List<PublishingAction> { publishingAction }, publishingAction.OriginalConnection,
              (publishingAction.OriginalConnection == null) ? string.Empty : publishingAction.OriginalConnection.LastSchema, PublishingConnection, false);
          // In Workbook Case
          // Get All Steps which have the Output File and add their Action
          if (forWorkbook)
          {
            // Every workflow step, nested ones included, that is marked Publish, has its output
            // prepared and has at least one available output adds a clone of publishingAction. The
            // clone is retyped as a dataset named from the step and reading the step's selected
            // output. "True" or "False" records whether any were added, for the click-stream
            // event.
            var publish = "False";
            var steps = GetSteps(WorkflowEngine.Workflows.Select(x => x.MainStep));

            foreach (var step in steps)
            {
              if (step.Publish && step.IsOutputPrepared)
              {
                if (step.AvailableOutputs?.Count > 0)
                {
                  // Cloning keeps the shared settings such as visibility, tags and scheduling,
                  // while the fields below are replaced per step.
                  var action = (PublishingAction)publishingAction.Clone();

                  action.ObjectType = ObjectType.Dataset;
                  action.FileType = "DATASET";
                  action.ObjectDisplayName = string.Empty;
                  action.ExistsObjectName = string.Empty;
                  action.ObjectName = PublishingHelper.GetValidRALLEREXObjectName(step.Name);
                  action.DerivedSql = string.Empty;
                  action.TableToUse = step.SelectedOutput;

                  engine.CurrentActions.Add(action);
                  publish = "True";
                }
              }
            }
            ReactiveTool.FeatureClickStreamEvent(DateTime.Now, string.Format("{0}.{1}", "Workbook", "PublishAction"),
              new Dictionary<string, string> { { "WithDatasets", publish } });
          }

          // onFinished is attached before the engine is started or returned, so both paths report
          // completion.
          engine.PublishingDone = onFinished;

          // With ReturnEngineOnly, the engine is not started here. The caller picks it up from
          // EngineToReturn.
          if (ReturnEngineOnly)
          {
            EngineToReturn = engine;
          }
          else
          {
            engine.Start(true);
          }

          SaveLastConfiguration();
        }
        else
        {
          // Each container's name and description are read from the grid row with the same
          // Position. Indexing [0] throws if no such row exists. cbeObjectName ends up showing the
          // last container's name.
          foreach (var container in ContainersList)
          {
            // using the GridView to harvest changes to the containers that the user may have made.
            //   Sadly, this is heavily hard-coded, like the rest of this form!
            if (gridControlContainersPublish.DataSource != null)
            {
              var name = ((BindingList<DimContainer>)gridControlContainersPublish.DataSource).ToList<DimContainer>().
              Where(x => x.Position == container.Position).ToList<DimContainer>()[0].Name;
              cbeObjectName.Text = name;
              container.PublishAction.ObjectName = name;
              var description = ((BindingList<DimContainer>)gridControlContainersPublish.DataSource).ToList<DimContainer>().
                          Where(x => x.Position == container.Position).ToList<DimContainer>()[0].Description;
              container.PublishAction.Description = description;
            }

            // Every container is published as a dataset, whatever its action held before.
            container.PublishAction.ObjectType = ObjectType.Dataset;

            if (container.PublishAction.ObjectType != ObjectType.View)
              container.PublishAction.IndexingTable = publishingIndexingControl1.NewTableDefinition;

            container.PublishAction.PublicCanManage = objectVisibilityControl1.CanPublicManage;
            container.PublishAction.ObjectVisibility = (Visibility)Enum.Parse(typeof(Visibility), objectVisibilityControl1.VisibilitySetting);
            container.PublishAction.UsersCanManage = objectVisibilityControl1.AllSharedUsers;

            // only want the last part of the object name to exist
            SetObjectNameForPublishGenericFile(container.PublishAction);

            container.PublishAction.UserName = publishingCredentialControl1.Username;
            container.PublishAction.Password = publishingCredentialControl1.Password;
            container.PublishAction.Domain = publishingCredentialControl1.Domain;
            container.PublishAction.MaxExecutionTime = publishingCredentialControl1.MaxExecutionTime;
            // The object name taken from the grid above is replaced here by container.Name.
            container.PublishAction.ObjectName = container.Name; // Snapshot name, Dataset name

            container.PublishAction.Tags = tagIt1.ListOfTagsAdded.ToArray(); // these are set on the advance controls tab
            // Containers always use the folder picked in the control, with no workbook override.
            // Their destination schema is computed with false.
            container.PublishAction.FolderIdentifier = folderControl.SelectedFolderIdent;

            //For the AutomationScript and Story. we need to save the Destination
            container.PublishAction.DestinationSchema = GetDefaultDestinationSchemaWithPublishAction(false);
            container.PublishAction.OverwriteObject = chkOverwrite.Checked;

            // Only script need to use publish and run script checkbox
            container.PublishAction.TestRun = !publishGenericFile && ceTestRunScript.Checked;
            container.PublishAction.EmailNotifications = ceEmailNotifications.Checked;

            container.PublishAction.EnableScheduling = !publishingSnapshotSchedueler1.DisableAutoScript;
            container.PublishAction.OneTimeRun = publishingSnapshotSchedueler1.OneTimeRun;
            container.PublishAction.SchedulingType = publishingSnapshotSchedueler1.SchedulingType;
            container.PublishAction.SchedulingTimeStart = publishingSnapshotSchedueler1.SchedulingTimeStart;
            container.PublishAction.SchedulingTimeRefresh = publishingSnapshotSchedueler1.SchedulingTimeRefresh;
            container.PublishAction.RepetitionValue = publishingSnapshotSchedueler1.RepetitionValue;
            container.PublishAction.RepetitionTimeUnit = publishingSnapshotSchedueler1.RepetitionTimeUnit;
            container.PublishAction.DoRefresh = publishingSnapshotSchedueler1.DoRefresh;
            container.PublishAction.SchedulingTimeEnd = publishingSnapshotSchedueler1.SchedulingEndTimeRefresh;
          }

          // Every container gets the last container's Datasources. With three containers, all
          // three use the third one's list.
          containersList.ToList().ForEach(x => x.PublishAction.Datasources = containersList.Last().PublishAction.Datasources);

          // Only containers with Include set are published. The original connection and schema
          // come from the first container whether or not it is included.
          var engine = new PublishingEngine(ContainersList.Where(y => y.Include).Select(x => x.PublishAction).ToList(),
                                            (ContainersList.First().PublishAction.OriginalConnection),
                                              ((ContainersList.First().PublishAction.OriginalConnection == null) ? string.Empty :
                                              ContainersList.First().PublishAction.OriginalConnection.LastSchema), PublishingConnection, false);

          engine.PublishingDone = onFinished;

          if (ReturnEngineOnly)
          {
            EngineToReturn = engine;
          }
          else
          {
            engine.Start(true);
          }
        }

        SaveLastConfiguration();
      }
    }

    /// <summary>
    /// Flattens the step tree in depth-first pre-order into one shared list: each parent comes
    /// before its children. For A with children B (which has child C) and D, the result is A, B, C,
    /// D.
    /// </summary>
    private IEnumerable<IStepWorkflow> GetSteps(IEnumerable<IStepWorkflow> steps, List<IStepWorkflow> list = null)
    {
      if (list == null)
        list = new List<IStepWorkflow>();

      foreach (var step in steps)
      {
        list.Add(step);

        GetSteps(step.ChildSteps, list);
      }

      return list;
    }

    /// <summary>
    /// Publish data for anyseource
    /// </summary>
    public static void PublishAny()
    {
      // The picker dialog is configured for publishing, and its finish button reads "Next".
      var form = new SimplifyWorkflowForm()
      {
        Text = Global.GetString("Publish to Intelligence Central"),
        Title = Global.GetString("Pick a Source to Publish"),
        Summary = Global.GetString("Publish summary"),
        FinishText = Global.GetString("Next"),
        IsPubish = true
      };

      // The dialog is disposed only after routing, so its properties can still be read inside this
      // block.
      using (var dialog = form)
      {
        if (dialog.ShowDialog(Global.MainForm) == DialogResult.OK)
        {
          // TRL type source
          if (dialog.Trl != null)
          {
            // A trl source the dialog marks as unsupported shows an error and stops. Otherwise it
            // goes to PublishObject with no connection.
            if (!dialog.Supported)
            {
              Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Cannot publish"), Global.GetString("The data source cannot be published."));
              return;
            }

            PublishObject(null, dialog.Trl);
          }
          else
          {
            // File type
            if (dialog.PublishFile)
            {
              PublishGenericFile(dialog.FileName, null);
            }
            else
            {
              // DataTable type
              if (dialog.CurrentTable.Columns.Count() > 0)
              {
                PublishSnapshot(dialog.CurrentSQL, dialog.CurrentSchema, dialog.CurrentTable, dialog.Connection, true);
              }
            }
          }
        }

      }
    }

    #endregion

    /// <summary>
    /// Delegates to the five-argument overload with false as the last argument, whereas PublishAny
    /// passes true.
    /// </summary>
    public static bool PublishSnapshot(string sql, string schema, FastTable table, IConnection connection)
    {
      return PublishSnapshot(sql, schema, table, connection, false);
    }
  }
}
