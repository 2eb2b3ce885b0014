/*
 * Win32 kernel32 entry points for loading a native library at run time: LoadLibrary returns a
 * module handle, GetProcAddress finds an export in it, and FreeLibrary releases it.
 */
using System.Runtime.InteropServices;

namespace Quest.Toad.SAP.SQLOptimizer
{
    #region static class KernelMethods
    static internal class KernelMethods
    {
        [DllImport("kernel32.dll")]
        public static extern System.IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern System.IntPtr GetProcAddress(System.IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(System.IntPtr hModule);
    }
    #endregion
}
