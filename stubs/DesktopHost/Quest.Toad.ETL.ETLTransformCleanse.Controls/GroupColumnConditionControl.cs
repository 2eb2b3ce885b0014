// Stand-in for the desktop host's transform-and-cleanse dialog: the row that edits one group-column condition.
using Quest.Toad.Controls;

namespace Quest.Toad.ETL.ETLTransformCleanse.Controls
{
    public partial class GroupColumnConditionControl : BaseUserControl
    {
        public string ColumnName { get; set; }
        public string Operator { get; set; }
        public string[] Values { get; set; }
    }
}
