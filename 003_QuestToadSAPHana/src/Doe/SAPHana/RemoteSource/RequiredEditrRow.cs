/*
 * Editor row with a flag marking its value as required.
 */
using DevExpress.XtraVerticalGrid.Rows;

namespace Quest.Toad.SAPHana.Doe.SAPHana.RemoteSource
{
	public class RequiredEditrRow : EditorRow
	{
		public bool IsRequired { get; set; }
	}
}
