// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quest.Toad.Analyst
{
    /// <summary>The analyst actions' checks.</summary>
    public static partial class AnalystActionManager
    {
        /// <summary>Whether the system enforces FIPS-compliant algorithms (the Lsa FipsAlgorithmPolicy setting).</summary>
        public static bool FipsEnforced()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy"))
                {
                    object value = key != null ? key.GetValue("Enabled") : null;
                    return value is int && (int)value != 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void ShowFipsMessage()
        {
            MessageBox.Show("This feature is not available while the system enforces FIPS-compliant algorithms.", "Toad", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
