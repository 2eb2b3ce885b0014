using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class BaseUserControlWithConnection : BaseUserControl
    {

        private IConnection connection = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public BaseUserControlWithConnection()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// A null assignment does not clear the connection. It falls back to
        /// Global.CurrentConnection, so the getter returns null only if that is also null or the
        /// setter was never called.
        /// </summary>
        public virtual IConnection Connection
        {
            get { return connection; }
            set
            {
                if (value != null)
                {
                    connection = value;
                }
                else
                {
                    // This local shadows the field, which is why the next line needs "this." to
                    // store the value.
                    Toad.Db.IConnection connection = Quest.Toad.Util.Global.CurrentConnection;
                    this.connection = connection;
                }
            }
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
