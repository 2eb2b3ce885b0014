/*
 * Records or replays the result of one catalog query in a binary snapshot; the constructor chooses
 * which. The writer form copies a live IDataReader to the stream as it is read, and the reader
 * form serves the same rows back from the stream. Both use one layout: query name, column count,
 * each column's name and type name, then a true flag and the values for each row, and one false
 * flag at the end. Close reads up to that end mark, so several readers can follow one another on
 * the same stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// The rows of one catalog query in a snapshot. Written: wraps the live reader and records
    /// the query name, the columns and each row read (then an end mark); read: replays them.
    /// </summary>
    public class CNS2DataReader : CNSDataReaderBase
    {
        /// <summary>
        /// Exactly one of m_source and m_reader is set, and Read and Close branch on which one it
        /// is.
        /// </summary>
        private readonly IDataReader m_source;
        private readonly BinaryWriter m_writer;
        private readonly BinaryReader m_reader;
        private readonly string[] m_names;
        private readonly Type[] m_types;
        /// <summary>
        /// The current row. It stays null until the first successful Read, so GetValue fails before
        /// then.
        /// </summary>
        private object[] m_row;
        /// <summary>
        /// Set once the end mark is written or read. After that Read returns false at once, so the
        /// end mark is never written twice.
        /// </summary>
        private bool m_ended;

        public string Queryname { get; private set; }

        /// <summary>Replays one recorded query from the snapshot stream.</summary>
        public CNS2DataReader(BinaryReader reader)
        {
            m_reader = reader;
            Queryname = reader.ReadString();
            int n = reader.ReadInt32();
            m_names = new string[n];
            m_types = new Type[n];
            for (int i = 0; i < n; i++)
            {
                m_names[i] = reader.ReadString();
                // Type.GetType on a bare full name finds only core-library types or types of the
                // calling assembly; any other name falls back to object.
                m_types[i] = Type.GetType(reader.ReadString()) ?? typeof(object);
            }
        }

        /// <summary>Reads the live rows and records them in the snapshot stream.</summary>
        public CNS2DataReader(string queryName, IDataReader source, BinaryWriter writer)
        {
            m_source = source;
            m_writer = writer;
            Queryname = queryName;
            int n = source.FieldCount;
            m_names = new string[n];
            m_types = new Type[n];
            // A null query name is recorded as empty, while Queryname itself keeps null.
            writer.Write(queryName ?? string.Empty);
            writer.Write(n);
            for (int i = 0; i < n; i++)
            {
                m_names[i] = source.GetName(i);
                m_types[i] = source.GetFieldType(i) ?? typeof(object);
                writer.Write(m_names[i]);
                // Records the full type name, which the replay constructor resolves with
                // Type.GetType.
                writer.Write(m_types[i].FullName);
            }
        }

        public override int FieldCount { get { return m_names.Length; } }
        public override string GetName(int i) { return m_names[i]; }
        public override Type GetFieldType(int i) { return m_types[i]; }
        public override object GetValue(int i) { return m_row[i]; }

        public override bool Read()
        {
            if (m_ended)
                return false;
            if (m_reader != null)
            {
                // A false flag is the end mark written by the recording side.
                if (!m_reader.ReadBoolean())
                {
                    m_ended = true;
                    return false;
                }
                m_row = new object[m_names.Length];
                for (int i = 0; i < m_row.Length; i++)
                    m_row[i] = ReadValue(m_reader);
                return true;
            }
            if (!m_source.Read())
            {
                m_ended = true;
                // Writes the end mark and flushes, so the stream holds a complete query even if
                // the caller never calls Close.
                m_writer.Write(false);
                m_writer.Flush();
                return false;
            }
            m_row = new object[m_names.Length];
            // GetValues fills the array from the live row before it is recorded.
            m_source.GetValues(m_row);
            m_writer.Write(true);
            foreach (object v in m_row)
                WriteValue(m_writer, v);
            return true;
        }

        /// <summary>Rows not read yet are recorded too, so the snapshot stays readable.</summary>
        public override void Close()
        {
            if (m_source != null)
            {
                // In record mode the rows not read yet are still written, followed by the end
                // mark, before the live reader is closed. In replay mode the loop skips to just
                // after the end mark, leaving the stream at the next query.
                while (Read()) { }
                m_source.Close();
            }
            else
            {
                while (Read()) { }
            }
        }

        /// <summary>
        /// Writes a one-byte kind tag and then the value. A null or DBNull gets a tag alone; an int
        /// 5 gets tag 2 and then four bytes.
        /// </summary>
        private static void WriteValue(BinaryWriter w, object v)
        {
            if (v == null || v is DBNull) { w.Write((byte)0); return; }
            if (v is string) { w.Write((byte)1); w.Write((string)v); return; }
            if (v is int) { w.Write((byte)2); w.Write((int)v); return; }
            if (v is long) { w.Write((byte)3); w.Write((long)v); return; }
            if (v is short) { w.Write((byte)4); w.Write((short)v); return; }
            if (v is decimal) { w.Write((byte)5); w.Write((decimal)v); return; }
            if (v is double) { w.Write((byte)6); w.Write((double)v); return; }
            // ToBinary keeps the DateTime's Kind, which DateTime.FromBinary restores on replay.
            if (v is DateTime) { w.Write((byte)7); w.Write(((DateTime)v).ToBinary()); return; }
            if (v is bool) { w.Write((byte)8); w.Write((bool)v); return; }
            // The length is written before the bytes, because ReadBytes needs it to know how many
            // bytes to read.
            if (v is byte[]) { w.Write((byte)9); w.Write(((byte[])v).Length); w.Write((byte[])v); return; }
            if (v is float) { w.Write((byte)10); w.Write((float)v); return; }
            if (v is TimeSpan) { w.Write((byte)11); w.Write(((TimeSpan)v).Ticks); return; }
            // Any other type is stored under the string tag as invariant-culture text, so it
            // replays as a string, not as its original type.
            w.Write((byte)1);
            w.Write(Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        private static object ReadValue(BinaryReader r)
        {
            switch (r.ReadByte())
            {
                // A null tag always comes back as DBNull.Value, even when a plain null was
                // recorded.
                case 0: return DBNull.Value;
                case 1: return r.ReadString();
                case 2: return r.ReadInt32();
                case 3: return r.ReadInt64();
                case 4: return r.ReadInt16();
                case 5: return r.ReadDecimal();
                case 6: return r.ReadDouble();
                case 7: return DateTime.FromBinary(r.ReadInt64());
                case 8: return r.ReadBoolean();
                case 9: return r.ReadBytes(r.ReadInt32());
                case 10: return r.ReadSingle();
                case 11: return new TimeSpan(r.ReadInt64());
            }
            // Reached when the tag byte matches no case above.
            throw new InvalidDataException("The snapshot holds an unknown value kind.");
        }
    }
}
