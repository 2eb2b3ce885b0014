// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.Spreadsheet
{
    public partial class DefinedName
    {
        public string Name { get; set; }
        public string RefersTo { get; set; }
        public Range Range { get; set; }
    }
}
