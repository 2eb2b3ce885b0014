// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Microsoft.Win32;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>Whether this is a beta build (it is not).</summary>
        public static bool IsBeta { get { return false; } }

        /// <summary>Whether the Visual C++ 2010 runtime is registered (its VCRedist key says Installed=1).</summary>
        public static bool IsVcredist2010Installed
        {
            get
            {
                foreach (string arch in new[] { "x86", "x64" })
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0\VC\VCRedist\" + arch))
                    {
                        if (key != null && System.Convert.ToInt32(key.GetValue("Installed", 0)) == 1) return true;
                    }
                }
                return false;
            }
        }
    }
}
