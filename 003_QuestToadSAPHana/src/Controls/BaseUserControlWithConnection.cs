using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Controls
{
    /// <summary>
    /// Derived from BaseUserControl.
    /// Holds the connection used by the control.
    /// </summary>
    public class BaseUserControlWithConnection : Quest.Toad.Controls.BaseUserControl
    {
        private IConnection connection = null;
        private System.ComponentModel.IContainer components = null;

        public BaseUserControlWithConnection() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting null falls back to the global current connection, so the getter returns null
        /// only before any assignment.
        /// </summary>
        public virtual IConnection Connection
        {
            set 
            {

                if (value != null)
                {
                    this.connection = value;
                }
                else
                {
                    this.connection = Global.CurrentConnection;
                }
            }
            get 
            {
                return this.connection;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
