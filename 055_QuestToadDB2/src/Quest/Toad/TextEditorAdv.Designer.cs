namespace Quest.Toad
{
    partial class TextEditorAdv
    {

        private void InitializeComponent()
        {
            this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
			this.fProperties.Name = "fProperties";
			this.Properties.Name = "fProperties";
			this.Size = new System.Drawing.Size(75, 22);
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();

        }
    }

}
