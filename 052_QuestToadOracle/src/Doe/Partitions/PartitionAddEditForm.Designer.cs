using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Gui;

namespace Quest.Toad.Oracle.Doe.Partitions
{
    public sealed class PartitionAddEditForm : BaseDialogForm
    {
        AttrPartitionRecord _partitionRecord = null;

        public PartitionAddEditForm()
        {
            InitializeComponent();
        }

        public void ShowForm(AttrPartitionRecord partitionRecord)
        {
            _partitionRecord = partitionRecord;
            this.partitionControl.ActivateControl(_partitionRecord); 
            ShowDialog();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
          var blnError = false;
          var errorMessage = string.Empty;
          var partitionWithError = string.Empty;
          blnError = _partitionRecord.FindSubpartitionWithError(out errorMessage, out partitionWithError);
          if (blnError)
          {
            Quest.Toad.Gui.Confirmations.ConfirmationForm.Show (Gui.Confirmations.ConfirmationButtons.OK,"Error", partitionWithError);
            return;
          }

            _partitionRecord.PartitionName = this.partitionControl.PartitionName;
            _partitionRecord.UpperBound = this.partitionControl.UpperBound; 
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        public string UpperBound
        {
          get
          {
              return this.partitionControl.UpperBound;
          }
        }

      
        


        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionAddEditForm));
            this.partitionControl = new Quest.Toad.Oracle.Doe.Partitions.PartitionAddEditControl();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // partitionControl
            // 
          
            resources.ApplyResources(this.partitionControl, "partitionControl");
            this.helpTopicProvider.SetHelpFile(this.partitionControl, "partitions.chm");
            this.helpTopicProvider.SetHelpTopic(this.partitionControl, "providing_partition_details.htm");
            this.partitionControl.Name = "partitionControl";
            // 
            // buttonOK
            // 
         
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.helpTopicProvider.SetHelpFile(this.buttonOK, "partitions.chm");
            this.helpTopicProvider.SetHelpTopic(this.buttonOK, "providing_partition_details.htm");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.helpTopicProvider.SetHelpFile(this.buttonCancel, "partitions.chm");
            this.helpTopicProvider.SetHelpTopic(this.buttonCancel, "providing_partition_details.htm");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // PartitionAddEditForm
            // 
           
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.partitionControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpTopicProvider.SetHelpFile(this, "partitions.chm");
            this.helpTopicProvider.SetHelpTopic(this, "providing_partition_details.htm");
            this.Name = "PartitionAddEditForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

        }
        #endregion


        #region Fields

        internal System.ComponentModel.IContainer components;
        internal PartitionAddEditControl partitionControl;
        internal DevExpress.XtraEditors.SimpleButton buttonOK;
        internal DevExpress.XtraEditors.SimpleButton buttonCancel;

        #endregion

    }
}
