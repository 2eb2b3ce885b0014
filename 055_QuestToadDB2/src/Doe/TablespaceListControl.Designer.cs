using System;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;

namespace Quest.Toad.DB2.Doe 
{
    public sealed partial class TablespaceListControl  
    {
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TablespaceListControl));
            this.cbTablespace = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbTablespace
            // 
            resources.ApplyResources(this.cbTablespace, "cbTablespace");
            this.cbTablespace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.helpTopicProvider.SetHelpFile(this.cbTablespace, "");
            this.helpTopicProvider.SetHelpTopic(this.cbTablespace, "");
            this.cbTablespace.Name = "cbTablespace";
            this.cbTablespace.Sorted = true;
            this.cbTablespace.SelectedIndexChanged += new System.EventHandler(this.cbTablespace_SelectedIndexChanged);
            // 
            // TablespaceListControl
            // 
            this.Controls.Add(this.cbTablespace);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TablespaceListControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
		}
		#endregion

        private System.Windows.Forms.ComboBox cbTablespace;
    }
}
