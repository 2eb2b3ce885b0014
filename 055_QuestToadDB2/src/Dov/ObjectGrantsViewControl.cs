/*
 * Grid view of an object's grants. CreateControl reuses the previous control when it is already an
 * ObjectGrantsViewControl and creates a new one otherwise. In both cases it turns off automatic
 * column width and assigns the given Trl.
 */
namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Summary description for ObjectGrantsViewControl.
    /// </summary>
    public sealed class ObjectGrantsViewControl : Quest.Toad.Dov.BaseGridViewControl
    {
        #region Admin Functions
        public ObjectGrantsViewControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }

        #endregion

        #region Cleanup Functions
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {				
                // Detaches the Trl through the base property before the base class disposes.
                this.Trl = null;                
            }
            base.Dispose( disposing );
        }		
		#endregion

		#region Static Functions
		public static System.Windows.Forms.Control CreateControl(Quest.Toad.Trl.ShowTrl trl, System.Windows.Forms.Control oldControl)
		{
			ObjectGrantsViewControl objectGrantsViewControl = oldControl as ObjectGrantsViewControl;

			if (objectGrantsViewControl == null)
				objectGrantsViewControl = new ObjectGrantsViewControl();

			// Applied on every call, so reused controls get the same setting as new ones.
			objectGrantsViewControl.Grid.ColumnAutoWidth = false;
			objectGrantsViewControl.Trl = trl;

			return objectGrantsViewControl;
		}

        public static Quest.Toad.Trl.ITrl CreateChildTrl(Quest.Toad.Trl.ITrl parent, Quest.FastData.FastRow row)
        {
            // Always null, so grant rows have no child Trl to open.
            return null;
        }
		#endregion

		#region Designer Stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectGrantsViewControl));
			this.SuspendLayout();
			// 
			// ObjectGrantsViewControl
			// 
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ObjectGrantsViewControl";
			resources.ApplyResources(this, "$this");
			this.toolTip.SetSuperTip(this, null);
			this.Load += new System.EventHandler(this.ObjectGrantsViewControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ObjectGrantsViewControl_Load(object sender, System.EventArgs e)
		{
			// Hides the not-null indicator once the control loads.
			this.Grid.ShowNotNullIndicator = false;
		}
    }
}
