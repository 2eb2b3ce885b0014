// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;

namespace Quest.Toad.Util
{
    public static partial class UnmanagedUtils
    {
        /// <summary>Whether a Windows executable or library is built for 64-bit (its PE machine type).</summary>
        public static bool Is64Bit(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                stream.Seek(0x3C, SeekOrigin.Begin);
                int peOffset = reader.ReadInt32();
                stream.Seek(peOffset + 4, SeekOrigin.Begin);
                ushort machine = reader.ReadUInt16();
                // AMD64 and IA64.
                return machine == 0x8664 || machine == 0x200;
            }
        }
    }
}
