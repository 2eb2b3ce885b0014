using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    // Members the chart views read from columns that no file declared.

    /// <summary>Where an unbound column's values come from.</summary>
    public enum UnboundUsageType
    {
        None,
        File
    }

    public partial class UnboundColumn
    {
        public UnboundUsageType UsageType { get; set; }
    }

    public partial class FactColumn
    {
        /// <summary>The values the column holds when it is a dimension in a chart.</summary>
        public List<string> DimensionValueList { get; set; } = new List<string>();

        /// <summary>The formula a chart dimension is built from.</summary>
        public string DimensionFormula { get; set; }

        /// <summary>The name the column's detail (axis title, series) is shown under.</summary>
        public string GetDetailColumnName()
        {
            return DisplayName;
        }
    }

    /// <summary>The parts of a chart that can be shown or hidden.</summary>
    public enum ChartElementType
    {
        Header,
        SubHeader,
        Footer,
        LeftMargin,
        RightMargin,
        TopMargin,
        BottomMargin,
        ExtraFooter
    }
}

namespace Quest.Analytics.Model
{
    public partial class FactColumn
    {
        /// <summary>The date level a date column is expanded up to when shown.</summary>
        public Enums.DateOptionView ExpandUpto { get; set; }
    }
}
