// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>A condition of the filter editor: a column and its operator.</summary>
    public class ClauseNode
    {
        public ClauseNode(DevExpress.Data.Filtering.OperandProperty firstOperand) { FirstOperand = firstOperand; }
        public DevExpress.Data.Filtering.OperandProperty FirstOperand { get; private set; }
    }
}
