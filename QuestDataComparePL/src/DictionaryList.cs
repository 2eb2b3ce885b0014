/*
 * Keeps entities of one SQLObject kind both in insertion order and in a dictionary keyed by
 * string, so key lookup and ordered walks both work. Add puts each key and entity into the
 * dictionary and at the same position in two parallel lists. Remove finds that position in the key
 * list and deletes from all three, so keys[i] always belongs to items[i].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quest.DataCompare.PL.Enumerators;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// Entities of one kind kept in the order they were added and found by key (the entity's full
    /// name unless given); enumerating it yields the entities. A missing key gives null.
    /// </summary>
    public class DictionaryList : IEnumerable
    {
        private readonly List<DatabaseEntity> items = new List<DatabaseEntity>();
        private readonly Dictionary<string, DatabaseEntity> byKey;
        private readonly List<string> keys = new List<string>();

        public DictionaryList(SQLObject itemType)
            : this(itemType, false)
        {
        }

        public DictionaryList(SQLObject itemType, bool caseSensitive)
        {
            ItemType = itemType;
            // Keys compare ordinally and, by default, ignore case, so dbo.Orders and DBO.ORDERS
            // are one key and a second Add of either throws.
            byKey = new Dictionary<string, DatabaseEntity>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
        }

        public SQLObject ItemType { get; private set; }

        public int Count
        {
            get { return items.Count; }
        }

        public DatabaseEntity this[string key]
        {
            get
            {
                DatabaseEntity e;
                return key != null && byKey.TryGetValue(key, out e) ? e : null;
            }
        }

        public DatabaseEntity this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>The entities in the order they were added.</summary>
        public IList<DatabaseEntity> Values
        {
            get { return items.AsReadOnly(); }
        }

        public bool ContainsKey(string key)
        {
            return key != null && byKey.ContainsKey(key);
        }

        public void Add(DatabaseEntity entity)
        {
            Add(entity.FullName, entity);
        }

        public void Add(string key, DatabaseEntity entity)
        {
            // Checks first so a duplicate throws before any of the three collections changes; a
            // null key throws ArgumentNullException from the dictionary.
            if (byKey.ContainsKey(key))
                throw new ArgumentException("An item with the key '" + key + "' is already in the list.");
            byKey.Add(key, entity);
            keys.Add(key);
            items.Add(entity);
        }

        public bool Remove(string key)
        {
            // Scans keys with the dictionary's comparer, so removal takes time linear in Count and
            // uses the same case rule as lookup. A null key matches nothing and returns false.
            int i = keys.FindIndex(k => byKey.Comparer.Equals(k, key));
            if (i < 0)
                return false;
            byKey.Remove(key);
            keys.RemoveAt(i);
            items.RemoveAt(i);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
