/*
 * Edits the document path, output file, suffix and overwrite flag of the current
 * DataVisualizationActivity. LoadActivityValues copies the activity's values into the controls.
 * Each change handler writes one property back through UpdateActivity, using the property
 * descriptor of that name. UpdateValidationErrors sorts validation errors by PropertyName and
 * attaches them to the matching control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Compiler;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;

using Quest.Toad.Automation;
using Quest.Toad.Controls;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// Entry Control for the Data Visualization Activity 
    /// </summary>
    public partial class DataVisualizationEntryControl : BaseEntryControl
    {
        #region Private fields

        /// <summary>
        /// True only while LoadActivityValues runs. Only the checkbox handler reads it.
        /// </summary>
        private bool loading = false;
        #endregion Private fields

        #region Public constructors

        /// <summary> 
        /// Default constructor.
        /// </summary>
        public DataVisualizationEntryControl()
        {
            InitializeComponent();
            // The document editor is focused first because it is the first field in the form.
            this.beDataVisualizationDoc.Focus();            
        }
        #endregion Public constructors

        #region Public member methods

        /// <summary>
        /// Refreshes the control's display when the activity properties change.
        /// </summary>
        public override void LoadActivityValues()
        {
            loading = true;

            // The handler is detached before Text is set so that loading a value does not write it
            // straight back through UpdateActivity. Removing a freshly created delegate works
            // because delegates compare equal when they have the same target and method.
            beDataVisualizationDoc.EditValueChanged -= new System.EventHandler(beDataVisualizationDoc_EditValueChanged);
            beDataVisualizationDoc.Text = beDataVisualizationDoc.ToolTip = ((DataVisualizationActivity)CurrentActivity).VisualizationDocument;
            beDataVisualizationDoc.EditValueChanged += new System.EventHandler(beDataVisualizationDoc_EditValueChanged);

            beOutputFile.EditValueChanged -= new EventHandler(beOutputFile_EditValueChanged);
            beOutputFile.Text = beOutputFile.ToolTip = ((DataVisualizationActivity)CurrentActivity).ResultFileName;
            beOutputFile.EditValueChanged += new EventHandler(beOutputFile_EditValueChanged);

            // The suffix control is given the activity itself rather than a value, and its
            // SuffixChanged handler is not detached here.
            cmbsSuffix.Activity = CurrentActivity;
            
            chkOverwrite.CheckedChanged -= new EventHandler(chkOverwrite_CheckedChanged);
            // Setting Checked with the handler detached, and with loading set, keeps the load from
            // reaching UpdateActivity.
            chkOverwrite.Checked = ((DataVisualizationActivity)CurrentActivity).Overwrite;
            chkOverwrite.CheckedChanged += new EventHandler(chkOverwrite_CheckedChanged);

            loading = false;
        }
        #endregion Public member methods

        #region Event handling methods

        private void beDataVisualizationDoc_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // GetVisualizationDocument returns the current path when the dialog is cancelled, so
            // the text is left alone. A new path sets Text, which raises EditValueChanged and
            // updates the activity.
            string path = VisualizationDocumentPropertyEditor.GetVisualizationDocument(beDataVisualizationDoc.Text);
            if (!beDataVisualizationDoc.Text.Equals(path))
            {
                beDataVisualizationDoc.Text = beDataVisualizationDoc.ToolTip = path;
            }
        }

        private void beDataVisualizationDoc_EditValueChanged(object sender, EventArgs e)
        {
            // The activity is written only when UpdateTextEditControl, given the editor and the
            // activity's current value, returns true.
            if (UpdateTextEditControl(beDataVisualizationDoc, ((DataVisualizationActivity)CurrentActivity).VisualizationDocument))
            {
                UpdateActivity(GetPropertyDescriptor("VisualizationDocument"), beDataVisualizationDoc.Text);
                if (AutomationSettings.Instance.UseProjectManager)
                {
                    // When the project manager setting is on, each accepted document path is also
                    // added to the project manager.
                    SelectFileEditor.AddToProjectManager(beDataVisualizationDoc.Text);
                }
            }
        }

        private void beOutputFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The file picker receives the activity and the ResultFileName descriptor. As with the
            // document, the text only changes when a different path comes back.
            string path = SelectFileEditor.GetFile(CurrentActivity, GetPropertyDescriptor("ResultFileName"), beOutputFile.Text);
            if (!beOutputFile.Text.Equals(path))
            {
                beOutputFile.Text = beOutputFile.ToolTip = path;
            }
        }

        private void beOutputFile_EditValueChanged(object sender, EventArgs e)
        {
            if (UpdateTextEditControl(beOutputFile, ((DataVisualizationActivity)CurrentActivity).ResultFileName))
            {
                UpdateActivity(GetPropertyDescriptor("ResultFileName"), beOutputFile.Text);
            }
        }

        private void cmbsSuffix_SuffixChanged(object sender, EventArgs e)
        {
            UpdateActivity(GetPropertyDescriptor("Suffix"), cmbsSuffix.Suffix);
        }
        
        private void chkOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                // The handler is detached during the update, so a CheckedChanged raised while the
                // activity changes does not re-enter it.
                chkOverwrite.CheckedChanged -= new EventHandler(chkOverwrite_CheckedChanged);
                UpdateActivity(GetPropertyDescriptor("Overwrite"), chkOverwrite.Checked);
                chkOverwrite.CheckedChanged += new EventHandler(chkOverwrite_CheckedChanged);
            }
        }
        #endregion Event handling methods

        #region Overriden methods from BaseEntryControl

        /// <summary>
        /// Show validation errors
        /// </summary>
        /// <param name="errors"></param>
        public override void UpdateValidationErrors(ValidationErrorCollection errors)
        {
            List<string> errs = new List<string>();
            List<string> outFileErrs = new List<string>();
            List<string> suffErrs = new List<string>();
            // Errors whose PropertyName matches none of the three cases are dropped.
            foreach (ValidationError error in errors)
            {
                switch (error.PropertyName)
                {
                    case "VisualizationDocument":
                        errs.Add(error.ErrorText);
                        break;
                    case "ResultFileName":
                        outFileErrs.Add(error.ErrorText);
                        break;
                    case "Suffix":
                        suffErrs.Add(error.ErrorText);
                        break;
                    default:
                        break;
                }
            }

            // Each of the three controls gets its list, even when that list is empty.
            SetControlErrors(errs, beDataVisualizationDoc);
            SetControlErrors(outFileErrs, beOutputFile);
            SetControlErrors(suffErrs, cmbsSuffix);
        }
        #endregion
    } // class
} // namespace
