using System;
using System.ComponentModel;
using DevExpress.XtraVerticalGrid;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// The property grid of the selected activity; its editors reach the designer's services.
	/// </summary>
	public class ToadPropertyGrid : PropertyGridControl
	{
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IServiceProvider ServiceProvider { get; set; }
	}
}
