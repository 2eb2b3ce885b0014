using System.Runtime.InteropServices;

namespace Quest.Toad.Oracle.Debugger
{
    /// <summary>
    /// Defines a Jdwp Packet header.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct JdwpPacketHeader
    {
        /// <summary>
        /// The total length in the bytes of  the packet
        /// </summary>
        [FieldOffset(0)]
        public int Length;

        /// <summary>
        /// Layout is fixed at one-byte packing to match the wire header: 4-byte length, 4-byte id,
        /// 1-byte flags, then 2 bytes.
        /// </summary>
        [FieldOffset(4)]
        public int ID;

        [FieldOffset(8)]
        [MarshalAs(UnmanagedType.U1)]
        public bool Flags;

        [FieldOffset(9)]
        [MarshalAs(UnmanagedType.U1)]
        public byte CommandSet;

        [FieldOffset(10)]
        [MarshalAs(UnmanagedType.U1)]
        public byte Command;

        /// <summary>
        /// Overlaps CommandSet and Command at offset 9: a command packet reads those two bytes, a
        /// reply packet reads them as one error code.
        /// </summary>
        [FieldOffset(9)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort ErrorCode;
    }
}
