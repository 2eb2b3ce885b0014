/*
 * Shows the FastTable of a SybaseShowTrl in a grid, with a combo box above it that filters rows by
 * the value in the TypeColumn column. Setting Trl loads the full table into the grid and then
 * builds the combo items from the distinct values of that column. TypeColumn and IsTrlType are
 * read at that point, so they must be set before Trl. Choosing a combo entry either restores the
 * full table or puts a filtered copy of it in the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Quest.Toad.Controls;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.SAP.Trl;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class FilterDataViewControl : BaseUserControl
    {
        #region Fields
        /// <summary>
        /// Every method that reads this casts it to SybaseShowTrl, so any other ITrl type fails
        /// with an InvalidCastException.
        /// </summary>
        private ITrl m_Trl;
        private string m_typeColumn;
        private bool m_IsTrlType;
        private IContainer components;
        private PanelControl panelControl1;
        private TrlListComboBox cbObjectType;
        private LabelControl labelControl1;
        private BaseGridViewControl baseGridViewControl1;
        #endregion Fields

        #region Constructors

        public FilterDataViewControl()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Public properties

        public ITrl Trl
        {
            // A null value is ignored and the current data stays. The grid is filled before the
            // combo box because selecting the first combo item runs the filter handler against the
            // same table.
            set
            {
                if (value != null)
                {
                    m_Trl = value;
                    FillGrid();
                    InitObjectTypeComboBox();
                }
            }
        }

        public string TypeColumn
        {
            get { return m_typeColumn; }
            set { m_typeColumn = value; }
        }

        public bool IsTrlType
        {
            get { return m_IsTrlType; }
            set { m_IsTrlType = value; }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Reuses oldControl when it is already a FilterDataViewControl and otherwise creates a new
        /// one. The trl argument is not applied, so the caller still has to set TypeColumn,
        /// IsTrlType and Trl.
        /// </summary>
        public static FilterDataViewControl CreateControl(ITrl trl, Control oldControl)
        {
            FilterDataViewControl result = oldControl as FilterDataViewControl;
            if (result == null)
                result = new FilterDataViewControl();
            return result;
        }

        #endregion Public methods

        #region Nonpublic methods

        private void InitObjectTypeComboBox()
        {
            FastTable table = ((SybaseShowTrl)m_Trl).FastTable;
            // A null table leaves the combo items as they were, although FillGrid has already
            // bound the grid to null.
            if (table == null)
                return;

            cbObjectType.Properties.Items.Clear();
            InitObjectTypeComboBox(PrepareTypes());
        }

        private void InitObjectTypeComboBox(string[] types)
        {
            string allItems = string.Empty;
            ITrl triggerTrl = null;

            // In TRL mode each type name is matched, ignoring case, against the connection's type
            // TRLs so that the item carries that TRL and its image. A name with no match falls
            // back to a plain string item with image 610.
            if (IsTrlType)
            {
                string parentPath = m_Trl.Connection.TypeTrlPath;
                string typeName = "CBOPTIONALL";
                string objName = TrlParser.Encode("All Objects");
                // The leading "All Objects" entry is a synthetic BaseTrl built from the
                // connection's type TRL path, the CBOPTIONALL type and the encoded name.
                BaseTrl optionalItemTrl = new BaseTrl(parentPath + typeName + "/" + objName, m_Trl.Connection);
                cbObjectType.Properties.Items.Add(new ImageComboBoxItem(optionalItemTrl.Name, optionalItemTrl, 610));
                
                ITrlList trlList = m_Trl.Connection.TypeTrl as ITrlList;
                TrlCollection trls = (TrlCollection)trlList.GetTrls();
                foreach (string _initType in types)
                {
                    triggerTrl = trls.Find(param => param.Name.ToLower() == _initType.ToLower());
                    if (triggerTrl != null)
                    {
                        cbObjectType.Properties.Items.Add(new ImageComboBoxItem(triggerTrl.Name, triggerTrl, triggerTrl.ImageIndex()));
                    }
                    else
                    {
                        cbObjectType.Properties.Items.Add(new ImageComboBoxItem(_initType, _initType, 610));
                    }
                }
            }
            else
            {
                allItems = TrlParser.Encode("All Objects");
                cbObjectType.Properties.Items.Add(new ImageComboBoxItem(allItems, allItems, 610));
                
                foreach (var item in types)
                {
                    cbObjectType.Properties.Items.Add(new ImageComboBoxItem(item, item, 610));
                }
            }

            // Selecting index 0 picks the "All Objects" entry, since it is always added first.
            if (cbObjectType.Properties.Items.Count > 0)
                cbObjectType.SelectedIndex = 0;
        }

        /// <summary>
        /// Collects the distinct values of the type column in the order they are first seen. For
        /// example, rows typed U, P, U give [U, P].
        /// </summary>
        private string[] PrepareTypes()
        {
            List<string> result = new List<string>();
            FastTable table = ((SybaseShowTrl)m_Trl).FastTable;

            string type = string.Empty;
            foreach (FastRow row in table.Rows)
            {
                type = row[m_typeColumn].ToString();
                if (!result.Contains(type))
                {
                    result.Add(type);
                }
            }

            return result.ToArray();
        }

        private void FillGrid()
        {
            FastTable table = ((SybaseShowTrl)m_Trl).FastTable; 
            baseGridViewControl1.Grid.DataSource = table;
         }

        #endregion Nonpublic methods

        #region Event handlers

        private void cbObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FastTable table = ((SybaseShowTrl)m_Trl).FastTable;
            int selIndex = cbObjectType.SelectedIndex;
            string val = cbObjectType.Text;

            // This text is compared as it stands, and a match puts the unfiltered table back in
            // the grid.
            if (!string.IsNullOrEmpty(val) && val == "All+Objects")
            {
                baseGridViewControl1.Grid.DataSource = table;
                return;
            }
            DataView filteredData = table.GetDataTable().DefaultView;
            // Single quotes in the value are doubled for the DataView filter expression, so
            // O'Brien becomes 'O''Brien'. The filtered rows are copied into a new FastTable, and
            // the source table stays unchanged.
            filteredData.RowFilter = string.Format("{0} = '{1}'", m_typeColumn, (val ?? string.Empty).Replace("'", "''"));
            FastTable newTable = new FastTable(filteredData.ToTable());
            baseGridViewControl1.Grid.DataSource = newTable;
        }
        #endregion Event handlers

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cbObjectType = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.baseGridViewControl1 = new Quest.Toad.Dov.BaseGridViewControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbObjectType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.cbObjectType);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            helpTopicProvider.SetHelpFile(this.panelControl1, "");
            helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(467, 26);
            this.panelControl1.TabIndex = 1;
            // 
            // cbObjectType
            // 
            this.cbObjectType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(this.cbObjectType, "");
            helpTopicProvider.SetHelpTopic(this.cbObjectType, "");
            this.cbObjectType.Location = new System.Drawing.Point(101, 3);
            this.cbObjectType.Name = "cbObjectType";
            this.cbObjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbObjectType.Size = new System.Drawing.Size(361, 20);
            this.cbObjectType.TabIndex = 1;
            this.cbObjectType.Trl = null;
            this.cbObjectType.TrlWithOwner = null;
            this.cbObjectType.SelectedIndexChanged += new System.EventHandler(this.cbObjectType_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            helpTopicProvider.SetHelpFile(this.labelControl1, "");
            helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(5, 5);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(90, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Object Type Filter:";
            // 
            // baseGridViewControl1
            // 
            this.baseGridViewControl1.Connection = null;
            this.baseGridViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(this.baseGridViewControl1, "");
            helpTopicProvider.SetHelpTopic(this.baseGridViewControl1, "");
            this.baseGridViewControl1.InvocationPoint = null;
            this.baseGridViewControl1.Location = new System.Drawing.Point(0, 26);
            this.baseGridViewControl1.Name = "baseGridViewControl1";
            this.baseGridViewControl1.Size = new System.Drawing.Size(467, 230);
            this.baseGridViewControl1.TabIndex = 2;
            this.baseGridViewControl1.Trl = null;
            // 
            // FilterDataViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baseGridViewControl1);
            this.Controls.Add(this.panelControl1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "FilterDataViewControl";
            this.Size = new System.Drawing.Size(467, 256);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbObjectType.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
