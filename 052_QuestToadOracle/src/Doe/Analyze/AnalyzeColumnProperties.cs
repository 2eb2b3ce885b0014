/*
 * Holds the histogram-size options for gathering column statistics: a size type and an integer
 * bucket count that starts at 1. The PropertyFilter override ties the two together, letting the
 * Size property through only while the type is Integer and passing every other property unchanged.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Analyze
{
    public sealed class AnalyzeColumnProperties : GlobalizedObject
    {
        /// <summary>
        /// Starts at the enum's zero value, since no initializer is given and the constructor sets
        /// nothing.
        /// </summary>
        AnalyzeSizeEnum analyzeColumnSizeType;
        /// <summary>
        /// Stores any int as given; the setter does not enforce the [1,254] range named in the
        /// description.
        /// </summary>
        int analyzeColumnSize = 1;

        public AnalyzeColumnProperties()
        { }

        [GlobalizedName("Type")]
        [GlobalizedCategory("Options")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        [GlobalizedDescription("How to specify the number of historgram buckets to use when gathering statistics.\n        Integer : Number of histogram buckets: Range [1,254].\n        REPEAT : Collects histograms only on columns that already have histograms.\n        AUTO : Determines the columns to collect histograms based on data distribution and the workload of the columns.\n        SKEWONLY : Determines the columns to collect histograms based on the data distribution of the columns.")]
        public AnalyzeSizeEnum AnalyzeColumnSizeType
        {
            get { return analyzeColumnSizeType; }
            set { analyzeColumnSizeType = value; }
        }

        [GlobalizedName("Size")]
        [GlobalizedCategory("Options")]
        [PropertyOrder(2)]
        [GlobalizedDescription(@"Number of histogram buckets: Range [1,254].")]
        public int AnalyzeColumnSize
        {
            get { return analyzeColumnSize; }
            set { analyzeColumnSize = value; }
        }

        /// <summary>
        /// Decides per property descriptor whether it passes the filter, keyed on the property's
        /// name string.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "AnalyzeColumnSize":
                    // With Type set to AUTO, for example, this returns false and Size is filtered
                    // out; switching Type back to Integer lets it through again.
                    return analyzeColumnSizeType == AnalyzeSizeEnum.Integer;
            }
            return true;
        }
    }
}
