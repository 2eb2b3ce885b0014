using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Quest.Toad.Oracle.Debugger {

    /// <summary>
    /// Binary buffer for packet bodies in big-endian order. On little-endian machines every
    /// multi-byte value is byte-reversed on the way in and out.
    /// </summary>
    internal sealed class DataStream : IDisposable {

        private MemoryStream stream;
        private long index;
        /// <summary>
        /// True on little-endian hosts, where values must be reversed to match the big-endian wire
        /// order.
        /// </summary>
        private bool flip;
        private Worker state;

        /// <summary>
        /// Construct a new DataStream
        /// </summary>
        public DataStream() {
            stream = new MemoryStream();
            flip = BitConverter.IsLittleEndian;
        }

        /// <summary>
        /// Construct a new DataStream
        /// </summary>
        /// <param name="state">Associated worker state</param>
        public DataStream(Worker state) {
            // With a null state no stream is created, so any later read, write or Close throws.
            // Dispose still works.
            flip = BitConverter.IsLittleEndian;
            if (state != null) {
                this.state = state;
                // The stream wraps the worker's buffer directly, starting just past the packet
                // header. It is writable but fixed in size, so writing past state.Size minus the
                // header size throws.
                stream = new MemoryStream(state.Buffer, Marshal.SizeOf(typeof(JdwpPacketHeader)),
                        state.Size - Marshal.SizeOf(typeof(JdwpPacketHeader)), true);
                Rewind();
            }
        }

        /// <summary>
        /// Close the stream
        /// </summary>
        public void Close() {
            stream.Close();
        }

        /// <summary>
        /// Advance the index of the data stream
        /// </summary>
        /// <param name="size">Number of bytes to advance the index by</param>
        private void AdvanceIndex(int size) {
            // The index becomes the position the pending write will end at. The write methods
            // call this before each write.
            index = stream.Position + size;
            if (state != null) {
                // After every write the worker's Size is overwritten with the body length written
                // so far, which excludes the header.
                state.Size = (int)index;
            }
        }

        /// <summary>
        /// Read a string value from the stream
        /// </summary>
        /// <returns>String value read from the stream</returns>
        public string ReadString() {
            int size = ReadInt();
            // At the end of the data this returns an empty string instead of throwing. The length
            // int has still been consumed.
            if (stream.Position == stream.Length) { return string.Empty; }
            // Rejects a negative length or one that is larger than the bytes left, before the
            // buffer is allocated.
            if (size < 0 || size > stream.Length - stream.Position) {
                throw new InvalidDataException("String length exceeds the remaining packet data.");
            }
            byte[] data = new byte[size];
            stream.Read(data, 0, size);
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Read a int value from the stream
        /// </summary>
        /// <returns>int value read from the stream</returns>
        public int ReadInt() {
            byte[] data = new byte[4];
            // A short read is not detected. Missing bytes stay zero.
            stream.Read(data, 0, 4);
            int value = BitConverter.ToInt32(data, 0);
            if (!flip)
                return value;
            return JdwpHelper.EndianFlip(value);
        }

        /// <summary>
        /// Read a short value from the stream
        /// </summary>
        /// <returns>short value read from the stream</returns>
        public short ReadShort() {
            byte[] data = new byte[2];
            stream.Read(data, 0, 2);
            short value = BitConverter.ToInt16(data, 0);
            if (!flip)
                return value;
            return JdwpHelper.EndianFlip(value);
        }

        /// <summary>
        /// Read a byte value from the stream
        /// </summary>
        /// <returns>byte value read from the stream</returns>
        public byte ReadByte() {
            byte[] data = new byte[1];
            stream.Read(data, 0, 1);
            return data[0];
        }

        /// <summary>
        /// Read a bool value from the stream
        /// </summary>
        /// <returns>bool value read from the stream</returns>
        public bool ReadBool() {
            byte[] data = new byte[1];
            stream.Read(data, 0, 1);
            // Any nonzero byte reads as true.
            return BitConverter.ToBoolean(data, 0);
        }

        /// <summary>
        /// Read a int64 value from the stream
        /// </summary>
        public long ReadInt64() {
            byte[] data = new byte[8];
            stream.Read(data, 0, 8);
            long value = BitConverter.ToInt64(data, 0);
            if (!flip)
                return value;
            return JdwpHelper.EndianFlip(value);
        }

        /// <summary>
        /// Read a long value from the stream
        /// </summary>
        public long ReadIdentifier(int idSize) {
            byte[] data = new byte[8];
            // idSize above 8 gives a negative offset and throws. Negative results are never
            // sign-extended.
            stream.Read(data, data.Length - idSize, idSize);
            if (flip) {
                Array.Reverse(data);
            }
            long value = BitConverter.ToInt64(data, 0);
            return value;
        }

        /// <summary>
        /// Read a raw buffer from the stream
        /// </summary>
        /// <param name="data">array to put the data</param>
        /// <param name="offset">offset from which to put the data</param>
        /// <param name="size">size of the buffer to read</param>
        public void ReadRawBuffer(byte[] data, int offset, int size) {
            stream.Read(data, offset, size);
        }

        /// <summary>
        /// Write a string value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteString(string value) {
            byte[] data = Encoding.UTF8.GetBytes(value);
            WriteInt(data.Length);
            AdvanceIndex(data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Write a int value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteInt(int value) {
            byte[] data = BitConverter.GetBytes(value);
            if (flip) {
                Array.Reverse(data);
            }
            AdvanceIndex(data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Write a short value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteShort(short value) {
            byte[] data = BitConverter.GetBytes(value);
            if (flip) {
                Array.Reverse(data);
            }
            AdvanceIndex(data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Write an Int64 value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteInt64(long value) {
            byte[] data = BitConverter.GetBytes(value);
            if (flip) {
                Array.Reverse(data);
            }
            AdvanceIndex(data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Write a byte value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteByte(byte value) {
            AdvanceIndex(1);
            stream.Write(new byte[1] { value }, 0, 1);
        }

        /// <summary>
        /// Write a bool value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteBool(bool value) {
            if (value) {
                WriteByte(1);
            } else {
                WriteByte(0);
            }
        }

        /// <summary>
        /// Write an identifier value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        public void WriteIdentifier(long value, int idSize) {
            byte[] data = BitConverter.GetBytes(value);
            if (flip) {
                // Only the low idSize bytes are reversed. For example, 0x0102 with idSize 4 is
                // written as 00 00 01 02. Higher bytes are dropped.
                Array.Reverse(data, 0, idSize);
            }
            AdvanceIndex(idSize);
            stream.Write(data, 0, idSize);
        }

        /// <summary>
        /// Write a raw buffer to the stream
        /// </summary>
        /// <param name="data">array to get the data</param>
        /// <param name="offset">offset from which to get the data</param>
        /// <param name="size">size of the buffer to write</param>
        public void WriteRawBuffer(byte[] data, int offset, int size) {
            // The index advances by the number of bytes written.
            AdvanceIndex(size);
            stream.Write(data, offset, size);
        }

        /// <summary>
        /// Rewind the stream
        /// </summary>
        public void Rewind() {
            stream.Position = 0;
        }

        /// <summary>
        /// Retrieve the index of the stream
        /// </summary>
        public long Index {
            get { return index; }
        }

        /// <summary>
        /// Get the buffer
        /// </summary>
        public byte[] GetDataBuffer() {
            return null;
        }

        /// <summary>
        /// Dispose sets stream to null, so any later member call throws NullReferenceException.
        /// </summary>
        public void Dispose() {
            if (stream != null) {
                stream.Close();
            }
            stream = null;
            GC.SuppressFinalize(this);
        }

    }
}
