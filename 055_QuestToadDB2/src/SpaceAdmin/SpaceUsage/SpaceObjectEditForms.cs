using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.DB2.CommonControls;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
	/// <summary>
	/// Dialog that edits one object of the space calculator (a container, table or index) in a
	/// property grid. The object is changed in place; Cancel puts back the values it had.
	/// </summary>
	public class SpaceObjectEditForm : PropertyGridDialog
	{
		private readonly object editedObject;
		private readonly Dictionary<PropertyInfo, object> savedValues = new Dictionary<PropertyInfo, object>();

		protected SpaceObjectEditForm(object editedObject, string caption)
			: base(caption, new Size(420, 480), Global.GetString("OK"), Global.GetString("Cancel"))
		{
			this.editedObject = editedObject;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			grid.SelectedObject = editedObject;

			foreach (PropertyInfo property in editedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 && property.GetSetMethod() != null)
					savedValues[property] = property.GetValue(editedObject, null);
			}
		}

		/// <summary>Shows the dialog; true when the user confirmed the changes.</summary>
		protected bool Run()
		{
			if (ShowDialog() == DialogResult.OK)
				return true;
			foreach (KeyValuePair<PropertyInfo, object> saved in savedValues)
				saved.Key.SetValue(editedObject, saved.Value, null);
			return false;
		}
	}

	/// <summary>Edits a container of the space calculator (sizes shown in the calculator's unit).</summary>
	public sealed class EditContainerForm : SpaceObjectEditForm
	{
		private EditContainerForm(SpaceAdminContainer container, SpaceAdminUnitEnum unit)
			: base(container, Global.GetString("Container ({0})", unit))
		{
		}

		public static bool Execute(SpaceAdminContainer container, SpaceAdminUnitEnum unit)
		{
			using (EditContainerForm form = new EditContainerForm(container, unit))
				return form.Run();
		}
	}

	/// <summary>Edits a table of the space calculator.</summary>
	public sealed class EditTableForm : SpaceObjectEditForm
	{
		private EditTableForm(SpaceAdminTable table)
			: base(table, Global.GetString("Table"))
		{
		}

		public static bool Execute(SpaceAdminTable table)
		{
			using (EditTableForm form = new EditTableForm(table))
				return form.Run();
		}
	}

	/// <summary>Edits an index of the space calculator; an index must be on one of the tables given.</summary>
	public sealed class EditIndexForm : SpaceObjectEditForm
	{
		private EditIndexForm(SpaceAdminIndex index)
			: base(index, Global.GetString("Index"))
		{
		}

		public static bool Execute(SpaceAdminIndex index, List<SpaceAdminTable> allTables)
		{
			using (EditIndexForm form = new EditIndexForm(index))
			{
				while (form.Run())
				{
					if (allTables == null || allTables.Count == 0 || allTables.Exists(t => t.Schema == index.TableSchema && t.Name == index.TableName))
						return true;
					MessageBox.Show(Global.GetString("The index must be on one of the tables of the tablespace."), Global.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}
		}
	}
}
