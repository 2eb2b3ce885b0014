using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// The plain grid viewer of a DB2 list or dependency node; a double click on a row opens the
	/// row's object (CreateDependencyTrl).
	/// </summary>
	public class SimpleGridViewControl : BaseGridViewControl
	{
		/// <summary>Shows the node in the previous grid viewer when it is one, else in a new one.</summary>
		public static Control CreateControl(ITrl trl, Control oldControl)
		{
			SimpleGridViewControl control = oldControl as SimpleGridViewControl ?? new SimpleGridViewControl();
			control.Trl = trl;
			return control;
		}

		/// <summary>The node of the object a dependency row names.</summary>
		public static ITrl CreateDependencyTrl(ITrl parent, FastRow row)
		{
			return DB2.Trl.TrlUtil.CreateDependencyTrl(parent, row);
		}
	}
}
