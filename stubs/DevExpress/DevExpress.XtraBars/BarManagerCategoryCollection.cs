// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DevExpress.XtraBars
{
    public partial class BarManagerCategoryCollection : List<BarManagerCategory>
    {
        public BarManagerCategory this[string name]
        {
            get { return this.FirstOrDefault(c => c.Name == name); }
        }
    }
}
