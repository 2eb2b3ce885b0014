using System.IO;
using System.Text;

namespace Quest.FastETL
{
    /// <summary>A BinaryWriter that leaves its stream open when disposed.</summary>
    public class UnclosedBinaryWriter : BinaryWriter
    {
        public UnclosedBinaryWriter(Stream stream) : base(stream, Encoding.UTF8, true) { }
    }

    /// <summary>A BinaryReader that leaves its stream open when disposed.</summary>
    public class UnclosedBinaryReader : BinaryReader
    {
        public UnclosedBinaryReader(Stream stream) : base(stream, Encoding.UTF8, true) { }
    }
}
