/*
 * Turns byte arrays into integers through BinaryReader, which reads little-endian, and appends one
 * array to another. The Last and Nth readers copy the wanted 4 or 8 bytes into a fresh array and
 * pass it to the matching First reader.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Analytics.Utils
{    
    public static class ByteExtensions
    {
        /// <summary>
        /// Lazy iterator: the stream opens on the first MoveNext and is disposed when enumeration
        /// ends. It yields one value per 4 bytes, so a length that is not a multiple of 4 makes the
        /// last ReadUInt32 throw EndOfStreamException.
        /// </summary>
        public static IEnumerable<UInt32> ReadUInt32All(this byte[] value)
        {
            using (var str = new MemoryStream(value))
            using (var rdr = new BinaryReader(str))
                for (int pos = 0, length = value.Length; pos < length; pos += sizeof(UInt32))
                    yield return rdr.ReadUInt32();
        }

        public static UInt32 ReadUInt32First(this byte[] value) 
        {
            using (var str = new MemoryStream(value))
            using (var rdr = new BinaryReader(str))            
                return rdr.ReadUInt32();            
        }

        public static UInt32 ReadUInt32Last(this byte[] data)
        {
            // For a 10-byte array start is 6, covering bytes 6 to 9; an array shorter than 4 gives
            // a negative start and Array.Copy throws.
            int start = data.Length - 4;
            byte[] indata = new byte[4];
            Array.Copy(data, start, indata, 0, indata.Length);
            return ReadUInt32First(indata);
        }

        public static Int64 ReadInt64First(this byte[] value)
        {
            using (var str = new MemoryStream(value))
            using (var rdr = new BinaryReader(str))
                return rdr.ReadInt64();
        }

        public static Int64 ReadInt64Last(this byte[] data)
        {
            int start = data.Length - 8;
            byte[] indata = new byte[8];
            Array.Copy(data, start, indata, 0, indata.Length);
            return ReadInt64First(indata);
        }

        public static IEnumerable<Int64> ReadInt64All(this byte[] value)
        {
            using (var str = new MemoryStream(value))
            using (var rdr = new BinaryReader(str))
                for (int pos = 0, length = value.Length; pos < length; pos += sizeof(Int64))
                    yield return rdr.ReadInt64();
        }

        public static Int64 ReadNthInt64(this byte[] data, int position)
        {
            // Position is 1-based: position 1 reads bytes 0 to 7, position 3 reads bytes 16 to 23.
            int start = position * 8 - 8;
            byte[] indata = new byte[8];
            Array.Copy(data, start, indata, 0, indata.Length);
            return ReadInt64First(indata);
        }

        public static byte[] append(this byte[] data, byte[] appendData)
        {
            int i = data.Length;
            // Array.Resize makes a new array and moves only the local reference, so callers must
            // use the returned array.
            Array.Resize(ref data, data.Length + appendData.Length);
            foreach (byte b in appendData)
            {
                data[i] = b;
                i++;
            }
            return data;
        }
    }
}
