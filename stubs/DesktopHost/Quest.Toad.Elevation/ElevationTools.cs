// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Security.Principal;

namespace Quest.Toad.Elevation
{
    /// <summary>Whether the process runs on Windows Vista or later, and whether it runs elevated.</summary>
    public static class ElevationTools
    {
        public static bool IsReallyVista()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static bool IsElevated()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return false;
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
