/*
 * Keeps the table's constraints in one list that the list box mirrors, and puts the list box's
 * selected constraint into the property grid for editing. Setting Trl empties the list and, when
 * altering or creating like another table, refills it from the existing table. The Add and Remove
 * buttons change the list. Every change ends in RefreshList, which rebuilds the list box and keeps
 * the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Doe.Table
{
	/// <summary>
	/// The Constraints page of the table editor: the table's unique, check and foreign key constraints,
	/// each edited in a property grid. When a table is altered or created like another one, the
	/// existing constraints are read first (AddExistingConstraints).
	/// </summary>
	public class TableConstraintsControl : BaseUserControl
	{
		/// <summary>
		/// The constraint list that Constraints returns; the list box is only rebuilt from it.
		/// </summary>
		private readonly List<ConstraintProperties> constraints = new List<ConstraintProperties>();
		private readonly ListBox constraintList;
		private readonly LivePropertyGrid propertyGrid;
		private ITrl trl;

		public TableConstraintsControl()
		{
			constraintList = new ListBox { Dock = DockStyle.Left, Width = 200, Name = "constraintList" };
			propertyGrid = new LivePropertyGrid { Dock = DockStyle.Fill, Name = "propertyGrid", ToolbarVisible = false };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
			SimpleButton add = new SimpleButton { Text = Global.GetString("Add"), Left = 4, Top = 4, Width = 80, Name = "buttonAddConstraint" };
			SimpleButton remove = new SimpleButton { Text = Global.GetString("Remove"), Left = 88, Top = 4, Width = 80, Name = "buttonRemoveConstraint" };
			add.Click += (sender, e) => AddConstraint();
			remove.Click += (sender, e) => RemoveConstraint();
			buttons.Controls.Add(add);
			buttons.Controls.Add(remove);
			// The grid edits the selected constraint object itself, so changes land in the list
			// without copying.
			constraintList.SelectedIndexChanged += (sender, e) => propertyGrid.SelectedObject = constraintList.SelectedItem;
			// Rebuilding after each grid edit redraws the entry so it shows the edited values.
			propertyGrid.PropertyValueChanged += (sender, e) => RefreshList();
			// WinForms docks the last added control first, so the buttons take the full-width
			// bottom, the list box the left and the grid the rest.
			Controls.Add(propertyGrid);
			Controls.Add(constraintList);
			Controls.Add(buttons);
		}

		public bool IsAlter { get; set; }
		public bool IsCreateLike { get; set; }

		/// <summary>The table's columns (the table editor's column list; constraints choose from it).</summary>
		public List<ColumnProperties> Columns { get; set; }

		public List<ConstraintProperties> Constraints
		{
			get { return constraints; }
		}

		public ITrl Trl
		{
			get { return trl; }
			set
			{
				trl = value;
				// Any assignment, even of the same value, drops every constraint, including ones
				// added by hand.
				constraints.Clear();
				if (trl != null && (IsAlter || IsCreateLike) && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
					AddExistingConstraints();
				RefreshList();
			}
		}

		/// <summary>Reads the constraints the table has; database-specific pages override it.</summary>
		protected virtual void AddExistingConstraints()
		{
		}

		private void AddConstraint()
		{
			// A ConstraintProperties is built from the TRL, so without one nothing is added.
			if (trl == null)
				return;
			ConstraintProperties constraint = new ConstraintProperties(trl);
			constraint.ConstraintName = Global.GetString("Unnamed");
			if (Columns != null)
				constraint.Columns = Columns;
			constraints.Add(constraint);
			RefreshList();
			// Selecting the new constraint raises SelectedIndexChanged, which shows it in the
			// grid.
			constraintList.SelectedItem = constraint;
		}

		private void RemoveConstraint()
		{
			ConstraintProperties constraint = constraintList.SelectedItem as ConstraintProperties;
			if (constraint == null)
				return;
			constraints.Remove(constraint);
			RefreshList();
		}

		private void RefreshList()
		{
			// Clearing the items loses the selection, so it is saved first and restored only if
			// that same object is still listed.
			object selected = constraintList.SelectedItem;
			constraintList.Items.Clear();
			foreach (ConstraintProperties constraint in constraints)
				constraintList.Items.Add(constraint);
			if (selected != null && constraintList.Items.Contains(selected))
				constraintList.SelectedItem = selected;
		}
	}
}
