// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemDateEdit
    {
        /// <summary>Earliest and latest dates the editor accepts.</summary>
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
    }
}
