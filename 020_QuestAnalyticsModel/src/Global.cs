/*
 * Enumerations shared across the model for data transform kinds, chart legend orientation and
 * placement, sort keys, and an on/off auto-refresh switch declared in the Enums namespace.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
	public enum TransformType
	{
		OnlyAlter,
		AlterAndAggregate,
		ColumnTransformation,
		RowTransformation
	}

    public enum ChartLegendOrientation
    {
        Vertical,
        Horizontal
    }

    public enum ChartLegendPosition
    {
        Top,
        Right,
        Bottom,
        InChart,
        Left
    }

    public enum SortBy
    {
        Text,
        Column,
        Measure
    }
}

namespace Quest.Analytics.Model.Enums
{
    public enum AutoRefreshToggle
    {
        OFF,
        ON
    }
}
