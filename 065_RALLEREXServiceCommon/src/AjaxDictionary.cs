/*
 * Wraps a generic dictionary and takes over its serialization through ISerializable, so that each
 * entry is written as a named value whose name is the key's string form. WCF's JSON serializer
 * writes these named values as members of one object. The deserialization constructor reverses
 * this by converting each entry's name and value back to the key and value types. All other
 * members pass straight through to the inner dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Common
{
    /// <summary>
    /// A dictionary that WCF's JSON serializer writes as a plain JSON object ({"key": value, ...})
    /// instead of an array of Key/Value pairs.
    /// </summary>
    [Serializable]
    public class AjaxDictionary<TKey, TValue> : ISerializable
    {
        private readonly Dictionary<TKey, TValue> dictionary;

        public AjaxDictionary()
        {
            this.dictionary = new Dictionary<TKey, TValue>();
        }

        public AjaxDictionary(SerializationInfo info, StreamingContext context)
        {
            this.dictionary = new Dictionary<TKey, TValue>();
            foreach (SerializationEntry entry in info)
            {
                // The key type must be convertible from a string and the value type from the
                // stored value; for an int key, the entry name "42" becomes the key 42.
                this.dictionary.Add((TKey)Convert.ChangeType(entry.Name, typeof(TKey)), (TValue)Convert.ChangeType(entry.Value, typeof(TValue)));
            }
        }

        public TValue this[TKey key]
        {
            get { return this.dictionary[key]; }
            set { this.dictionary[key] = value; }
        }

        public int Count => this.dictionary.Count;

        public ICollection<TKey> Keys => this.dictionary.Keys;

        public ICollection<TValue> Values => this.dictionary.Values;

        public void Add(TKey key, TValue value)
        {
            this.dictionary.Add(key, value);
        }

        public bool ContainsKey(TKey key)
        {
            return this.dictionary.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return this.dictionary.TryGetValue(key, out value);
        }

        public bool Remove(TKey key)
        {
            return this.dictionary.Remove(key);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var key in this.dictionary.Keys)
            {
                // AddValue rejects a repeated name, so two keys whose ToString results match
                // cannot both be written.
                info.AddValue(key.ToString(), this.dictionary[key]);
            }
        }
    }
}
