/*
 * Hosts a property grid bound to the additional-attributes object of a TableAttributes instance
 * and keeps the grid in step with it. ActivateControl swaps the bound instance and moves the
 * AttributesChanged subscription from the old instance to the new one. Each change event refreshes
 * the grid, and Dispose drops the last subscription.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Table.Common;

namespace Quest.Toad.Oracle.Doe.Table.Additional
{
    /// <summary>
    /// Control that shows the additional table attributes in a property grid.
    /// </summary>
    public sealed class AdditionalAttributesControl : BaseUserControl
    {
        /// <summary>
        /// The most recently activated attributes; the grid shows its TableAttrAdditional and this
        /// control listens to its AttributesChanged event.
        /// </summary>
        private TableAttributes _tableAttrs;

        public AdditionalAttributesControl()
        {
            InitializeComponent();
        }

        public void ActivateControl(TableAttributes tableAttrs)
        {
            // Unsubscribing first stops an earlier table's changes from refreshing this grid, and
            // stops that table from holding a reference to this control.
            if (_tableAttrs != null)
            {
                _tableAttrs.AttributesChanged -= _tableAttrs_AttributesChanged;
            }

            // tableAttrs must be non-null, because the next lines dereference it.
            _tableAttrs = tableAttrs;

            AAGrid.SelectedObject = _tableAttrs.TableAttrAdditional;

            _tableAttrs.AttributesChanged += _tableAttrs_AttributesChanged;
        }

        public LivePropertyGrid AdditionalAttributesGrid
        {
            get
            {
                return AAGrid;
            }
        }

        private void _tableAttrs_AttributesChanged(object source, EventArgs arg)
        {
            // Re-reads the bound object's properties, so values changed elsewhere appear in the
            // grid.
            AAGrid.Refresh();
        }

        #region Implementation

        protected override void Dispose(bool disposing)
        {
            // Cleanup resources
            if (disposing)
            {
                // Removes the subscription so the attributes object no longer references this
                // control after disposal.
                if (_tableAttrs != null)
                {
                    _tableAttrs.AttributesChanged -= _tableAttrs_AttributesChanged;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Quest.Toad.GlobalizedProperties.LivePropertyGrid AAGrid;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalAttributesControl));
            this.AAGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.SuspendLayout();
            // 
            // AAGrid
            // 
            resources.ApplyResources(this.AAGrid, "AAGrid");
            this.helpTopicProvider.SetHelpFile(this.AAGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.AAGrid, "");
            this.AAGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.AAGrid.Name = "AAGrid";
            this.AAGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.AAGrid.ToolbarVisible = false;
            // 
            // AdditionalAttributesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AAGrid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AdditionalAttributesControl";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
