// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe.Components
{
    /// <summary>
    /// A drop-down of the names a node list (TRL) holds: setting Trl fills the items from the
    /// node's first column; the text stays editable.
    /// </summary>
    public partial class TrlComboBoxEdit : ComboBoxEdit
    {
        private ITrl trl;

        public ITrl Trl
        {
            get { return trl; }
            set { trl = value; Fill(); }
        }

        /// <summary>Several lists shown together (the first one is the main list).</summary>
        public ITrl[] Trls { get; set; }

        public TrlDisplayType DisplayType { get; set; }

        /// <summary>Whether a filter for the list is offered.</summary>
        public bool ShowRestrict { get; set; }

        public IList<string> RestrictList { get; set; }

        /// <summary>A filter applied to the list locally.</summary>
        public object LocalFilterinfo { get; set; }

        /// <summary>Whether the value was chosen from the existing objects (true) or typed.</summary>
        public bool IsPreExistedSelect { get; set; }

        public bool ShowClearButton { get; set; }

        /// <summary>The text as written into a CREATE statement.</summary>
        public virtual string GetValueForCreateStatement()
        {
            return Text;
        }

        private void Fill()
        {
            Items.Clear();
            BaseTrl baseTrl = trl as BaseTrl;
            if (baseTrl == null)
                return;
            object data;
            try { data = baseTrl.Data; } catch (Exception) { return; }
            FastTable table = data as FastTable;
            if (table != null)
            {
                foreach (FastRow row in table.Rows)
                    Items.Add(Convert.ToString(row[0]));
                return;
            }
            DataTable dataTable = data as DataTable;
            if (dataTable != null && dataTable.Columns.Count > 0)
                foreach (DataRow row in dataTable.Rows)
                    Items.Add(Convert.ToString(row[0]));
        }
    }
}
