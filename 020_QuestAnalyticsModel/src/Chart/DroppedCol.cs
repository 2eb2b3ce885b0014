/*
 * Value-type wrapper holding the ChartDropArea that a dropped column targets.
 */
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model.Chart
{
	public struct DroppedCol
	{
		public ChartDropArea DropZone;
		public DroppedCol(ChartDropArea dropZone)
		{
			DropZone = dropZone;
		}
	}
}
