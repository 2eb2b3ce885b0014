using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    /// <summary>
    /// This adds nothing to BaseUserControlWithConnection except its own designer container, which
    /// Dispose releases before calling the base.
    /// </summary>
    public class BaseWizardPageInnerControl : BaseUserControlWithConnection
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public BaseWizardPageInnerControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
