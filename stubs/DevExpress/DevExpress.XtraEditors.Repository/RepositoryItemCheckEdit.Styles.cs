// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public BorderStyles BorderStyle { get; set; }
        /// <summary>How a null value is drawn.</summary>
        public StyleIndeterminate NullStyle { get; set; }
    }
}
