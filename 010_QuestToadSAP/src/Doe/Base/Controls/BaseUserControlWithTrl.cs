using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class BaseUserControlWithTrl : BaseUserControl
    {
      private Quest.Toad.Trl.ITrl trl = null;

      private Quest.Toad.Db.IConnection connection = null;


      /// <summary>
      /// Required designer variable.
      /// </summary>

      private System.ComponentModel.Container components = null;

      public BaseUserControlWithTrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

            /// <summary>
            /// Assigning null is ignored, so once a Trl is set it cannot be cleared through this
            /// property.
            /// </summary>
            public virtual ITrl Trl
            {
                get
                {
                    return this.trl;
                }
                set
                {
                    if (value == null)
                      return;
                    this.trl = value; ;
                }
            }

        /// <summary>
        /// This property is spelled "Connetion". Its backing field is separate from the one in
        /// BaseUserControlWithConnection, and unlike that setter, it stores null as given.
        /// </summary>
        public virtual Quest.Toad.Db.IConnection Connetion
        {
          get { return connection; }
          set { connection = value; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
