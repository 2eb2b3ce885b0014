/*
 * Dependency view for SAP HANA that keeps the base dependency control's behaviour. It changes only
 * how the popup menu is filled: every existing link is cleared before the base class adds its
 * items.
 */
using DevExpress.XtraBars;
using Quest.Toad.TreeList;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Dov
{
    public class SAPHanaDependencyControl : Quest.Toad.Dov.DependencyControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates the components container that Dispose later disposes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        public SAPHanaDependencyControl()
        {
            InitializeComponent();
        }

        protected override void PopulateMenu(PopupMenu menu, ToadTreeList list)
        {
            // Clearing the links first means the base class fills an empty menu, so items from an
            // earlier call are not kept.
            menu.ClearLinks();

            base.PopulateMenu(menu, list);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
