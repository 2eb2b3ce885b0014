// Own code: the model's keyed collections of nodes and of compared pairs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>Ordered collection of model nodes, indexed by each node's RealFullID.</summary>
    [Serializable]
    public class NodeCollection : IList<ICNSNode>, IList
    {
        /// <summary>
        /// Keeps insertion order. Add skips null, but Insert and the int indexer setter can store
        /// null, which is why the lookups below skip null entries.
        /// </summary>
        private readonly List<ICNSNode> _items = new List<ICNSNode>();
        /// <summary>
        /// Marked not to be serialized, so after deserialization it is null and is rebuilt on first
        /// use. Every change except Add drops it rather than patching it.
        /// </summary>
        [NonSerialized] private Dictionary<NodeId, ICNSNode> _index;

        private Dictionary<NodeId, ICNSNode> Index
        {
            get
            {
                // Built from the list in order. Nodes with a null RealFullID are left out, and
                // when two nodes share an ID the later one wins.
                if (_index == null) { _index = new Dictionary<NodeId, ICNSNode>(); foreach (var n in _items) if (n != null && n.RealFullID != null) _index[n.RealFullID] = n; }
                return _index;
            }
        }

        /// <summary>
        /// A null ID, or an ID that is not held, gives null rather than an exception.
        /// </summary>
        public ICNSNode this[NodeId id] { get { ICNSNode n; return id != null && Index.TryGetValue(id, out n) ? n : null; } }
        /// <summary>The first node of that name (null when there is none).</summary>
        public ICNSNode this[string name] { get { return name == null ? null : _items.FirstOrDefault(n => n != null && n.Name == name); } }
        /// <summary>
        /// Replacing a node may change which ID sits at that slot, so the index is dropped.
        /// </summary>
        public ICNSNode this[int index] { get { return _items[index]; } set { _items[index] = value; _index = null; } }
        /// <summary>
        /// Keeps list order and filters on ItemType alone.
        /// </summary>
        public IEnumerable<ICNSNode> GetItems(SQLObject type) { return _items.Where(n => n != null && n.ItemType == type); }
        object IList.this[int index] { get { return _items[index]; } set { this[index] = (ICNSNode)value; } }
        public int Count { get { return _items.Count; } }
        public bool IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        bool ICollection.IsSynchronized { get { return false; } }

        public bool ContainsKey(NodeId id) { return id != null && Index.ContainsKey(id); }
        public ICNSNode GetByIndex(int index) { return _items[index]; }
        public IEnumerable<NodeId> Keys { get { return _items.Select(n => n.RealFullID); } }

        /// <summary>
        /// Adding a node whose RealFullID is already held replaces the old node and places the new
        /// one at the end. For example, with [A(id1), B(id2)], adding C(id1) removes A, leaving [B,
        /// C] with id1 mapped to C.
        /// </summary>
        public void Add(ICNSNode node)
        {
            if (node == null) return;
            // Removing drops the index. The Index access on the next ID line rebuilds it from a
            // list that no longer holds the old node.
            if (node.RealFullID != null && Index.ContainsKey(node.RealFullID)) Remove(node.RealFullID);
            _items.Add(node);
            // Keeps the index current without a rebuild when no old node was removed. After a
            // rebuild it just writes the same entry again.
            if (node.RealFullID != null) Index[node.RealFullID] = node;
        }

        public bool Remove(NodeId id) { var n = this[id]; return n != null && Remove(n); }
        /// <summary>
        /// Removes only the first equal entry, and drops the index even when nothing was removed.
        /// </summary>
        public bool Remove(ICNSNode node) { bool r = _items.Remove(node); _index = null; return r; }
        public void RemoveAt(int index) { _items.RemoveAt(index); _index = null; }
        public void Insert(int index, ICNSNode node) { _items.Insert(index, node); _index = null; }
        public void Clear() { _items.Clear(); _index = null; }
        public bool Contains(ICNSNode node) { return _items.Contains(node); }
        public int IndexOf(ICNSNode node) { return _items.IndexOf(node); }
        public void CopyTo(ICNSNode[] array, int index) { _items.CopyTo(array, index); }
        public IEnumerator<ICNSNode> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
        /// <summary>
        /// A value that is not an ICNSNode makes the cast throw InvalidCastException.
        /// </summary>
        int IList.Add(object value) { Add((ICNSNode)value); return _items.Count - 1; }
        bool IList.Contains(object value) { return _items.Contains(value as ICNSNode); }
        int IList.IndexOf(object value) { return _items.IndexOf(value as ICNSNode); }
        void IList.Insert(int index, object value) { Insert(index, (ICNSNode)value); }
        void IList.Remove(object value) { Remove(value as ICNSNode); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
    }

    /// <summary>A list whose items can also be found by key.</summary>
    public interface KeyedCollectionAdv<TKey, TItem> : IList<TItem>
    {
        /// <summary>
        /// In the implementations shown, a null key or one that is not held gives null rather than
        /// throwing.
        /// </summary>
        TItem this[TKey key] { get; }
        bool ContainsKey(TKey key);
    }

    /// <summary>Pairs of one object type under a parent pair, indexed by a key (the pair's FullID by default).</summary>
    [Serializable]
    public class PairCollection<TKey> : KeyedCollectionAdv<TKey, ICNSPair>
    {
        private readonly List<ICNSPair> _items = new List<ICNSPair>();
        /// <summary>
        /// Maps each key to the pair most recently added or inserted with it. Pairs whose key is
        /// null are held only in the list.
        /// </summary>
        private readonly Dictionary<TKey, ICNSPair> _index = new Dictionary<TKey, ICNSPair>();
        private readonly Func<ICNSPair, TKey> _key;

        /// <summary>
        /// The key function is called again on every Add, Insert and Remove; it is not stored with
        /// the pair.
        /// </summary>
        public PairCollection(Converter<ICNSPair, TKey> key) { _key = p => key(p); }

        /// <summary>
        /// Left unset by the base class; PairCollection(SQLObject) fills it in.
        /// </summary>
        public SQLObject ItemType { get; protected set; }
        public ICNSPair this[TKey key] { get { ICNSPair p; return key != null && _index.TryGetValue(key, out p) ? p : null; } }
        public ICNSPair this[int index] { get { return _items[index]; } set { _items[index] = value; } }
        public int Count { get { return _items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public bool ContainsKey(TKey key) { return key != null && _index.ContainsKey(key); }
        public ICNSPair Find(TKey key) { return this[key]; }

        /// <summary>
        /// Adding a pair whose key is already held drops the old pair from the list and appends the
        /// new one, so Add keeps one pair per key. Re-adding a pair with the same FullID moves it
        /// to the end.
        /// </summary>
        public void Add(ICNSPair pair)
        {
            var k = _key(pair);
            ICNSPair old;
            if (k != null && _index.TryGetValue(k, out old)) _items.Remove(old);
            _items.Add(pair);
            if (k != null) _index[k] = pair;
        }

        public bool Remove(ICNSPair pair) { var k = _key(pair); if (k != null) _index.Remove(k); return _items.Remove(pair); }
        /// <summary>
        /// Goes through Remove, so the pair's key also leaves the index.
        /// </summary>
        public void RemoveAt(int index) { Remove(_items[index]); }
        /// <summary>
        /// Unlike Add, this leaves an existing pair with the same key in the list; only the index
        /// moves to the newly inserted pair.
        /// </summary>
        public void Insert(int index, ICNSPair pair) { _items.Insert(index, pair); var k = _key(pair); if (k != null) _index[k] = pair; }
        public void Clear() { _items.Clear(); _index.Clear(); }
        public bool Contains(ICNSPair pair) { return _items.Contains(pair); }
        public int IndexOf(ICNSPair pair) { return _items.IndexOf(pair); }
        public void CopyTo(ICNSPair[] array, int index) { _items.CopyTo(array, index); }
        public IEnumerator<ICNSPair> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

        /// <summary>Identical when every pair is identical; Different otherwise.</summary>
        public CompareStatus GetCompareStatus()
        {
            // An empty collection gives Identical. The loop stops at the first pair that is not
            // Identical.
            foreach (var p in _items)
                if (p.GetCompareStatus() != CompareStatus.Identical) return CompareStatus.Different;
            return CompareStatus.Identical;
        }

        public void SetCompareStatus(CompareStatus status) { m_status = status; }
        [NonSerialized] private CompareStatus m_status;
    }

    [Serializable]
    public class PairCollection : PairCollection<NodeId>
    {
        /// <summary>
        /// Keys pairs by FullID, so a pair whose FullID is null is listed but cannot be found by
        /// key.
        /// </summary>
        public PairCollection() : base(p => p.FullID) { }
        public PairCollection(SQLObject itemType) : this() { ItemType = itemType; }
    }

    /// <summary>The pair collections a pair shows under it.</summary>
    [Serializable]
    public class CNSItemsList : List<IList<ICNSPair>>, ICNSItemsList
    {
    }

    /// <summary>Labelled script parts (label to text); the offsets of laid-out blocks are kept by the compare view.</summary>
    [Serializable]
    public class CNSOffsetBlocks : Hashtable, ICNSOffsetBlocks
    {
        /// <summary>
        /// Each entry is a three-int array of offset, length and the state cast to int. These
        /// entries sit outside the table itself, so Count, Contains and the key indexer do not see
        /// them.
        /// </summary>
        private readonly List<int[]> m_offsets = new List<int[]>();

        public override object this[object key]
        {
            // Hashtable throws on a null key; this getter returns null instead. Setting with a
            // null key still goes to Hashtable.
            get { return key == null ? null : base[key]; }
            set { base[key] = value; }
        }

        public void AddBlock(int offset, int length, ICNSOffsetBlock_States state)
        {
            m_offsets.Add(new[] { offset, length, (int)state });
        }

        /// <summary>A named block ending at the offset (under a parent block); kept by its name.</summary>
        public ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock parent)
        {
            // Passes no state flags (0) and no label.
            return AddBlock(nEndOffset, sName, 0, parent, null);
        }

        public ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States states, ICNSOffsetBlock parent)
        {
            return AddBlock(nEndOffset, sName, states, parent, null);
        }

        public ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States states, ICNSOffsetBlock parent, string sLabel)
        {
            // A block without a name is neither created nor stored, and the caller gets null.
            if (sName == null)
                return null;
            CNSOffsetBlock block = new CNSOffsetBlock { EndOffset = nEndOffset, Name = sName, States = states, Parent = parent, Label = sLabel };
            // A block with the same name and the same start or stop kind replaces the one stored
            // before.
            this[KeyOf(sName, states)] = block;
            return block;
        }

        /// <summary>Records a block of another collection (a correspondence).</summary>
        public ICNSOffsetBlock AddBlock(ICNSOffsetBlock block)
        {
            if (block == null)
                return null;
            // Stores the caller's block object under the same name-and-stop key as the other
            // AddBlock overloads.
            this[KeyOf(block.Name, block.States)] = block;
            return block;
        }

        /// <summary>
        /// For example, a start and a stop of "T1" take two keys, while any state without
        /// ICN_StopAddRegion keeps the plain name.
        /// </summary>
        private static string KeyOf(string name, ICNSOffsetBlock_States states)
        {
            // A region is opened and closed under one name: its stop mark is kept apart from its start.
            return (states & ICNSOffsetBlock_States.ICN_StopAddRegion) != 0 ? name + "\u0001stop" : name;
        }
    }

    /// <summary>A named span of a compare document: where it ends, what it belongs to, how it was added.</summary>
    [Serializable]
    public class CNSOffsetBlock : ICNSOffsetBlock
    {
        public int EndOffset { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public ICNSOffsetBlock_States States { get; set; }
        public ICNSOffsetBlock Parent { get; set; }
    }
}
