// Own code: base of the filter helpers that index object ids by several keys (owner, type, name...).
using System;
using System.Collections.Specialized;

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>
    /// A tree of HybridDictionary levels: Add(keys, value) files the value under keys[0], then
    /// keys[1] ... and the last key holds the value itself.
    /// </summary>
    [Serializable]
    public class HashIndex
    {
        protected HybridDictionary m_hdIndex = new HybridDictionary();

        public int Count
        {
            get { return m_hdIndex.Count; }
        }

        /// <summary>The keys are read during the call only, so one array may be reused for every value.</summary>
        public void Add(object[] keys, object value)
        {
            if (keys == null || keys.Length == 0)
                throw new ArgumentException("At least one key is needed.", "keys");
            HybridDictionary level = m_hdIndex;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                var next = level[keys[i]] as HybridDictionary;
                if (next == null)
                {
                    next = new HybridDictionary();
                    level[keys[i]] = next;
                }
                level = next;
            }
            level[keys[keys.Length - 1]] = value;
        }

        public void Clear()
        {
            m_hdIndex.Clear();
        }
    }
}
