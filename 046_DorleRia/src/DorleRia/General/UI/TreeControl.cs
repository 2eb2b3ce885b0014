/*
 * Wraps a SyncTreeView that fills the whole user control, exposes it through Tree, and adds bulk
 * check and uncheck operations over its top-level nodes. An environment object handed in through
 * SetInstance is held and returned by GetInstance without being read here. PostInitializeComponent
 * forwards to the tree so that call can come after designer setup.
 */
namespace DorleRia.General.UI
{
    using System.ComponentModel;
    using DorleRia.General.SysInterfaces;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for TreeControl.
    /// </summary>
    public class TreeControl : DorleRia.General.UI.Base.UCBaseDC, System.ComponentModel.ISupportInitialize, ICNSInstantiated
    {
        private object m_oEnvironment;

        private System.ComponentModel.IContainer components;

        private SyncTreeView stvControl;

        public TreeControl()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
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
            this.stvControl = new SyncTreeView();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stvControl)).BeginInit();
            // 
            // stvControl
            // 
            this.stvControl.AssemblyLevel = 2;
            this.stvControl.Callback = null;
            this.stvControl.CheckBoxImages = null;
            this.stvControl.CheckLock = 0;
            this.stvControl.Dock = DockStyle.Fill;
            this.stvControl.Icons = null;
            this.stvControl.ImageIndex = -1;
            this.stvControl.Location = new System.Drawing.Point(0, 0);
            this.stvControl.Name = "stvControl";
            this.stvControl.RecollectImageDelegate = null;
            this.stvControl.SelectedImageIndex = -1;
            this.stvControl.Size = new System.Drawing.Size(264, 288);
            this.stvControl.TabIndex = 0;
            //
            // TreeControl
            //
            this.Controls.Add(this.stvControl);
            this.Name = "TreeControl";
            this.Size = new System.Drawing.Size(264, 288);
            ((System.ComponentModel.ISupportInitialize)(this.stvControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Empty virtual ISupportInitialize members that subclasses may override; the designer's
        /// BeginInit and EndInit calls do nothing here.
        /// </summary>
        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        public void PostInitializeComponent()
        {
            this.stvControl.PostInitializeComponent();
        }

        public object GetInstance()
        {
            return this.m_oEnvironment;
        }

        public void SetInstance(object oEnvironment)
        {
            this.m_oEnvironment = oEnvironment;
        }

        public SyncTreeView Tree
        {
            get 
            {
                return this.stvControl;
            }
        }

        public void CheckAll()
        {
            // CheckLock is raised for the whole loop and lowered in finally, so it returns to its
            // prior value even when SetChecked throws. Because it is a counter, nested calls keep
            // it raised until the outermost one ends.
            this.Tree.CheckLock++;
            try
            {
                foreach (SyncTreeNode cPNode in this.Tree.Nodes)
                {
                    CheckStateAdv currentState = this.Tree.GetChecked(cPNode);
                    // Only top-level nodes are visited. Nodes already Checked are skipped, and
                    // Mixed nodes are left as they are, so a partly checked branch keeps its
                    // state.
                    if (currentState != CheckStateAdv.Checked && currentState != CheckStateAdv.Mixed)
                    {
                        this.Tree.SetChecked(cPNode, CheckStateAdv.Checked);
                    }
                }
            }
            finally
            {
                this.Tree.CheckLock--;
            }
        }

        public void UncheckAll()
        {
            this.Tree.CheckLock++;
            try
            {
                foreach (SyncTreeNode cPNode in this.Tree.Nodes)
                {
                    CheckStateAdv currentState = this.Tree.GetChecked(cPNode);
                    // Mirrors CheckAll: Unchecked and Mixed nodes are left alone, and every other
                    // top-level node is set to Unchecked.
                    if (currentState != CheckStateAdv.Unchecked && currentState != CheckStateAdv.Mixed)
                    {
                        this.Tree.SetChecked(cPNode, CheckStateAdv.Unchecked);
                    }
                }
            }
            finally
            {
                this.Tree.CheckLock--;
            }
        }
    }
}
