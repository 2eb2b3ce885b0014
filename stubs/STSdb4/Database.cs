// Replacement for STSdb4 (not served): STSdb4.Database, a storage engine keeping named ordered tables in one file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using STSdb4.Data;

namespace STSdb4.Database
{
    public static class STSdb
    {
        /// <summary>Opens the engine stored in the file (a new empty one when the file does not exist).</summary>
        public static IStorageEngine FromFile(string fileName)
        {
            return new StorageEngine(fileName);
        }
    }

    public interface IDescriptor
    {
        string Name { get; }
        Type KeyType { get; }
        Type RecordType { get; }
        IComparer<IData> KeyComparer { get; set; }
        object KeyPersist { get; }
    }

    public interface IXTable : IEnumerable<KeyValuePair<IData, IData>>
    {
        IDescriptor Descriptor { get; }
        IEnumerable<KeyValuePair<IData, IData>> Forward();
        IEnumerable<KeyValuePair<IData, IData>> Backward();
        long Count();
    }

    public interface ITable<TKey, TRecord> : IEnumerable<KeyValuePair<TKey, TRecord>>
    {
        IDescriptor Descriptor { get; }
        TRecord this[TKey key] { get; set; }
        void Replace(TKey key, TRecord record);
        void InsertOrIgnore(TKey key, TRecord record);
        void Delete(TKey key);
        void Clear();
        bool Exists(TKey key);
        bool TryGet(TKey key, out TRecord record);
        TRecord Find(TKey key);
        IEnumerable<KeyValuePair<TKey, TRecord>> Forward();
        IEnumerable<KeyValuePair<TKey, TRecord>> Backward();
        KeyValuePair<TKey, TRecord> FirstRow { get; }
        KeyValuePair<TKey, TRecord> LastRow { get; }
        long Count();
    }

    public interface IStorageEngine : IEnumerable<IDescriptor>, IDisposable
    {
        ITable<TKey, TRecord> OpenXTable<TKey, TRecord>(string name);
        bool TryGet(string name, out XTable table);
        bool Exists(string name);
        void Delete(string name);
        void Rename(string name, string newName);
        int Count { get; }
        void Commit();
        void Close();
    }

    /// <summary>Orders keys by their values, or by the comparer a caller sets.</summary>
    internal class KeyOrder : IComparer<IData>
    {
        public IComparer<IData> Inner;

        public int Compare(IData x, IData y)
        {
            if (Inner != null)
                return Inner.Compare(x, y);
            return System.Collections.Comparer.Default.Compare(x, y);
        }
    }

    /// <summary>Writes keys through the binary formatter of the engine's file.</summary>
    public class DataPersist
    {
    }

    [Serializable]
    internal class TableImage
    {
        public string KeyType;
        public string RecordType;
        public List<object> Keys = new List<object>();
        public List<object> Records = new List<object>();
    }

    public class Descriptor : IDescriptor
    {
        private readonly XTable table;

        internal Descriptor(XTable table, string name, Type keyType, Type recordType)
        {
            this.table = table;
            Name = name;
            KeyType = keyType;
            RecordType = recordType;
        }

        public string Name { get; internal set; }
        public Type KeyType { get; private set; }
        public Type RecordType { get; private set; }

        /// <summary>How the table's keys are written to the file.</summary>
        public object KeyPersist { get; } = new DataPersist();

        public IComparer<IData> KeyComparer
        {
            get { return table.Order.Inner; }
            set { table.Reorder(value); }
        }
    }

    /// <summary>A table of IData keys and records kept in key order.</summary>
    public class XTable : IXTable
    {
        internal KeyOrder Order = new KeyOrder();
        internal SortedDictionary<IData, IData> Rows;
        private readonly Descriptor descriptor;

        internal XTable(string name, Type keyType, Type recordType)
        {
            Rows = new SortedDictionary<IData, IData>(Order);
            descriptor = new Descriptor(this, name, keyType, recordType);
        }

        public IDescriptor Descriptor { get { return descriptor; } }

        internal void Rename(string newName)
        {
            descriptor.Name = newName;
        }

        internal void Reorder(IComparer<IData> comparer)
        {
            var rows = Rows.ToList();
            Order = new KeyOrder { Inner = comparer };
            Rows = new SortedDictionary<IData, IData>(Order);
            foreach (var row in rows)
                Rows[row.Key] = row.Value;
        }

        public IEnumerable<KeyValuePair<IData, IData>> Forward()
        {
            return Rows.ToList();
        }

        public IEnumerable<KeyValuePair<IData, IData>> Backward()
        {
            return Rows.Reverse().ToList();
        }

        public long Count()
        {
            return Rows.Count;
        }

        public IEnumerator<KeyValuePair<IData, IData>> GetEnumerator()
        {
            return Forward().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal TableImage ToImage()
        {
            var image = new TableImage { KeyType = Descriptor.KeyType.AssemblyQualifiedName, RecordType = Descriptor.RecordType.AssemblyQualifiedName };
            foreach (var row in Rows)
            {
                image.Keys.Add(ValueOf(row.Key));
                image.Records.Add(ValueOf(row.Value));
            }
            return image;
        }

        internal static XTable FromImage(string name, TableImage image)
        {
            var keyType = Type.GetType(image.KeyType);
            var recordType = Type.GetType(image.RecordType);
            var table = new XTable(name, keyType, recordType);
            for (int i = 0; i < image.Keys.Count; i++)
                table.Rows[Wrap(keyType, image.Keys[i])] = Wrap(recordType, image.Records[i]);
            return table;
        }

        private static object ValueOf(IData data)
        {
            return data == null ? null : data.GetType().GetField("Value").GetValue(data);
        }

        private static IData Wrap(Type type, object value)
        {
            return (IData)Activator.CreateInstance(typeof(Data<>).MakeGenericType(type), new object[] { value });
        }
    }

