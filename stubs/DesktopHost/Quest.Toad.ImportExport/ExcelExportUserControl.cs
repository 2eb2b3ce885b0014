// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ImportExport
{
    /// <summary>The Excel export page; plug-ins ask it which Excel is installed.</summary>
    public partial class ExcelExportUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>The installed Excel version from the registry, 0.0 when none (as on this machine).</summary>
        public static Version ExcelVersionFromRegistry()
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer"))
                {
                    string v = key == null ? null : key.GetValue(null) as string;
                    int n;
                    return new Version(v != null && int.TryParse(v.Substring(v.LastIndexOf('.') + 1), out n) ? n : 0, 0);
                }
            }
            catch (Exception) { return new Version(0, 0); }
        }
    }
}
