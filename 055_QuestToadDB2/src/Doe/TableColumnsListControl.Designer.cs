using System.Windows.Forms;

using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe 
{
    public sealed partial class TableColumnsListControl  
    {
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableColumnsListControl));
            this.lbTableCols = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbTableCols
            // 
            resources.ApplyResources(this.lbTableCols, "lbTableCols");
            this.helpTopicProvider.SetHelpFile(this.lbTableCols, "");
            this.helpTopicProvider.SetHelpTopic(this.lbTableCols, "");
            this.lbTableCols.Name = "lbTableCols";
            // 
            // TableColumnsListControl
            // 
            this.Controls.Add(this.lbTableCols);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableColumnsListControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
		}
		#endregion

        private System.Windows.Forms.ListBox lbTableCols;
    }
}