    /// <summary>The typed face of an XTable.</summary>
    public class XTablePortable<TKey, TRecord> : ITable<TKey, TRecord>
    {
        internal readonly XTable Table;

        internal XTablePortable(XTable table)
        {
            Table = table;
        }

        public IDescriptor Descriptor { get { return Table.Descriptor; } }

        private static IData Key(TKey key)
        {
            return new Data<TKey>(key);
        }

        private static KeyValuePair<TKey, TRecord> Pair(KeyValuePair<IData, IData> row)
        {
            return new KeyValuePair<TKey, TRecord>(((Data<TKey>)row.Key).Value, ((Data<TRecord>)row.Value).Value);
        }

        public TRecord this[TKey key]
        {
            get
            {
                TRecord record;
                if (!TryGet(key, out record))
                    throw new KeyNotFoundException(String.Format("The key {0} is not in table {1}.", key, Descriptor.Name));
                return record;
            }
            set { Table.Rows[Key(key)] = new Data<TRecord>(value); }
        }

        public void Replace(TKey key, TRecord record)
        {
            this[key] = record;
        }

        public void InsertOrIgnore(TKey key, TRecord record)
        {
            if (!Exists(key))
                this[key] = record;
        }

        public void Delete(TKey key)
        {
            Table.Rows.Remove(Key(key));
        }

        public void Clear()
        {
            Table.Rows.Clear();
        }

        public bool Exists(TKey key)
        {
            return Table.Rows.ContainsKey(Key(key));
        }

        public bool TryGet(TKey key, out TRecord record)
        {
            IData data;
            if (Table.Rows.TryGetValue(Key(key), out data))
            {
                record = ((Data<TRecord>)data).Value;
                return true;
            }
            record = default(TRecord);
            return false;
        }

        public TRecord Find(TKey key)
        {
            TRecord record;
            TryGet(key, out record);
            return record;
        }

        public IEnumerable<KeyValuePair<TKey, TRecord>> Forward()
        {
            return Table.Forward().Select(Pair);
        }

        public IEnumerable<KeyValuePair<TKey, TRecord>> Backward()
        {
            return Table.Backward().Select(Pair);
        }

        public KeyValuePair<TKey, TRecord> FirstRow { get { return Pair(Table.Rows.First()); } }

        public KeyValuePair<TKey, TRecord> LastRow { get { return Pair(Table.Rows.Last()); } }

        public long Count()
        {
            return Table.Rows.Count;
        }

        public IEnumerator<KeyValuePair<TKey, TRecord>> GetEnumerator()
        {
            return Forward().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Keeps its tables in memory and writes all of them to its file on Commit; opening reads the
    /// last committed state back. Changes not committed are lost on Close, as in STSdb.
    /// </summary>
    public class StorageEngine : IStorageEngine
    {
        private readonly string fileName;
        private Dictionary<string, XTable> tables = new Dictionary<string, XTable>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The stub reads the whole file at once with BinaryFormatter and keeps every table in
        /// memory, whereas the real STSdb4 engine keeps its tables on disk in its own file format,
        /// so a file written by one cannot be opened by the other.
        /// </summary>
        public StorageEngine(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(fileName) && new FileInfo(fileName).Length > 0)
            {
                using (var stream = File.OpenRead(fileName))
                {
                    var images = (Dictionary<string, TableImage>)new BinaryFormatter().Deserialize(stream);
                    foreach (var image in images)
                        tables[image.Key] = XTable.FromImage(image.Key, image.Value);
                }
            }
        }

        public ITable<TKey, TRecord> OpenXTable<TKey, TRecord>(string name)
        {
            XTable table;
            if (!tables.TryGetValue(name, out table))
                tables[name] = table = new XTable(name, typeof(TKey), typeof(TRecord));
            else if (table.Descriptor.KeyType != typeof(TKey) || table.Descriptor.RecordType != typeof(TRecord))
                throw new ArgumentException(String.Format("Table {0} is stored with other key or record types.", name));
            return new XTablePortable<TKey, TRecord>(table);
        }

        public bool TryGet(string name, out XTable table)
        {
            return tables.TryGetValue(name, out table);
        }

        public bool Exists(string name)
        {
            return tables.ContainsKey(name);
        }

        public void Delete(string name)
        {
            tables.Remove(name);
        }

        public void Rename(string name, string newName)
        {
            if (tables.ContainsKey(newName))
                throw new ArgumentException(String.Format("Table {0} already exists.", newName));
            XTable table;
            if (!tables.TryGetValue(name, out table))
                throw new KeyNotFoundException(String.Format("Table {0} does not exist.", name));
            tables.Remove(name);
            table.Rename(newName);
            tables[newName] = table;
        }

        public int Count { get { return tables.Count; } }

        /// <summary>
        /// Each call serializes every table anew with BinaryFormatter into a side file and swaps
        /// that file in, whereas the real STSdb4 engine writes its changes into its own file
        /// format.
        /// </summary>
        public void Commit()
        {
            var images = tables.ToDictionary(t => t.Key, t => t.Value.ToImage());
            string temp = fileName + ".commit";
            using (var stream = File.Create(temp))
                new BinaryFormatter().Serialize(stream, images);
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(temp, fileName);
        }

        public void Close()
        {
            tables = new Dictionary<string, XTable>(StringComparer.OrdinalIgnoreCase);
        }

        public void Dispose()
        {
            Close();
        }

        public IEnumerator<IDescriptor> GetEnumerator()
        {
            return tables.Values.Select(t => t.Descriptor).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
