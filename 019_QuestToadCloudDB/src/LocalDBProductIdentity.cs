// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.IO;

namespace Quest.Toad.CloudDB
{
    /// <summary>Paths of the local hub as a 32-bit process sees them.</summary>
    public static class LocalDBProductIdentity
    {
        /// <summary>On a 64-bit Windows, System32 seen from a 32-bit process is SysWOW64; elsewhere the path as it is.</summary>
        public static string ReplaceSystem32WithSysWOW64(string path)
        {
            if (string.IsNullOrEmpty(path) || !Environment.Is64BitOperatingSystem || Environment.Is64BitProcess || Path.DirectorySeparatorChar != '\\') return path;
            return path.Replace("\\System32\\", "\\SysWOW64\\");
        }
    }
}
