using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Odbc.Scheme.Editor;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// A scheme editor page whose item reads data: it holds the data definition editor, gives it the
	/// parameters a preview runs with, and learns the preview's columns.
	/// </summary>
	public class BaseDataConfigControl : SchemeConfigControl
	{
		protected DataDefinitionControl dataDefinitionControl;

		public BaseDataConfigControl()
		{
			dataDefinitionControl = new DataDefinitionControl();
			dataDefinitionControl.Name = "dataDefinitionControl";
			dataDefinitionControl.Dock = DockStyle.Fill;
			dataDefinitionControl.ExecuteParameter += (sender, args) => args.Parameters = DataParameters(args.CurrentItem);
			dataDefinitionControl.AvailableParameter += (sender, args) => args.Parameters = AvailableParameters(args.CurrentItem);
			dataDefinitionControl.Executed += (sender, args) =>
			{
				List<string> columns = dataDefinitionControl.PreviewColumns;
				UpdateAvailableColumns(columns == null ? new List<string>() : new List<string>(columns));
			};
			Controls.Add(dataDefinitionControl);
		}

		public DataDefinitionControl DataDefinitionControl
		{
			get { return dataDefinitionControl; }
		}

		/// <summary>Told the columns of the last preview (pages offer them in their column choices).</summary>
		protected virtual void UpdateAvailableColumns(List<string> columns)
		{
		}

		/// <summary>The values a preview of the item binds to its parameters.</summary>
		protected virtual Dictionary<string, object> DataParameters(DataDefinitionItem item)
		{
			return null;
		}

		/// <summary>The parameter names the item's SQL may use.</summary>
		protected virtual string[] AvailableParameters(DataDefinitionItem item)
		{
			return new string[0];
		}
	}
}
