/*
 * Handles parts of the publishing wizard dialog: bind-variable preprocessing for a publishing
 * action, moving to the container and steps selection page, checking container names against
 * existing object names, collecting already published objects, and disposal.
 * PreprocessBindVariables fills the action's BindVariables and DerivedSql from its SQL. It returns
 * false after showing a message when the helper reports conflicting or multi-parameter bind
 * variables. When the overwrite box is unchecked, the grid handlers compare container names with
 * the items of cbeObjectName. The Apply button is enabled or disabled by page navigation, the
 * warning label and editor validation.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Util.Extensions;
using Quest.FastData;
using Quest.Toad.CloudDB.DOM;
using Quest.Toad.CloudDB.ManagedQP5;
using Quest.Toad.CloudDB.ODBC;
using Quest.Toad.CloudDB.SQLEditor.IntelliSense;
using Quest.Toad.CloudDB.SQLEditor.LocalDB;
using Quest.Toad.CloudDB.SQLEditor.Tree;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Trl.Publishing;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.Common;
using Quest.Toad.Db;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Localization;
using Quest.Toad.Publishing;
using Quest.Toad.Publishing.Forms;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.CloudDB.Publishing
{
    public partial class PublishingWizardAero : Quest.Toad.Gui.BaseDialogForm, IPublishingWizard
    {
        /// <summary>
        /// Returns true when preprocessing finishes or the SQL is null or empty. It returns false
        /// only after catching one of the two helper exceptions, which it shows to the user first.
        /// Any other exception reaches the caller.
        /// </summary>
        private static bool PreprocessBindVariables(
            PublishingAction action,
            IConnection connection,
            IConnection originalConnection,
            string sql,
            IDataParameter[] predefinedParameters = null)
        {
            try
            {
                Logger.DebugStart("PreprocessBindVariables", "");
                if (!string.IsNullOrEmpty(sql))
                {
                    // Bind variables are loaded only for a CloudDBConnection. For any other
                    // connection type, action.BindVariables keeps its previous value.
                    CloudDBConnection cloudConn = connection as CloudDBConnection;
                    if (cloudConn != null)
                    {
                        if (predefinedParameters != null)
                        {
                            //We have received predefined parameters from user; use them
                            action.BindVariables = PublishingHelper.LoadBindVariables(cloudConn, originalConnection, 
                                                                                sql, false, predefinedParameters);
                        }
                        else
                        {
                            //We are going to prompt the user for parameter values so, to facilitate reused of values
                            //across different publish action of a session, we will collect the parameters from the SQL
                            action.BindVariables = PublishingHelper.LoadBindVariables(cloudConn, originalConnection,
                                                                                sql, true, null);
                        }
                    }
                    // This check depends only on originalConnection, not on the test above.
                    // DerivedSql is set, with the apply-parameters hint removed, only when
                    // originalConnection is a CloudDBConnection; otherwise it is left unchanged.
                    if (originalConnection is CloudDBConnection)
                    {
                        action.DerivedSql = PublishingHelper.RemoveApplyParametersHint((CloudDBConnection)originalConnection, sql);
                    }
                }

                // Reached only on the success path, so a caught exception leaves the debug start
                // without a matching end entry.
                Logger.DebugEnd("PreprocessBindVariables", "");
            }
            catch (PublishingHelper.BindVarsConflictException e)
            {
                // A conflict is shown with the error icon and a multi-parameter case with the
                // warning icon; both make the caller stop.
                ConfirmationForm.Show(SystemIcons.Error, e.Message);
                return false;
            }
            catch (PublishingHelper.BindVarsMultiParamException e)
            {
                ConfirmationForm.Show(SystemIcons.Warning, e.Message);
                return false;
            }

            return true;
        }



        #region Publishing

        private void linkPublishDetail_LinkClicked(object sender, EventArgs e)
        {
            wizardControlPublish.SelectedPage = wizardPagePublishConainers;
            wizardControlPublish.Text = Global.GetString("Select Containers to Publish");
            // The grid is rebound to ContainersList only when its data source is missing, is not a
            // BindingList<DimContainer>, or is an empty one. A non-empty list therefore stays in
            // place with its edits when this link is clicked again.
            if (gridControlContainersPublish.DataSource == null || gridControlContainersPublish.DataSource.GetType() != typeof(BindingList<DimContainer>)
            || ((BindingList<DimContainer>)gridControlContainersPublish.DataSource).Count < 1)
            {
                gridControlContainersPublish.DataSource = ContainersList;
                //Now, show containers only, hide columns : Select, Parameters
                if (containersGridView.Columns.Count > 0)
                {
                    containersGridView.Columns[0].Visible = false;
                    containersGridView.Columns[4].Visible = false;
                }
            }
            // Apply stays disabled while the object warning label shows any text.
            if (!lblObjectWarning.Text.Equals(string.Empty))
            {
                btnApply.Enabled = false;
            }
            else
            {
                btnApply.Enabled = true;
            }
            // Runs validation on the grid's active cell editor, if any, so its value is checked on
            // arrival at this page.
            containersGridView.ValidateEditor();
        }


        #endregion



        #region  Post publish

        private void btnSelectSteps_Click(object sender, EventArgs e)
        {
            SelectSteps();
        }


        private void linkEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SelectSteps();
        }

        private void linkClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearSteps(true);
        }

        /// <summary>
        /// Shared by the Select Steps button and the Edit link. Unlike the publish-detail link, it
        /// never rebinds the containers grid and always enables Apply.
        /// </summary>
        private void SelectSteps()
        {
            wizardControlPublish.SelectedPage = wizardPagePublishConainers;
            wizardControlPublish.Text = Global.GetString("Select Steps to Publish");
            btnApply.Enabled = true;
        }

        #endregion
        #region GridControlContainers

        /// <summary>
        /// Acts only when overwrite is unchecked. The new name is cleaned, then rejected with an
        /// error text if it exactly matches an item in cbeObjectName. Apply is enabled or disabled
        /// to match the result.
        /// </summary>
        private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            if (!chkOverwrite.Checked)
            {
                // The cleaned value is written back into e.Value, so both the duplicate check and
                // the stored cell use the name without special characters.
                e.Value = RemoveSpecialChars(e.Value.ToString());
                bool isReserved = false;
                if (cbeObjectName.Properties.Items.IndexOf(e.Value.ToString()) > -1)
                {
                    isReserved = true;
                    e.ErrorText = "This name already exists";
                    e.Valid = false;
                }
                if (!isReserved)
                {
                    btnApply.Enabled = true;
                }
                else
                {
                    btnApply.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Paints an error icon on a name cell only when overwrite is unchecked, the row's column 1
        /// value (cast to bool) is true, and the name already exists in cbeObjectName.
        /// </summary>
        private void containersGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (!chkOverwrite.Checked)
            {
                if (e.Column.FieldName.Equals("name"))
                {
                    if ((bool)containersGridView.GetRowCellValue(e.RowHandle, containersGridView.Columns[1]))
                    {
                        if (cbeObjectName.Properties.Items.IndexOf(e.CellValue.ToString()) > -1)
                        {
                            e.Cell.ViewInfo.ErrorIconText = "This name already exists!";
                            e.Cell.ViewInfo.ShowErrorIcon = true;
                            e.Cell.ViewInfo.FillBackground = true;
                            e.Cell.ViewInfo.ErrorIcon = Global.ImageList.Images[330];
                            // Recalculates the cell's view info so the icon and background changes
                            // set above apply to this paint.
                            e.Cell.ViewInfo.CalcViewInfo(e.Graphics);
                        }
                    }
                }
            }
        }

        #endregion GridView


        #region Load Objects

        /// <summary>
        /// Load only the ids, names, final names and types of all objects 
        /// </summary>
        private void LoadAllObjectsWhenNotInput()
        {
            Logger.DebugStart("LoadAllObjectsWhenNotInput", "");
            // Results can be null when filtering failed in GetAllPublishedObjectInfo; they are
            // passed on as they are.
            IEnumerable<FastRow> results = GetAllPublishedObjectInfo();
            var objectNames = GetObjectNames(results);
            SetObjectNamesOnUI(objectNames);
            Logger.DebugEnd("LoadAllObjectsWhenNotInput", "");
        }


        private IEnumerable<FastRow> GetAllPublishedObjectInfo()
        {
            // The all-objects Trl is created once and cached in allobjectsInfoTrl. The publish
            // session variable is set only before that first creation.
            if (allobjectsInfoTrl == null)
            {
                PublishingHelper.SetPublishSessionVariable(publishingConnection, true, null);
                allobjectsInfoTrl = RALLEREXAllObjectInfoTrl.CreateAllobjectInfoTrl(publishingConnection);
            }

            List<string> types = new List<string>();
            // Non-package actions match the four dataset-like types. Packages match only the
            // single string from GetObjectTypeString.
            if (publishingAction.ObjectType != ObjectType.PACKAGE)
            {
                types.AddRange(new[] { "DATASET", "VIEW", "SNAPSHOT", "DIMENSIONDATASET" });
            }
            else
            {
                types.Add(GetObjectTypeString());
            }

            //Find from results
            IEnumerable<FastRow> objectsArray = null;
            try
            {
                // With a folder, rows must have a folder_id whose boxed int equals
                // FolderIdentifier; for example, FolderIdentifier 7 keeps only rows whose
                // folder_id is 7. Without a folder, only rows whose folder_id is null or DBNull
                // are kept. Both branches drop rows with an empty FinalName and compare types
                // case-insensitively.
                if (publishingAction.FolderIdentifier != null)
                {
                    objectsArray = (allobjectsInfoTrl.Data as FastTable).Rows.Where(o => o["object_type"].ToString().In(types, StringComparison.InvariantCultureIgnoreCase) && o["folder_id"] != null
                                                                                    && (o["folder_id"] as int?) == publishingAction.FolderIdentifier
                                                                                    && !string.IsNullOrEmpty(o["FinalName"].ToString()));
                }
                else
                {
                    objectsArray = (allobjectsInfoTrl.Data as FastTable).Rows.Where(o => o["object_type"].ToString().In(types, StringComparison.InvariantCultureIgnoreCase) && (o["folder_id"] == null || o["folder_id"] is DBNull)
                                                                                    && !string.IsNullOrEmpty(o["FinalName"].ToString()));
                }
            }
            catch (Exception st)
            {
                // On failure only the message is logged, and null is returned instead of an empty
                // sequence.
                DebugLogging.Debug("PublishingWizardAero.GetAllPublishedObjectInfo: ", st.Message);
            }

            return objectsArray;
        }


        #endregion

        /// <summary>
        /// Designer components are disposed only when disposing is true and they exist. The base
        /// dialog is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
