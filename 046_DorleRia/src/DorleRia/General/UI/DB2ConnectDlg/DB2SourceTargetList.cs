/*
 * Shows source schemas and target schemas in two list boxes placed side by side, each under a
 * caption. UpdateSourceTargetList fills the lists and captions from a ConnectedSchemas object. A
 * selection change in either list raises the single SelectedSchemaChanged event, and subscribers
 * then read SourceItem and TargetItem to learn the current pair. ScriptedSchemas is a separate
 * holder for a schema name and a checked flag. It raises CheckChanged only when the flag actually
 * changes value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DorleRia.General.UI.Base;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI.DB2ConnectDlg
{
    /// <summary>
    /// Summary description for DB2SourceTargetList.
    /// </summary>
    public class DB2SourceTargetList : UCBaseDC
    {
        private System.Windows.Forms.Panel pnlSourceTarget;
        private System.Windows.Forms.Panel pnlSource;
        private DevExpress.XtraEditors.ListBoxControl lbcSource;
        private System.Windows.Forms.Panel pnlSourceLbl;
        private System.Windows.Forms.Panel pnlTarget;
        private System.Windows.Forms.Panel pnlTargetLbl;
        private DevExpress.XtraEditors.ListBoxControl lbcTarget;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblTarget;
        private System.ComponentModel.IContainer components;

        public DB2SourceTargetList()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.pnlSourceTarget = new System.Windows.Forms.Panel();
            this.pnlTarget = new System.Windows.Forms.Panel();
            this.lbcTarget = new DevExpress.XtraEditors.ListBoxControl();
            this.pnlTargetLbl = new System.Windows.Forms.Panel();
            this.lblTarget = new System.Windows.Forms.Label();
            this.pnlSource = new System.Windows.Forms.Panel();
            this.lbcSource = new DevExpress.XtraEditors.ListBoxControl();
            this.pnlSourceLbl = new System.Windows.Forms.Panel();
            this.lblSource = new System.Windows.Forms.Label();
            this.pnlSourceTarget.SuspendLayout();
            this.pnlTarget.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbcTarget)).BeginInit();
            this.pnlTargetLbl.SuspendLayout();
            this.pnlSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbcSource)).BeginInit();
            this.pnlSourceLbl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSourceTarget
            // 
            this.pnlSourceTarget.Controls.Add(this.pnlTarget);
            this.pnlSourceTarget.Controls.Add(this.pnlSource);
            this.pnlSourceTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSourceTarget.Location = new System.Drawing.Point(0, 0);
            this.pnlSourceTarget.Name = "pnlSourceTarget";
            this.pnlSourceTarget.Size = new System.Drawing.Size(392, 384);
            this.pnlSourceTarget.TabIndex = 5;
            this.pnlSourceTarget.SizeChanged += new System.EventHandler(this.pnlSourceTarget_SizeChanged);
            // 
            // pnlTarget
            // 
            this.pnlTarget.Controls.Add(this.lbcTarget);
            this.pnlTarget.Controls.Add(this.pnlTargetLbl);
            this.pnlTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTarget.DockPadding.Left = 5;
            this.pnlTarget.Location = new System.Drawing.Point(192, 0);
            this.pnlTarget.Name = "pnlTarget";
            this.pnlTarget.Size = new System.Drawing.Size(200, 384);
            this.pnlTarget.TabIndex = 9;
            // 
            // lbcTarget
            // 
            this.lbcTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbcTarget.ItemHeight = 15;
            this.lbcTarget.Location = new System.Drawing.Point(5, 24);
            this.lbcTarget.Name = "lbcTarget";
            this.lbcTarget.Size = new System.Drawing.Size(195, 360);
            this.lbcTarget.TabIndex = 4;
            this.lbcTarget.SelectedIndexChanged += new System.EventHandler(this.lbcTarget_SelectedIndexChanged);
            // 
            // pnlTargetLbl
            // 
            this.pnlTargetLbl.Controls.Add(this.lblTarget);
            this.pnlTargetLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTargetLbl.Location = new System.Drawing.Point(5, 0);
            this.pnlTargetLbl.Name = "pnlTargetLbl";
            this.pnlTargetLbl.Size = new System.Drawing.Size(195, 24);
            this.pnlTargetLbl.TabIndex = 3;
            // 
            // lblTarget
            // 
            this.lblTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTarget.Location = new System.Drawing.Point(0, 0);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(195, 24);
            this.lblTarget.TabIndex = 1;
            this.lblTarget.Text = "Target";
            // 
            // pnlSource
            // 
            this.pnlSource.Controls.Add(this.lbcSource);
            this.pnlSource.Controls.Add(this.pnlSourceLbl);
            this.pnlSource.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSource.DockPadding.Right = 5;
            this.pnlSource.Location = new System.Drawing.Point(0, 0);
            this.pnlSource.Name = "pnlSource";
            this.pnlSource.Size = new System.Drawing.Size(192, 384);
            this.pnlSource.TabIndex = 8;
            // 
            // lbcSource
            // 
            this.lbcSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbcSource.ItemHeight = 15;
            this.lbcSource.Location = new System.Drawing.Point(0, 24);
            this.lbcSource.Name = "lbcSource";
            this.lbcSource.Size = new System.Drawing.Size(187, 360);
            this.lbcSource.TabIndex = 3;
            this.lbcSource.SelectedIndexChanged += new System.EventHandler(this.lbcSource_SelectedIndexChanged);
            // 
            // pnlSourceLbl
            // 
            this.pnlSourceLbl.Controls.Add(this.lblSource);
            this.pnlSourceLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSourceLbl.Location = new System.Drawing.Point(0, 0);
            this.pnlSourceLbl.Name = "pnlSourceLbl";
            this.pnlSourceLbl.Size = new System.Drawing.Size(187, 24);
            this.pnlSourceLbl.TabIndex = 2;
            // 
            // lblSource
            // 
            this.lblSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSource.Location = new System.Drawing.Point(0, 0);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(187, 24);
            this.lblSource.TabIndex = 1;
            this.lblSource.Text = "Source";
            // 
            // DB2SourceTargetList
            // 
            this.Controls.Add(this.pnlSourceTarget);
            this.Name = "DB2SourceTargetList";
            this.Size = new System.Drawing.Size(392, 384);
            this.pnlSourceTarget.ResumeLayout(false);
            this.pnlTarget.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbcTarget)).EndInit();
            this.pnlTargetLbl.ResumeLayout(false);
            this.pnlSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbcSource)).EndInit();
            this.pnlSourceLbl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Source and target are located in two list boxes placed side by side.
        /// Since the 2 list boxes have the same size, all changes to the panel size should aways
        /// be reflected on the panels that contain source and target.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlSourceTarget_SizeChanged(object sender, System.EventArgs e)
        {
            // pnlSource is docked Left and pnlTarget is docked Fill, so setting only the source
            // width splits the space. With integer division a width of 393 gives 196 to the source
            // and the remaining 197 to the target.
            pnlSource.Width = this.Width / 2;
        }

        /// <summary>
        /// Both lists raise the same event with empty arguments, so a subscriber cannot tell which
        /// side changed. It has to read both SourceItem and TargetItem.
        /// </summary>
        private void lbcSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnSelectedSchemaChanged();
        }

        private void lbcTarget_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            OnSelectedSchemaChanged();
        }
        #endregion
        #region Event Invokation
        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void OnSelectedSchemaChanged()
        {
            if (SelectedSchemaChanged != null)
                SelectedSchemaChanged(this, new EventArgsAdv());
        }
        #endregion

        /// <summary>
        /// Public property of SourceItem. Return the name of the selected source item.
        /// </summary>
        public string SourceItem
        {
            get
            {
                // SelectedIndex is -1 when nothing is selected. In that case an empty string is
                // returned, never null.
                if (lbcSource.SelectedIndex != -1)
                    return lbcSource.SelectedItem.ToString();
                else
                    return "";
            }
        }

        /// <summary>
        /// Public property of TargetItem. Return the name of the selected target item.
        /// </summary>
        public string TargetItem
        {
            get
            {
                if (lbcTarget.SelectedIndex != -1)
                    return lbcTarget.SelectedItem.ToString();
                else
                    return "";
            }

        }

        /// <summary>
        /// With isMainMode true, both lists and their captions are replaced on every call. With
        /// isMainMode false, a list is filled only while it is empty, so lists that are already
        /// loaded keep their items, selection and caption. Clearing before AddRange keeps a reload
        /// from appending duplicates.
        /// </summary>
        public void UpdateSourceTargetList(ConnectedSchemas schemaItems, Boolean isMainMode)
        {
            if (isMainMode || (!isMainMode && lbcSource.Items.Count == 0))
            {
                lbcSource.Items.Clear();
                lbcSource.Items.AddRange(schemaItems.SourceList);
                lblSource.Text = "Source: " + schemaItems.SourceDescription;
            }
            if (isMainMode || (!isMainMode && lbcTarget.Items.Count == 0))
            {
                lbcTarget.Items.Clear();
                lbcTarget.Items.AddRange(schemaItems.TargetList);
                lblTarget.Text = "Target: " + schemaItems.TargetDescription;
            }
        }

        public event EventHandlerAdv SelectedSchemaChanged;

    }

    /// <summary>
    /// Pairs a schema name with a checked flag that notifies listeners when it flips.
    /// </summary>
    public class ScriptedSchemas
    {
        public ScriptedSchemas()
        {

        }

        private bool m_IsChecked = false;
        public bool IsChecked
        {
            get
            {
                return m_IsChecked;
            }
            set
            {
                // Assigning the current value again does not raise CheckChanged. Only a real
                // false-to-true or true-to-false change notifies.
                if(m_IsChecked != value)
                {
                    m_IsChecked = value;
                    DoCheckChanged();
                }
            }
        }

        private string m_SchemaName;
        /// <summary>
        /// Plain storage; changing the name raises no event.
        /// </summary>
        public string SchemaName
        {
            get
            {
                return m_SchemaName;
            }
            set
            {
                m_SchemaName = value;
            }
        }

        public event EventHandlerAdv CheckChanged;

        /// <summary>
        /// Raises CheckChanged with empty arguments, and only when at least one handler is
        /// attached.
        /// </summary>
        private void DoCheckChanged()
        {
            if(CheckChanged != null)
            {
                EventArgsAdv e = new EventArgsAdv();
                CheckChanged(this, e);
            }
        }
    }
}
