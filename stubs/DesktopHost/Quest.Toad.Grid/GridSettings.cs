// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Grid
{
    /// <summary>The grid options of the application (date and time formats).</summary>
    public partial class GridSettings
    {
        private static readonly GridSettings _instance = new GridSettings();
        public static GridSettings Instance { get { return _instance; } }
        public string DateFormat { get; set; } = "yyyy-MM-dd";
        public string TimeFormat { get; set; } = "HH:mm:ss";
        public string DateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm:ss";
        public void SetDateTimeFormat(FormatInfo format) { format.FormatType = FormatType.DateTime; }
        public void SetDateTimeRepository(RepositoryItem item) { }
    }
}
