/*
 * Configures the publishing wizard's summary page for the chosen publish type and checks whether
 * the target object name is already taken. setSummaryLinksPerPublishType turns the publish-type
 * combo selection, and for artifacts the file type, into publishingAction.ObjectType, tooltip text
 * and which summary links show. SetObjectName cleans an existing name or generates a default one,
 * keeping a GUID as the internal name when script unique IDs are supported.
 * CheckObjectExistanceAndManageRight tests the name against the known names and the server, then
 * calls LoadExistingObjectProperties when overwriting or appending. That method reads the existing
 * object's row, checks manage rights and fills sharing, description and tags. The methods share
 * publishingAction, objectExist, fullyQualifiedObjectExists and objectTrl.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Newtonsoft.Json;
using Quest.FastData;
using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.AppServer.Model;
using Quest.Toad.CloudDB.DOE;
using Quest.Toad.CloudDB.Publishing.AppServer.Model;
using Quest.Toad.CloudDB.Publishing.Grid;
using Quest.Toad.CloudDB.Publishing.ModelLegacy;
using Quest.Toad.CloudDB.Publishing.ScriptAnalyzer;
using Quest.Toad.CloudDB.Restful;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.Data;
using Quest.Toad.DataProvider.DB2.Models;
using Quest.Toad.DataProvider.MSSQL.Models;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Gui;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using TagInterface;

namespace Quest.Toad.CloudDB.Publishing
{
    public partial class PublishingWizardAero : BaseDialogForm, IPublishingWizard
    {
        #region Private Methods

        /// <summary>
        /// Combo index 0 is snapshot, 1 view, 2 dataset, 3 artifact, and 4 or an item whose text is
        /// "Dim DataSet" is a dimension dataset; each branch sets the object type first, then the
        /// tooltip and link visibility.
        /// </summary>
        private void setSummaryLinksPerPublishType()
        {
            // Append and credentials start hidden on every call so a previous selection cannot
            // leave them showing; only the dataset and script branches turn them back on.
            ceAppend.Visible = false;
            lcCredentials.Visible = linkLabelCredentials.Visible = linkLabelCredentials.Enabled = false;

            // Views are read on access, so there is no refresh schedule or indexing, but
            // authentication still applies.
            if (cmbPublishType.SelectedIndex == 1)
            {
                this.publishingAction.ObjectType = ObjectType.VIEW;
                this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("View");
                this.pePublishTypeTooltip.ToolTip = Global.GetString("View data is retrieved when accessing the view.");
                lcRefresh.Visible = linkLabelRefresh.Visible = false;
                lcAuthentication.Visible = linkLabelAuthentication.Visible = true;
                lcIndexing.Visible = linkLabelIndexing.Visible = false;
            } 
            else if (cmbPublishType.SelectedIndex == 2 || cmbPublishType.SelectedIndex == 4 || 
                    (cmbPublishType.SelectedItem != null && cmbPublishType.SelectedItem.ToString().Equals("Dim DataSet")))
            {
                // The append option is offered only for the dataset types, and not at all when
                // HideAppend is set.
                if (! HideAppend)
                {
                    ceAppend.Visible = true;
                }

                // The text check wins over the index, so index 2 with item text "Dim DataSet"
                // still becomes DataSetDims rather than DATASET.
                if (cmbPublishType.SelectedIndex != 4 && ! cmbPublishType.SelectedItem.ToString().Equals("Dim DataSet"))
                {
                    this.publishingAction.ObjectType = ObjectType.DATASET;
                    this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Dataset");
                }
                else
                {
                    this.publishingAction.ObjectType = ObjectType.DataSetDims;
                    this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Dimension DataSet");
                }
                
                // Both dataset kinds share this tooltip text; only the title differs.
                this.pePublishTypeTooltip.ToolTip = Global.GetString("Datasets are static data on the Intelligence Central.");
                lcRefresh.Visible = linkLabelRefresh.Visible = false;
                lcAuthentication.Visible = linkLabelAuthentication.Visible = false;
                // Datasets have no refresh or authentication, and indexing follows
                // HideIndexingOptions.
                lcIndexing.Visible = linkLabelIndexing.Visible = !HideIndexingOptions;
            }
            else if (cmbPublishType.SelectedIndex == 0)
            {
                // Snapshots are the only combo type that shows refresh, authentication and
                // indexing together; the schedule control is set up before the refresh link is
                // shown.
                this.publishingAction.ObjectType = ObjectType.SNAPSHOT;
                this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Snapshot");
                this.pePublishTypeTooltip.ToolTip = Global.GetString("Snapshots are refreshable data tables. The refresh query is stored as part of the object.");
                SetPublishingScheduleControlProperty();
                lcRefresh.Visible = linkLabelRefresh.Visible = true;
                lcAuthentication.Visible = linkLabelAuthentication.Visible = true;
                lcIndexing.Visible = linkLabelIndexing.Visible = true;

            }
            else if (cmbPublishType.SelectedIndex == 3)
            {
                // Artifacts lock the combo so the type cannot change afterwards, and never show
                // the SQL link; the rest depends on the FileType string.
                this.publishingAction.ObjectType = ObjectType.Artifact;
                this.cmbPublishType.Enabled = false;
                lcAuthentication.Visible = linkLabelAuthentication.Visible = true;
                lcIndexing.Visible = linkLabelIndexing.Visible = false;
                lcSQL.Visible = linkLabelSQL.Visible = false;
                switch (publishingAction.FileType)
                {
                    // Generic files hide refresh, the test-run option and the whole authentication
                    // page.
                    case "GENERICFILE":
                        this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Generic File");
                        this.pePublishTypeTooltip.ToolTip = Global.GetString("Any file can be shared via Intelligence Central.");
                        lcRefresh.Visible = linkLabelRefresh.Visible = false;
                        ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                        wizardPageAuthentication.Visible = false;
                        lcAuthentication.Visible = linkLabelAuthentication.Visible = false;
                        break;
                    // Project manager files behave like generic files, and the sharing link's
                    // tooltip says the options apply to every object in the project.
                    case "PROJECTMANAGER":
                        this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Project Manager");
                        this.pePublishTypeTooltip.ToolTip = Global.GetString("A Project Manager file can be shared via Intelligence Central. The Sharing options you select are applied to all objects in the published project.");
                        toolTip.SetToolTip(linkLabelSharing, "The Sharing options you select are applied to all objects in the published project");
                        lcRefresh.Visible = linkLabelRefresh.Visible = false;
                        ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                        wizardPageAuthentication.Visible = false;
                        lcAuthentication.Visible = linkLabelAuthentication.Visible = false;
                        break;
                    // Database connections get the same hidden pages as generic files, with a
                    // sharing tooltip about all connections.
                    case "DBCONNECTION":
                        this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Database Connection");
                        this.pePublishTypeTooltip.ToolTip = Global.GetString("Database Connection can be shared via Intelligence Central. The Sharing options you select are applied to all connections.");
                        toolTip.SetToolTip(linkLabelSharing, "The Sharing options you select are applied to all connections");
                        lcRefresh.Visible = linkLabelRefresh.Visible = false;
                        ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                        wizardPageAuthentication.Visible = false;
                        lcAuthentication.Visible = linkLabelAuthentication.Visible = false;
                        break;
                    // File collections get the same hidden pages, with a sharing tooltip about all
                    // files.
                    case "FILECOLLECTION":
                        this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("File Collection");
                        this.pePublishTypeTooltip.ToolTip = Global.GetString("A collection of files can be shared via Intelligence Central. The Sharing options you select are applied to all files.");
                        toolTip.SetToolTip(linkLabelSharing, "The Sharing options you select are applied to all files");
                        lcRefresh.Visible = linkLabelRefresh.Visible = false;
                        ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                        wizardPageAuthentication.Visible = false;
                        lcAuthentication.Visible = linkLabelAuthentication.Visible = false;
                        break;
                    case "SCRIPT":
                        // publishGenericFile decides whether a script is a schedulable automation
                        // script or just a file inside a project.
                        if (!publishGenericFile)
                        {
                            this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Automation Script");
                            this.pePublishTypeTooltip.ToolTip = Global.GetString("Automation script can be run and scheduled on Intelligence Central.");
                            lcRefresh.Visible = linkLabelRefresh.Visible = true;
                            // Standalone scripts turn the test run on by default and show the
                            // schedule and credential links.
                            ceTestRunScript.Checked = ceTestRunScript.Visible = true;
                            // The credential link is shown or hidden by the result of the
                            // IsTeamServer25 check on the publishing connection.
                            showCredentialLinkLabel(CloudDBConnection.IsTeamServer25(PublishingConnection, true));
                            publishingSnapshotSchedueler1.SetAutomationCaption();
                            SetPublishingScheduleControlProperty();
                            // The refresh and authentication pages are retitled so the shared
                            // pages describe script execution instead of snapshot refresh.
                            wizardPageSnapshotRefresh.Text = Global.GetString("Schedule Automation Script Execution Frequency ");
                            wizardPageAuthentication.Text = Global.GetString("Connection Used in Automation Script");
                            break;
                        }
                        else
                        {
                            // Scripts inside a project cannot be run or scheduled, so refresh,
                            // test run and authentication are all hidden.
                            this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Automation Script");
                            this.pePublishTypeTooltip.ToolTip = Global.GetString("Automation script that is part of Project Manager can be neither run nor scheduled on Intelligence Central.");
                            lcRefresh.Visible = linkLabelRefresh.Visible = false;
                            ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                            lcAuthentication.Visible = linkLabelAuthentication.Visible = false;
                            break;
                        }
                    // Workbooks keep the authentication page visible and only retitle it.
                    case "WORKBOOK":
                        this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Workbook Type");
                        this.pePublishTypeTooltip.ToolTip = Global.GetString("Enter a name for a subfolder that will contain all files related to your Workbook.");
                        lcRefresh.Visible = linkLabelRefresh.Visible = false;
                        ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                        wizardPageAuthentication.Text = Global.GetString("Connection Used in Toad Workbook file.");
                        break;
                    // Any other file type is treated as a general artifact with a retitled
                    // authentication page.
                    default:
                        this.pePublishTypeTooltip.ToolTipTitle = Global.GetString("Toad Artifact");
                        this.pePublishTypeTooltip.ToolTip = Global.GetString("Toad Artifact file can be shared via Intelligence Central.");
                        lcRefresh.Visible = linkLabelRefresh.Visible = false;
                        ceTestRunScript.Checked = ceTestRunScript.Visible = false;
                        wizardPageAuthentication.Text = Global.GetString("Connection Used in Toad Artifact file.");
                        break;
                }

            }

            // This runs after every branch, so ETL steps hide the SQL link whatever type was
            // chosen.
            if (this.publishingAction.ETLSteps != null)
            {
                lcSQL.Visible = linkLabelSQL.Visible = false;
            }
        }

        /// <summary>
        /// Object names are reduced to word characters; for example "Sales Q1-2" becomes
        /// "SalesQ12".
        /// </summary>
        private void SetObjectName()
        {
            if (!string.IsNullOrEmpty(this.publishingAction.ObjectName))
            {
                Guid guid = Guid.Empty;
                // With unique IDs, an ObjectName that parses as a 32-digit hex GUID is the
                // internal identifier, so the display name is the one cleaned and shown.
                if (this.IsSupportScriptUniqueID && Guid.TryParseExact(this.publishingAction.ObjectName, "N", out guid))
                {
                    this.cbeObjectName.Text = this.publishingAction.ObjectDisplayName = Regex.Replace(this.publishingAction.ObjectDisplayName, @"\W", "");
                }
                else
                {
                    this.cbeObjectName.Text = this.publishingAction.ObjectName = Regex.Replace(this.publishingAction.ObjectName, @"\W", "");
                }
            }
            else
            {
                // The default is the enum name plus 1, for example "SNAPSHOT1".
                string objectName = string.Format("{0}1", publishingAction.ObjectType.ToString());
                if (publishingAction.ObjectType == ObjectType.Artifact)
                {
                    // Artifacts use the original file name without extension and with spaces
                    // turned to underscores ("My Report.sql" gives "My_Report"), or the
                    // lower-cased file type plus 1, such as "script1", when there is none.
                    objectName = string.IsNullOrEmpty(publishingAction.OriginalFileName) ?
                        string.Format("{0}1", publishingAction.FileType.ToString().ToLower()) :
                        Path.GetFileNameWithoutExtension(publishingAction.OriginalFileName).Replace(" ", "_");
                }

                if (this.IsSupportScriptUniqueID)
                {
                    // The new internal name uses the "N" format, so a later call recognises it
                    // through the TryParseExact check above.
                    this.publishingAction.ObjectName = Guid.NewGuid().ToString("N");
                    this.publishingAction.ObjectDisplayName = this.cbeObjectName.Text = objectName;
                }
                else
                {
                    this.publishingAction.ObjectName = this.cbeObjectName.Text = objectName;
                }
            }
            // Dimension datasets start with an empty name box, although publishingAction keeps the
            // name set above.
            if (publishingAction.ObjectType.Equals(ObjectType.DataSetDims))
            {
                cbeObjectName.Text = string.Empty;
            }

        }

        /// <summary>
        /// Only automation publishing replaces the row's database_name, which the manage-right
        /// check then reads.
        /// </summary>
        private void SetDatabaseNameFromDB(FastRow row)
        {
            if (row == null)
                return;
            if (!ForAutomation)
                return;
            row["database_name"] = PublishingHelper.GetDatabaseName(publishingConnection, row);
        }

        /// <summary>
        /// Returns the error text to show, empty when the name can be used; hasManageRight stays
        /// true unless an existing object is loaded and the user lacks rights.
        /// </summary>
        private string CheckObjectExistanceAndManageRight(out bool hasManageRight)
        {
            Logger.DebugStart("CheckObjectExistanceAndManageRight", "");

            string errorText = string.Empty;
            // objectExist is reset on each call; it is first set from the combo's known names and,
            // with unique IDs, replaced by the server lookup.
            objectExist = false;
            hasManageRight = true;

            List<string> selectedContainerNames = new List<string>();
            //Program should return error if object exists 
            //unless existing object was selected for overwriting.

            if (string.IsNullOrEmpty(cbeObjectName.Text) && ContainersList.Count == 0)
            {
                // A blank name is an error only when there are no containers, because containers
                // supply their own names.
                errorText = Global.GetString("Name required");
                errorProvider.SetError(cbeObjectName, errorText);
            }
            else if (allobjectsInfoTrl != null)   //look for object among the known object names
            {
                // A combo item counts as a match if it equals the typed name ignoring case, or
                // equals any included container name after lower-casing; typing "Sales" matches an
                // item "SALES".
                var selectedEnumer = cbeObjectName.Properties.Items.GetEnumerator();
                // Container names come from the grid's bound list when the grid is bound,
                // otherwise from ContainersList, and only rows marked Include count.
                if (this.gridControlContainersPublish.DataSource != null)
                {
                    selectedContainerNames = (this.gridControlContainersPublish.DataSource as BindingList<DimContainer>).Where(x => x.Include).Select(x => x.Name.ToLower()).ToList();
                }
                else
                {
                    selectedContainerNames = ContainersList.ToList().Where(x => x.Include).Select(x => x.Name.ToLower()).ToList();
                }

                while (selectedEnumer.MoveNext())
                {
                    if (selectedEnumer.Current.ToString().Equals(cbeObjectName.Text, StringComparison.CurrentCultureIgnoreCase) || selectedContainerNames.Contains(selectedEnumer.Current.ToString().ToLower()))
                    {
                        objectExist = true;
                        break;
                    }
                }
            }

            var destinationSchema = GetDefaultDestinationSchemaWithPublishAction(this.ForAutomation);
            string selectedContainerFolderName = string.Empty;
            // Without a connection, or for dimension datasets, no server check runs and
            // fullyQualifiedObjectExists keeps its previous value.
            if (this.publishingConnection != null && publishingAction.ObjectType != ObjectType.DataSetDims)
            {
                if (publishingAction.IsSupportScriptUniqueID)
                {
                    // The lookup is by display name within the selected folder; the found object's
                    // internal name goes to ExistsObjectName and its folder name into the message
                    // below.
                    var existObject = PublishingHelper.GetArtifactByDisplayName(publishingConnection, publishingAction.FileType, cbeObjectName.Text, GetSeletedFolderIdentifier(publishingAction));
                    fullyQualifiedObjectExists = (null != existObject);
                    publishingAction.ExistsObjectName = fullyQualifiedObjectExists ? existObject.ObjectName : string.Empty;
                    selectedContainerFolderName = fullyQualifiedObjectExists ? existObject.FolderName : string.Empty;
                    this.objectExist = fullyQualifiedObjectExists;
                }
                else
                {
                    // Without unique IDs the server is asked about schema plus object name.
                    fullyQualifiedObjectExists = PublishingHelper.FullyQualifiedObjectExists((Db.Connection)this.publishingConnection, destinationSchema, this.cbeObjectName.Text);
                }
                
            }
            // A server-side match is an error only when neither overwrite nor append is checked.
            if (fullyQualifiedObjectExists && !chkOverwrite.Checked && !ceAppend.Checked)
            {
                if (publishingAction.IsSupportScriptUniqueID)
                {
                    errorText = Global.GetString("{0} already exists in {1}. Overwrite the object, change object name or select another folder.", this.cbeObjectName.Text, selectedContainerFolderName);
                }
                else
                {
                    errorText = Global.GetString("{0}.{1} already exists. Overwrite the object, change object or database name.", destinationSchema, this.cbeObjectName.Text);
                }
            }

            // objectTrl is cleared each call so it is only set when an existing object's
            // properties are loaded.
            objectTrl = null;
            // When a known name matches without overwrite or append, "Object already exists"
            // replaces any more specific message set above.
            if (objectExist)
                if (chkOverwrite.Checked || ceAppend.Checked)
                {
                    // This may replace errorText with the manage-rights message and set
                    // hasManageRight to false.
                    LoadExistingObjectProperties(ref hasManageRight, ref errorText);
                }
                else if (cmbPublishType.SelectedIndex == 2 && ceAppend.Checked)
                    errorText = string.Empty;
                else
                    errorText = Global.GetString("Object already exists");

            Logger.DebugEnd("CheckObjectExistanceAndManageRight", "");
            return errorText;
        }

        /// <summary>
        /// For workbooks the object name is also a subfolder name, so that subfolder's id is used
        /// when the folder control has one tagged with a folder object; otherwise the action's own
        /// folder identifier is returned.
        /// </summary>
        private int? GetSeletedFolderIdentifier(PublishingAction action)
        {
            if (action.ObjectType == ObjectType.Artifact && action.FileType == "WORKBOOK")
            {
                var subFolder = folderControl.GetSubfolder(this.cbeObjectName.Text);
                if (null != subFolder)
                {
                    if (subFolder.Tag is CloudDBFolderTrl node)
                    {
                        return node.FolderId;
                    }
                }
            }
            return action.FolderIdentifier;
        }
        /// <summary>
        /// Uses the first row from GetPublishedObjectInfo; any exception is caught and the method
        /// returns with whatever values were set so far.
        /// </summary>
        private void LoadExistingObjectProperties(ref bool hasManageRight, ref string errorText)
        {
            try
            {
                IEnumerable<FastRow> updatedRows = GetPublishedObjectInfo();
                if (updatedRows.Count() > 0)
                {
                    FastRow row = updatedRows.FirstOrDefault();

                    SetDatabaseNameFromDB(row);
                    // The rights check uses the row's database, object name and type, so
                    // SetDatabaseNameFromDB must run first for automation.
                    hasManageRight = PublishingHelper.CheckUserCanManageForPublish(publishingConnection, row["database_name"].ToString(), row["object_name"].ToString(), row["object_type"].ToString());
                    if (!hasManageRight)
                    {
                        errorText = Global.GetString("You don't have manage rights to overwrite. Please try another name.");
                    }
                    else
                    {
                        // The finish button is disabled before the asynchronous load below starts.
                        EnableFinishButton(false);

                        // Visibility values other than the three cases leave the sharing text
                        // unchanged. For SHARED with shared_with "Sales" and an empty groupname,
                        // "Shared with Sales, " is trimmed to "Shared with Sales".
                        string visibility = row["visibility"].ToString();
                        switch (visibility.ToUpper().Trim())
                        {
                            case "PRIVATE":
                                linkLabelSharing.Text = "Keep private";
                                break;
                            case "PUBLIC":
                                linkLabelSharing.Text = "Shared with everyone";
                                break;
                            case "SHARED":
                                string sharedWith = row["shared_with"].ToString();
                                string masterGrp = row["groupname"].ToString();
                                linkLabelSharing.Text = string.Format("Shared with {0}, {1}", sharedWith, masterGrp).TrimEnd(',', ' ');
                                break;
                        }

                        // The indexing and refresh links stay disabled with placeholder text while
                        // LoadExistingObjectInfoAsync runs.
                        linkLabelIndexing.Enabled = false;
                        linkLabelIndexing.Text = "Loading indexing information ...";
                        linkLabelRefresh.Enabled = false;
                        linkLabelRefresh.Text = "Loading scheduling information ...";

                        // Unrecognised type names fall back to the current publishingAction type.
                        ObjectType objectType = GetObjectType(row["object_type"].ToString().ToUpper());
                        PublishingAction pa = publishingAction;
                        // With containers, the first container's action is used when it has one;
                        // otherwise publishingAction itself is used and its ObjectName is
                        // overwritten with the first container's name.
                        if (ContainersList != null && ContainersList.Count > 0)
                        {
                            if (ContainersList.FirstOrDefault().PublishAction != null)
                            {
                                pa = ContainersList.FirstOrDefault().PublishAction;
                            }
                            pa.ObjectName = ContainersList.FirstOrDefault().Name;
                        }
                        objectTrl = PublishingHelper.GetRallerexObjectTrl(publishingConnection as CloudDBConnection, pa, objectType, GetDefaultDestinationSchemaWithPublishAction(ForAutomation), row);

                        LoadExistingObjectInfoAsync(objectTrl);

                        if (ContainersList != null && ContainersList.Count > 0)
                        {
                            // Each row is matched to the container at the same index by comparing
                            // column 1 to the container name, and its description and
                            // comma-separated tags are copied to that container and its action.
                            for (int i = 0; i < updatedRows.ToList().Count(); i++)
                            {
                                FastRow currentRow = updatedRows.ToList().Where(x => x[1].Equals(ContainersList.ElementAt(i).Name)).FirstOrDefault();
                                ContainersList.ElementAt(i).Description = currentRow["description"].ToString();
                                ContainersList.ElementAt(i).PublishAction.Description = currentRow["description"].ToString();
                                ContainersList.ElementAt(i).PublishAction.Tags = currentRow["tag"].ToString().Split(',');
                            }
                        }
                        else if (chkOverwrite.Checked || ceAppend.Checked)
                        {
                            // Without containers, the description box is filled from the row when
                            // overwriting or appending.
                            memoEditDescription.Text = row["description"].ToString();
                        }
                        // The tag editor shows the object's tags plus any preloaded tags not
                        // already present; for "a,b" with preloaded "b" and "c" it shows a, b, c.
                        tagIt1.ClearAllTags();

                        string objectTags = row["tag"].ToString();
                        string[] objectTagStringArray = objectTags.Split(',');
                        List<string> objectTagsList = new List<string>(objectTagStringArray);
                        if(PreloadedTags != null)
                        {
                            foreach (string tag in PreloadedTags)
                            {
                                if (!objectTagsList.Contains(tag))
                                    objectTagsList.Add(tag);
                            }
                        }
                        tagIt1.AddExistingTags(objectTagsList);
                        // Only the object's own tags are stored on the action, not the preloaded
                        // ones.
                        publishingAction.Tags = objectTagStringArray;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Maps an upper-case type name from the row to the enum; any other name keeps the current
        /// action's type.
        /// </summary>
        private ObjectType GetObjectType(string objectType)
        {
            ObjectType result = publishingAction.ObjectType;
            switch (objectType)
            {
                case "SNAPSHOT":
                    result = ObjectType.SNAPSHOT;
                    break;
                case "VIEW":
                    result = ObjectType.VIEW;
                    break;
                case "DATASET":
                    result = ObjectType.DATASET;
                    break;
            }

            return result;
        }

        
    }

}
#endregion
