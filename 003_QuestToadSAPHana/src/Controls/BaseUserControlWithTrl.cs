/*
 * Base user control that stores an ITrl and a connection, exposed through virtual properties for
 * derived controls, and disposes its designer component container along with itself.
 */
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Controls;

namespace Quest.Toad.SAPHana.Controls
{
    public class BaseUserControlWithTrl : BaseUserControl
    {
        private ITrl trl = null;
        private IConnection connection = null;
        private System.ComponentModel.IContainer components = null;

        public BaseUserControlWithTrl() 
        {
            InitializeComponent();
        }

        public virtual ITrl Trl
        {
            set
            {
                // A null assignment is ignored, so once a value is set, this property can't clear
                // it; the field stays null only until the first non-null value arrives.
                if(value == null)
                {
                    return;
                }

                this.trl = value;
            }
            get 
            {
                return this.trl;
            }
        }

        public virtual IConnection Connetion 
        {
            // Unlike Trl, any value, including null, is stored exactly as given.
            set 
            {
                this.connection = value;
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
            // The container is released only on the explicit dispose path, not during
            // finalization.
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
