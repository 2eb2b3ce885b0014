// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Quest.FastData
{
    /// <summary>
    /// Writes and reads one value of a type to a binary stream. Serializers are registered per type;
    /// a type without one falls back to the binary formatter.
    /// </summary>
    [Serializable]
    public abstract class FastSerialize
    {
        private static readonly Dictionary<Type, FastSerialize> serializers = new Dictionary<Type, FastSerialize>();

        static FastSerialize()
        {
            RegisterTypeSerializer(typeof(string), new Primitive(w => w.ReadString(), (w, o) => w.Write((string)o)));
            RegisterTypeSerializer(typeof(int), new Primitive(r => r.ReadInt32(), (w, o) => w.Write((int)o)));
            RegisterTypeSerializer(typeof(long), new Primitive(r => r.ReadInt64(), (w, o) => w.Write((long)o)));
            RegisterTypeSerializer(typeof(short), new Primitive(r => r.ReadInt16(), (w, o) => w.Write((short)o)));
            RegisterTypeSerializer(typeof(byte), new Primitive(r => r.ReadByte(), (w, o) => w.Write((byte)o)));
            RegisterTypeSerializer(typeof(bool), new Primitive(r => r.ReadBoolean(), (w, o) => w.Write((bool)o)));
            RegisterTypeSerializer(typeof(decimal), new Primitive(r => r.ReadDecimal(), (w, o) => w.Write((decimal)o)));
            RegisterTypeSerializer(typeof(double), new Primitive(r => r.ReadDouble(), (w, o) => w.Write((double)o)));
            RegisterTypeSerializer(typeof(float), new Primitive(r => r.ReadSingle(), (w, o) => w.Write((float)o)));
            RegisterTypeSerializer(typeof(DateTime), new Primitive(r => DateTime.FromBinary(r.ReadInt64()), (w, o) => w.Write(((DateTime)o).ToBinary())));
            RegisterTypeSerializer(typeof(TimeSpan), new Primitive(r => new TimeSpan(r.ReadInt64()), (w, o) => w.Write(((TimeSpan)o).Ticks)));
            RegisterTypeSerializer(typeof(Guid), new Primitive(r => new Guid(r.ReadBytes(16)), (w, o) => w.Write(((Guid)o).ToByteArray())));
            RegisterTypeSerializer(typeof(byte[]), new Primitive(r => r.ReadBytes(r.ReadInt32()), (w, o) => { var b = (byte[])o; w.Write(b.Length); w.Write(b); }));
        }

        public abstract object Deserialize(BinaryReader inStream);

        /// <summary>Writes obj; false when the value cannot be written.</summary>
        public abstract bool Serialize(BinaryWriter outStream, object obj);

        public static void RegisterTypeSerializer(Type type, FastSerialize serializer)
        {
            lock (serializers)
            {
                serializers[type] = serializer;
            }
        }

        public static FastSerialize GetSerializer(Type type)
        {
            lock (serializers)
            {
                FastSerialize result;
                if (type != null && serializers.TryGetValue(type, out result))
                    return result;
            }
            return Formatter.Instance;
        }

        /// <summary>Tag byte: 0 null, 1 DBNull, 2 a value.</summary>
        [Serializable]
        private sealed class Primitive : FastSerialize
        {
            private readonly Func<BinaryReader, object> read;
            private readonly Action<BinaryWriter, object> write;

            public Primitive(Func<BinaryReader, object> read, Action<BinaryWriter, object> write)
            {
                this.read = read;
                this.write = write;
            }

            public override object Deserialize(BinaryReader inStream)
            {
                switch (inStream.ReadByte())
                {
                    case 0: return null;
                    case 1: return DBNull.Value;
                    default: return read(inStream);
                }
            }

            public override bool Serialize(BinaryWriter outStream, object obj)
            {
                if (obj == null)
                    outStream.Write((byte)0);
                else if (obj is DBNull)
                    outStream.Write((byte)1);
                else
                {
                    outStream.Write((byte)2);
                    write(outStream, obj);
                }
                return true;
            }
        }

        /// <summary>Any serializable value, as a length-prefixed binary formatter image.</summary>
        [Serializable]
        private sealed class Formatter : FastSerialize
        {
            public static readonly Formatter Instance = new Formatter();

            public override object Deserialize(BinaryReader inStream)
            {
                int length = inStream.ReadInt32();
                if (length < 0)
                    return null;
                using (var ms = new MemoryStream(inStream.ReadBytes(length)))
                    return new BinaryFormatter().Deserialize(ms);
            }

            public override bool Serialize(BinaryWriter outStream, object obj)
            {
                if (obj == null)
                {
                    outStream.Write(-1);
                    return true;
                }
                using (var ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, obj);
                    outStream.Write((int)ms.Length);
                    outStream.Write(ms.ToArray());
                }
                return true;
            }
        }
    }
}
