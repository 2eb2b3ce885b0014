/*
 * An empty user control: its constructor builds only a component container and sets font-based
 * scaling, and Dispose releases that container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.SA.RemoteUser {
    public class RemoteUserAddControl : BaseUserControl {
        private System.ComponentModel.IContainer components;

        public RemoteUserAddControl() {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // The container is released only on explicit disposal, not from the finalizer path.
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
