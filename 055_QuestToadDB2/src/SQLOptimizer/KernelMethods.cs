/*
 * Imports the kernel32 LoadLibrary, GetProcAddress and FreeLibrary functions: a library is loaded
 * to a handle, functions are looked up through that handle, and then the library is freed.
 */
using System;
using System.Runtime.InteropServices;

namespace Quest.Toad.DB2.SQLOptimizer
{
    static class KernelMethods
    {
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName); 

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
