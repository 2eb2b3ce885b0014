namespace DorleRia.General.UI.Filter
{
	partial class FilterStringForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterStringForm));
            this.txtFilterString = new System.Windows.Forms.TextBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.chkToUpperCase = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txtFilterString
            // 
            resources.ApplyResources(this.txtFilterString, "txtFilterString");
            this.txtFilterString.Name = "txtFilterString";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // chkToUpperCase
            // 
            resources.ApplyResources(this.chkToUpperCase, "chkToUpperCase");
            this.chkToUpperCase.Checked = true;
            this.chkToUpperCase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkToUpperCase.Name = "chkToUpperCase";
            this.toolTip1.SetToolTip(this.chkToUpperCase, resources.GetString("chkToUpperCase.ToolTip"));
            this.chkToUpperCase.UseVisualStyleBackColor = true;
            // 
            // FilterStringForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chkToUpperCase);
            this.Controls.Add(this.txtFilterString);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FilterStringForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
