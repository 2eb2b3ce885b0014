/*
 * A property grid whose toolbar follows a stored flag, hidden by default, and is set back to that
 * flag each time the selected objects change.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Doe.Base.Grid
{
	/// <summary>
	/// Summary description for BasePropertyGrid.
	/// </summary>
	public sealed class BasePropertyGrid : LivePropertyGrid
	{
		public BasePropertyGrid()
		{
			this.ToolbarVisible = ToolbarVisibleWithoutFail;
			this.SelectedObjectsChanged += new System.EventHandler(BasePropertyGrid_SelectedObjectsChanged);
		}

		private void BasePropertyGrid_SelectedObjectsChanged(object sender, System.EventArgs e)
		{
			this.ToolbarVisible = ToolbarVisibleWithoutFail;

		}

		private bool _toolbarVisible = false;
		public bool ToolbarVisibleWithoutFail
		{
			get
			{
				return this._toolbarVisible;
			}
			// The flag is applied to the grid first and then recorded for the
			// SelectedObjectsChanged handler to reapply.
			set
			{
				this.ToolbarVisible = value;
				this._toolbarVisible = value;
			}
		}
	}
}
