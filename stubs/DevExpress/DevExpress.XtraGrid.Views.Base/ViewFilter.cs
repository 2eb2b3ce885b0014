// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.ObjectModel;
namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>The filters a view remembers (most recently used).</summary>
    public class ViewFilter : Collection<ColumnFilterInfo>
    {
        public string Expression { get; set; }
    }
}
