/*
 * Specializes the dependency view by emptying the popup menu before the base class populates it,
 * and owns a component container that Dispose releases.
 */
namespace Quest.Toad.SAP.Dov {
    #region using

    using System.Windows.Forms;
    using Toad.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Db;
    using Quest.Toad.TreeList;
    using Quest.Toad.Dov;
    using DevExpress.XtraBars;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.StyleFormatConditions;
    using DevExpress.XtraTreeList;

    #endregion

    public class SybaseDependencyControl : DependencyControl{

        private System.ComponentModel.IContainer components;

        #region public
        public SybaseDependencyControl()
            : base() {
            InitializeComponent();
        }
        /// <summary>
        /// ClearLinks runs first so links from an earlier call don't remain alongside whatever the
        /// base method adds.
        /// </summary>
        protected override void PopulateMenu(PopupMenu menu, ToadTreeList list) {
            menu.ClearLinks();
            base.PopulateMenu(menu, list);
        }
        #endregion

        /// <summary>
        /// The container is disposed only on explicit disposal, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
