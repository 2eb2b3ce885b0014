/*
 * Edits which objects a migration takes, using a DevExpress FilterControl bound to a
 * CNSFilteredComponent that wraps the IFilterComponent passed to Init. Init must run first.
 * SetFilter, RestoreClause and the buttons use m_Filter without a null check. ApplyClause copies
 * the control's criteria, filter string and default dependency kind into the wrapped component,
 * then rechecks validity. CheckValidation keeps m_Validated current and raises ValidationChanged
 * only when that value flips. The buttons load, save or paste filters, and Paint draws a gray hint
 * over the empty area.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using DevExpress.Data;
using DevExpress.Data.Filtering;
using GroupOperator = DevExpress.Data.Filtering.GroupOperator;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

using DorleRia.General.Sys;


using DorleRia.General.UI.MigrationWizard.Pages;

namespace DorleRia.General.UI.Filter
{
    public class GeneralFilterComponent : UserControl
    {
        #region Private fields
        /// <summary>
        /// Created by Init. Load can swap its FilterComponentPL, and RestoreClause then rebuilds
        /// the control from it.
        /// </summary>
        private CNSFilteredComponent m_Filter = null;
        
        /// <summary>
        /// Last result of CheckValidation. It starts true, so the first check that fails raises
        /// ValidationChanged.
        /// </summary>
        private bool m_Validated = true;
        /// <summary>
        /// Set only from outside. Until it is true, IsValidated returns false without checking
        /// anything.
        /// </summary>
        private bool m_Initialized = false;

        private IContainer components = null;
        private FilterControl UIFilterControl;
        private Panel pnlMain;
        private Panel pnlBottom;
        private SimpleButton btnSave;
        private SimpleButton btnLoad;
        private SimpleButton btnPaste;
        #endregion
        
        #region Constructor

        public GeneralFilterComponent()
        {
            InitializeComponent();
            UIFilterControl.MouseDown += new MouseEventHandler(UIFilterControl_MouseDown);
        }
 
        /// <summary>
        /// A right click while an inline editor is open first validates that editor's value, so the
        /// criteria contain it.
        /// </summary>
        private void UIFilterControl_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Right) &&
                (UIFilterControl.ActiveEditor != null))
            {
                UIFilterControl.ActiveEditor.DoValidate();
            }

        }
        #endregion

        /// <summary>
        /// Used here only to report exceptions from loading or saving a file. It must be set before
        /// either button is used.
        /// </summary>
        private CNSParameters m_LinkParameters;
        public CNSParameters LinkParameters
        {
            get { return m_LinkParameters; }
            set { m_LinkParameters = value; }
        }



        /// <summary>
        /// Each call subscribes Validated and Validating again, so calling it twice would run
        /// ApplyClause twice per validation. Call it once.
        /// </summary>
        public void Init(IFilterComponent filtercomponent)
        {
            this.m_Filter = new CNSFilteredComponent(filtercomponent);
            this.UIFilterControl.SourceControl = m_Filter;
            this.UIFilterControl.FilterCriteria = m_Filter.RowCriteria;
            this.UIFilterControl.Validated += new EventHandler(UIFilterControl_Validated);
            UIFilterControl.Validating += new CancelEventHandler(UIFilterControl_Validating);
        }

        /// <summary>
        /// Also called by the Validated handler and by the IsValidated getter, so reading
        /// IsValidated writes to the filter component.
        /// </summary>
        public void ApplyClause()
        {
            if (m_Filter == null) return;
            // update rules
            m_Filter.UIClauseToPLClause(UIFilterControl.FilterCriteria);

            // update filter string and dependent objects
            m_Filter.FilterComponentPL.FilterString = UIFilterControl.FilterString;
            m_Filter.FilterComponentPL.DependenciesKind = m_Filter.FilterComponentPL.DefaultDependenciesKind;
            // Any MigrateObjects value set through SetFilter lasts only until the next
            // ApplyClause.
            m_Filter.FilterComponentPL.MigrateStructure = false;
            CheckValidation();
        }

        /// <summary>
        /// Copies one flag into the wrapped component. An OptionsValue without a case is ignored.
        /// </summary>
        public void SetFilter(OptionsValue e_value, bool b_value)
        {
            switch (e_value)
            {
                case OptionsValue.MigrateData:
                    m_Filter.FilterComponentPL.MigrateData = b_value;
                    break;
                case OptionsValue.MigrateObjects:
                    m_Filter.FilterComponentPL.MigrateStructure = b_value;
                    break;
                case OptionsValue.MigrateStatistics:
                    m_Filter.FilterComponentPL.IncludeStatistic = b_value;
                    break;
                case OptionsValue.RunStatistics:
                    m_Filter.FilterComponentPL.RunStatistic = b_value;
                    break;
            }
        }

        /// <summary>
        /// Reloads m_Filter and redraws the control after a file load. The argument is not read.
        /// </summary>
        public void RestoreClause(bool b_NeedRestoreChecked)
        {
            m_Filter.Init();
            UIFilterControl.SourceControl = null;       // the filter control does not have Clear method, so there
            UIFilterControl.SourceControl = m_Filter;    // is the need to actually clear the whole filter control

            // AllowGatherInfo is off while the criteria are assigned. The finally block turns it
            // back on for every column even if the assignment throws.
            try
            {
                foreach (FilterColumnUI col in UIFilterControl.FilterColumns)
                    col.AllowGatherInfo = false;
                UIFilterControl.FilterCriteria = m_Filter.RowCriteria;
            }
            finally
            {
                foreach (FilterColumnUI col in UIFilterControl.FilterColumns)
                    col.AllowGatherInfo = true;
            }

            this.CheckValidation();
        }

        public CNSFilteredComponent Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        public bool Initialized
        {
            get { return m_Initialized; }
            set { m_Initialized = value; }
        }

        /// <summary>
        /// The getter returns false until Initialized is set. Otherwise it applies the clause and
        /// rechecks before answering. The setter raises ValidationChanged on every assignment, even
        /// an unchanged one.
        /// </summary>
        public bool IsValidated
        {
            get 
            { 
                if (!m_Initialized)
                    return false;

                ApplyClause();
                CheckValidation();
                return m_Validated; 
            }
            set 
            { 
                m_Validated = value;
                if (ValidationChanged != null)
                {
                    ValidationChanged(this, EventArgs.Empty);
                }
            }
        }

        private bool m_ShowHintText = true;
        public bool ShowHintText
        {
            get { return m_ShowHintText; }
            set { m_ShowHintText = value; }
        }

        #region Events
        public event EventHandler ValidationChanged;
        #endregion

        #region Event handlers
        /// <summary>
        /// Never cancels, so focus can always leave the control. Validity is only recorded.
        /// </summary>
        private void UIFilterControl_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
            CheckValidation();
        }
       
        private void CheckValidation()
        {
            // Valid once there is a filter and the control's criteria read back (an empty filter takes every object).
            bool valid;
            // Reading FilterCriteria can throw when the text cannot be parsed; that counts as
            // invalid.
            try { valid = m_Filter != null && (UIFilterControl.FilterCriteria != null || string.IsNullOrWhiteSpace(UIFilterControl.FilterString)); }
            catch (Exception) { valid = false; }
            // Assigning only on a change means ValidationChanged fires just on transitions.
            if (valid != m_Validated) IsValidated = valid;
        }

        private void UIFilterControl_Validated(object sender, EventArgs e)
        {
            ApplyClause();
        }
        #region buttons
        /// <summary>
        /// On a failed load the assignment is skipped, so the old FilterComponentPL stays.
        /// RestoreClause still rebuilds the control from it.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            
            string ext = "db2ofi";
            of.DefaultExt = ext;
            of.Filter = @"Profiles (*."+ext+@")|*." + ext;
            of.Title = "Open file";
            if (of.ShowDialog() == DialogResult.OK)
            {
                m_ShowHintText = false;
                try
                {
                    m_Filter.FilterComponentPL = m_Filter.FilterComponentPL.LoadAndSetToRootManager(of.FileName);
                }
                catch(Exception exc)
                {
                    LinkParameters.Options.DoRaiseException(this, exc, ExceptionTypes.Error, string.Empty);
                }
                RestoreClause(true);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            ApplyClause();
            // This getter needs Initialized; otherwise the not-validated message is shown.
            if (IsValidated)
            {
                string ext = "db2ofi";
                SaveFileDialog sf = new SaveFileDialog();
                sf.DefaultExt = ext;
                sf.FileName = Properties.Resources.Schema_UI_MigrationWizard_FilterFile_Name + "." + ext;
                sf.Filter = Properties.Resources.Schema_UI_MigrationWizard_FilterFileFilter_Name + " (*." + sf.DefaultExt + @")|*." + ext;
                sf.Title = Properties.Resources.Schema_UI_MigrationWizard_FilterSaveFile_Caption;
                if (sf.ShowDialog() == DialogResult.OK)
                {
                    ApplyClause();
                    try
                    {
                        m_Filter.FilterComponentPL.Save(sf.FileName);
                    }
                    catch(Exception exc)
                    {
                        LinkParameters.Options.DoRaiseException(this, exc, ExceptionTypes.Error, string.Empty);
                    }
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.Schema_UI_FilterNotValidated_Message);
            }
        }
        #endregion hint text
        /// <summary>
        /// Draws the hint only when it is below the rows. RowHeight estimates them as (operands +
        /// 2) × text height. Example: 3 operands, height 13 gives 65. With height 341 and a hint 13
        /// high, PointY = 328/2 + 341/4 = 164 + 85 = 249. Since 249 &gt; 65, the hint is drawn
        /// there, centered horizontally. With null criteria, s stays zero-sized and RowHeight is 0.
        /// </summary>
        private void UIFilterControl_Paint(object sender, PaintEventArgs e)
        {
            if ((m_ShowHintText || UIFilterControl.FilterCriteria==null))
            {
                int GroupNumber = 0;
                Size s;
                s = new Size();
                Font f = (Font)UIFilterControl.Appearance.Font.Clone();

                try
                {
                    if (UIFilterControl.FilterCriteria is GroupOperator)
                    {
                        GroupNumber = ((GroupOperator)UIFilterControl.FilterCriteria).Operands.Count;
                    }
                    if (UIFilterControl.FilterCriteria != null)
                        s = TextRenderer.MeasureText(
                            UIFilterControl.FilterCriteria.ToString(), f);
                }
                catch
                {
                    GroupNumber = 0;
                }

                int RowHeight = (GroupNumber + 2) * s.Height;
                string hint = Properties.Resources.Schema_UI_FilterHint_Text;
                SizeF sf = TextRenderer.MeasureText(hint, f);
                int PointY = (UIFilterControl.Height - (int)sf.Height) / 2 + UIFilterControl.Height / 4;
                if (PointY < 0) PointY = 0;

                if (PointY > RowHeight)
                {
                    PointF p = new PointF((UIFilterControl.Width - (int)sf.Width) / 2, PointY);
                    e.Graphics.DrawString(hint, f, new SolidBrush(Color.Gray), p);
                }
            }
        }

        /// <summary>
        /// After the first focus, only null criteria still make Paint draw the hint.
        /// </summary>
        private void UIFilterControl_Enter(object sender, EventArgs e)
        {
            m_ShowHintText = false;
        }

        #endregion Event handlers

        /// <summary>
        /// Turns pasted names into one filter string, one term per schema. Names are grouped by
        /// schema in a SortedDictionary, and duplicates are dropped.
        /// </summary>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            FilterStringForm f = new FilterStringForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                SortedDictionary<string, List<string>> sd = new SortedDictionary<string, List<string>>();
                

                RegexOptions regexOptions = RegexOptions.IgnoreCase |
                    RegexOptions.ExplicitCapture | RegexOptions.Singleline;
                string s2 = string.Format(RegexPatterns.DB2SQLFullNamePattern_Labeled, "schemaName", "objectName");
                foreach (Match m in Regex.Matches(f.FilterString, s2, regexOptions))
                {
                    // A match where objectName did not capture is a bare name. That name goes
                    // under the schema "%", which is later compared with Like.
                    string schema = m.Groups["objectName"].Success ? m.Groups["schemaName"].Value : "%";
                    string objectName = m.Groups[m.Groups["objectName"].Success ? "objectName" : "schemaName"].Value;

                    if (!sd.ContainsKey(schema))
                        sd.Add(schema, new List<string>());
                    if (!sd[schema].Contains(objectName))
                        sd[schema].Add(objectName);
                }

                string expr = string.Empty;
                
                foreach (KeyValuePair<string, List<string>> kvp in sd)
                {
                    string a = string.Empty;

                    // Sorting gives each schema's In list a fixed order. For T2 and T1 (names
                    // UnQuoteDouble leaves unchanged), a becomes ", 'T1', 'T2'", then "'T1',
                    // 'T2'".
                    kvp.Value.Sort();
                    foreach (string b in kvp.Value)
                        a += String.Format(", '{0}'",
                            EscapeCriteriaValue(CNSTextHelper.UnQuoteDouble(b, f.ToUpperCase)));

                    if (a.Length > 0) a = a.Substring(2);   // trailing comma from the beginning
                    // And binds tighter than Or in the criteria language, so each schema term
                    // needs no parentheses. The result looks like " Or [SchemaName] = 'S1' And
                    // [ObjectName] In ('T1', 'T2')".
                    expr += string.Format(" Or [SchemaName] {0} '{1}' And [ObjectName] In ({2})",
                       kvp.Key == "%" ? "Like" : "=",
                       EscapeCriteriaValue(CNSTextHelper.UnQuoteDouble(kvp.Key, f.ToUpperCase)),
                       a);
                }

                // 4 is the length of " Or ".
                if (expr.Length > 4) expr = expr.Substring(4);  // trailing Or from the beginning

                this.UIFilterControl.FilterString = expr;
                m_ShowHintText = false;
            }
        }

        /// <summary>
        /// Doubling single quotes keeps a quote in a name inside its '...' literal; null passes
        /// through.
        /// </summary>
        private static string EscapeCriteriaValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Paint and Enter are wired here, MouseDown in the constructor, and Validating/Validated
        /// only in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.UIFilterControl = new FilterControl();
            this.pnlMain = new Panel();
            this.pnlBottom = new Panel();
            this.btnSave = new SimpleButton();
            this.btnLoad = new SimpleButton();
            this.btnPaste = new SimpleButton();
            this.pnlMain.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // UIFilterControl
            // 
            this.UIFilterControl.Cursor = Cursors.Default;
            this.UIFilterControl.Dock = DockStyle.Fill;
            this.UIFilterControl.Location = new Point(0, 0);
            this.UIFilterControl.Name = "UIFilterControl";
            this.UIFilterControl.Size = new Size(627, 341);
            this.UIFilterControl.TabIndex = 20;
            this.UIFilterControl.Paint += new PaintEventHandler(this.UIFilterControl_Paint);
            this.UIFilterControl.Enter += new EventHandler(this.UIFilterControl_Enter);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.UIFilterControl);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(627, 341);
            this.pnlMain.TabIndex = 25;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Controls.Add(this.btnLoad);
            this.pnlBottom.Controls.Add(this.btnPaste);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new Point(0, 341);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(627, 36);
            this.pnlBottom.TabIndex = 22;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.Location = new Point(552, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save filter";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnLoad.Location = new Point(471, 6);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new Size(75, 23);
            this.btnLoad.TabIndex = 11;
            this.btnLoad.Text = "Load filter";
            this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPaste.Location = new Point(390, 6);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new Size(75, 23);
            this.btnPaste.TabIndex = 11;
            this.btnPaste.Text = "Paste";
            this.btnPaste.Click += new EventHandler(this.btnPaste_Click);
            // 
            // GeneralFilterComponent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlBottom);
            this.Name = "GeneralFilterComponent";
            this.Size = new Size(627, 377);
            this.pnlMain.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
