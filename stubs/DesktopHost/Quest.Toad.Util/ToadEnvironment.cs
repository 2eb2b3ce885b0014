// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Util
{
    public static class ToadEnvironment
    {
        public static bool IsApp64Bit() { return Environment.Is64BitProcess; }

        public static bool IsOS64Bit() { return Environment.Is64BitOperatingSystem; }
    }
}
