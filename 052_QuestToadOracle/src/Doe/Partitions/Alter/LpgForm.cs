/*
 * Provides a general OK/Cancel dialog that hosts one LivePropertyGrid. The two-argument
 * constructor sets the window caption and the object shown in the grid, and each button only sets
 * DialogResult.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class LpgForm : BaseDialogForm
    {
        private IContainer components;
        private SimpleButton buttonCancel;
        private SimpleButton buttonOK;
        private LivePropertyGrid Lpg;

        /// <summary>
        /// Leaves the grid empty and keeps the caption from the resources.
        /// </summary>
        public LpgForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The capture text becomes the window title, replacing the caption from the resources.
        /// </summary>
        public LpgForm(Object lpgSelectedObject, string capture)
        {
            InitializeComponent();
            Text = capture;
            Lpg.SelectedObject = lpgSelectedObject;
        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it, so no explicit Close
        /// call is needed here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LpgForm));
            buttonCancel = new SimpleButton();
            buttonOK = new SimpleButton();
            Lpg = new LivePropertyGrid();
            SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            helpTopicProvider.SetHelpFile(buttonCancel, "");
            helpTopicProvider.SetHelpTopic(buttonCancel, "");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(buttonOK, "buttonOK");
            helpTopicProvider.SetHelpFile(buttonOK, "");
            helpTopicProvider.SetHelpTopic(buttonOK, "");
            buttonOK.Name = "buttonOK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // Lpg
            // 
            resources.ApplyResources(Lpg, "Lpg");
            helpTopicProvider.SetHelpFile(Lpg, "");
            helpTopicProvider.SetHelpTopic(Lpg, "");
            Lpg.LineColor = SystemColors.ScrollBar;
            Lpg.Name = "Lpg";
            Lpg.PropertySort = PropertySort.NoSort;
            Lpg.ToolbarVisible = false;
            // 
            // LpgForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(Lpg);
            FormBorderStyle = FormBorderStyle.Sizable;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "LpgForm";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            ResumeLayout(false);
        }
    }
}
