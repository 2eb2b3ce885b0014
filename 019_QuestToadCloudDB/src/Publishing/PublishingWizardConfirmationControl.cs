/*
 * Shows a hyperlink to a trl inside a confirmation dialog and opens that trl when asked. The
 * two-argument constructor stores the trl and sets the link text. Clicking the link sets
 * LinkClicked and closes the hosting form with an OK result. The caller then reads LinkClicked and
 * calls DisplayLink, which opens the stored trl. In the analysts app it goes into an
 * ObjectViewerForm, and otherwise into the RallerexToolWindow. DisplayLink relies on the trl
 * field, so a non-null Trl must have been assigned before it is called.
 */
using Quest.Toad.Controls;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Map;
using Quest.Toad.Util;
using Quest.Toad.Gui;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Publishing
{
    public class PublishingWizardConfirmationControl : BaseUserControl
    {
        private ITrl trl;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEdit;
        private delegate void openLinkDelegate(ITrl trl);

        public ITrl Trl
        {
            // The property has no getter. A null value is ignored, so the previous trl is kept and
            // the link's visibility stays as InitializeComponent left it.
            set 
            {
                if (value != null)
                {
                    this.trl = value;
                    this.hyperLinkEdit.Visible = true;
                }
            }
        }

        /// <summary>
        /// Only the link's OpenLink handler sets this to true. Callers read it after the hosting
        /// dialog has closed to decide whether to call DisplayLink.
        /// </summary>
        public bool LinkClicked { get; set; }

        public PublishingWizardConfirmationControl()
        {
            InitializeComponent();
        }

        public PublishingWizardConfirmationControl(ITrl trl, string linkName)
        {
            InitializeComponent();
            
            // This has to come after InitializeComponent, because the Trl setter writes to
            // hyperLinkEdit, which is only created there.
            Trl = trl;
            this.hyperLinkEdit.Text = linkName;
        }

        private void hyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            LinkClicked = true;

            // FindForm returns null when the control is not hosted in a form. In that case only
            // the flag is set and nothing is closed.
            Form parentForm = this.FindForm();
            if (parentForm != null)
            {
                // The result is set before Close, so whoever shows the form sees OK rather than
                // the default result.
                parentForm.DialogResult = DialogResult.OK;
                parentForm.Close();
            }            
        }

        /// <summary>
        /// In the analysts app, the first open ObjectViewerForm is reused and a new one is created
        /// only when none exists. Otherwise the trl is shown in the RallerexToolWindow.
        /// </summary>
        public void DisplayLink()
        {
            if (MapValidation.IsAnalystsApp())
            {
                bool foundExistingForm = false;
                DocumentForm existingForm = null;

                // The loop visits every document, but the foundExistingForm guard keeps the first
                // ObjectViewerForm it meets. Later matches do not replace it.
                foreach (DocumentForm df in Global.MainForm.Documents)
                {
                    if (df is Quest.Toad.DatabaseBrowser.ObjectViewerForm && !foundExistingForm)
                    {
                        foundExistingForm = true;
                        existingForm = df;
                    }
                }

                // Connection and document notifications are held back while the current connection
                // and the active document change. The finally block resumes them even if a step
                // throws.
                NotificationManager.SuspendConnectionDocumentEvents();
                try
                {
                    // The cast throws InvalidCastException when the trl's connection is an
                    // IConnection that is not a Connection.
                    Global.CurrentConnection = (Connection)trl.Connection;

                    if (!foundExistingForm)
                    {
                        existingForm = new ObjectViewerForm();
                        Global.MainForm.AddDocument(existingForm);
                    }
                    else
                    {
                        Global.MainForm.ActiveDocument = existingForm;
                    }

                    // We need to do this so the current connection can be updated
                    ObjectPaletteControl.ActivePalette.SetActiveTrl(trl);
                }
                finally
                {
                    NotificationManager.ResumeConnectionDocumentEvents();
                }

                // After notifications resume, the palette is given the trl once more, this time
                // through the asynchronous call.
                ObjectPaletteControl.AsyncSetActiveTrl(trl);
            }
            else
            {
                // The true argument is passed to GetToolWin, and the result is cast directly to
                // RallerexToolWindow before the trl is handed over.
                RallerexToolWindow win = (RallerexToolWindow)Global.MainForm.GetToolWin(typeof(RallerexToolWindow), true);
                win.SetActiveTrl(trl);
            }
        }

		#region Windows Form Designer Generated Code

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishingWizardConfirmationControl));
            this.hyperLinkEdit = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // hyperLinkEdit
            // 
            resources.ApplyResources(this.hyperLinkEdit, "hyperLinkEdit");
            this.helpTopicProvider.SetHelpFile(this.hyperLinkEdit, resources.GetString("hyperLinkEdit.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.hyperLinkEdit, resources.GetString("hyperLinkEdit.HelpTopic"));
            this.hyperLinkEdit.Name = "hyperLinkEdit";
            this.hyperLinkEdit.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hyperLinkEdit_OpenLink);
            // 
            // PublishingWizardConfirmationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hyperLinkEdit);
            this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
            this.Name = "PublishingWizardConfirmationControl";
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
