using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    /// <summary>
    /// The table editor's constraint page: the table's primary key, unique and foreign key
    /// constraints in a list, the selected one's properties beside it, with add and remove.
    /// Creating starts empty; altering or copying loads the table's constraints, and altering
    /// keeps a cloned snapshot (OriginalConstraints) so the script can drop what was removed.
    /// IsCreate and Columns must be set before Trl.
    /// </summary>
    public sealed class TableConstraintsControl : BaseUserControl
    {
        private readonly ListBox listConstraints;
        private readonly PropertyGrid propertyGrid;
        private readonly List<ConstraintProperties> constraints = new List<ConstraintProperties>();
        private readonly List<ConstraintProperties> originalConstraints = new List<ConstraintProperties>();
        private ITrl trl;

        public TableConstraintsControl()
        {
            listConstraints = new ListBox { Dock = DockStyle.Left, Width = 200, DisplayMember = "ConstraintName" };
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            ToolStrip tools = new ToolStrip { Dock = DockStyle.Top };
            foreach (ConstraintTypeEnum type in Enum.GetValues(typeof(ConstraintTypeEnum)))
            {
                ConstraintTypeEnum t = type;
                tools.Items.Add(new ToolStripButton(Quest.Toad.Util.Global.GetString("Add") + " " + t, null, (s, e) => AddNewConstraint(t)));
            }
            tools.Items.Add(new ToolStripButton(Quest.Toad.Util.Global.GetString("Remove"), null, (s, e) => RemoveSelected()));

            listConstraints.SelectedIndexChanged += (s, e) =>
            {
                ConstraintProperties cp = listConstraints.SelectedItem as ConstraintProperties;
                propertyGrid.SelectedObject = cp;
                propertyGrid.Enabled = cp != null && !cp.ReadOnly;
            };
            propertyGrid.PropertyValueChanged += (s, e) => RefreshList();

            Controls.Add(propertyGrid);
            Controls.Add(listConstraints);
            Controls.Add(tools);
        }

        public bool IsCreate { get; set; }

        /// <summary>
        /// The table's columns as the column page holds them; new constraints choose from them.
        /// </summary>
        public List<ColumnProperties> Columns { get; set; }

        public List<ConstraintProperties> Constraints { get { return constraints; } }

        public List<ConstraintProperties> OriginalConstraints { get { return originalConstraints; } }

        public ITrl Trl
        {
            get { return trl; }
            set
            {
                trl = value;
                if (value == null)
                    return;
                constraints.Clear();
                originalConstraints.Clear();
                TableTrl table = value as TableTrl;
                if (table != null)
                {
                    foreach (ConstraintProperties cp in table.GetTableConstraintsProperties())
                    {
                        cp.Columns = Columns;
                        constraints.Add(cp);
                        if (!IsCreate)
                            originalConstraints.Add((ConstraintProperties)cp.Clone());
                    }
                }
                RefreshList();
            }
        }

        private void RefreshList()
        {
            object selected = listConstraints.SelectedItem;
            listConstraints.Items.Clear();
            foreach (ConstraintProperties cp in constraints)
                listConstraints.Items.Add(cp);
            if (selected != null && listConstraints.Items.Contains(selected))
                listConstraints.SelectedItem = selected;
        }

        /// <summary>
        /// Adds an empty constraint of the type and selects it.
        /// </summary>
        public ConstraintProperties AddNewConstraint(ConstraintTypeEnum constraintType)
        {
            ConstraintProperties cp = new ConstraintProperties(trl, IsCreate) { ConstraintType = constraintType, Columns = Columns };
            constraints.Add(cp);
            RefreshList();
            listConstraints.SelectedItem = cp;
            return cp;
        }

        /// <summary>
        /// Adds (or replaces) the primary key of the named columns, as marking columns as key on
        /// the column page does.
        /// </summary>
        public ConstraintProperties AddConstraint(string constraintName, List<string> columns)
        {
            RemoveConstraint(constraintName);
            ConstraintProperties cp = new ConstraintProperties(trl, IsCreate) { ConstraintType = ConstraintTypeEnum.PRIMARYKEY, ConstraintName = constraintName, Columns = Columns };
            TrlCollection key = new TrlCollection();
            foreach (string column in columns)
                key.Add(new BaseSqlTrl(trl.Connection.TypeTrl.Location + "TEMP/" + TrlParser.Encode(column)));
            cp.PrimaryKey = key;
            constraints.Add(cp);
            RefreshList();
            return cp;
        }

        public void RemoveConstraint(string constraintName)
        {
            constraints.RemoveAll(c => c.ConstraintName == constraintName);
            RefreshList();
        }

        /// <summary>
        /// Removes the constraints the given nodes name (as the browser's drop action does).
        /// </summary>
        public void DropConstraints(ITrl[] trls)
        {
            foreach (ITrl t in trls)
                constraints.RemoveAll(c => c.ConstraintName == t.Name);
            RefreshList();
        }

        private void RemoveSelected()
        {
            ConstraintProperties cp = listConstraints.SelectedItem as ConstraintProperties;
            if (cp == null || cp.ReadOnly)
                return;
            constraints.Remove(cp);
            RefreshList();
        }
    }
}
