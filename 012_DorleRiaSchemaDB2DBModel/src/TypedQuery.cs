/*
 * Pairs a query name with its lazily rendered SQL tokens and concatenates them on first access.
 */
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    internal struct TypedQuery
    {
        private readonly CNS2Loader.QueryInd _name;
        private readonly IEnumerable<string> _text;
        private string _cache;

        public TypedQuery(CNS2Loader.QueryInd qName, IEnumerable<string> text)
        {
            _name = qName;
            _text = text;
            _cache = null;
        }

 

        /// <summary>
        /// Being a struct, only the copy whose Text was read keeps the cache; other copies
        /// enumerate _text again.
        /// </summary>
        public string Text => _cache ?? (_cache = string.Concat(_text.ToArray()));

        public CNS2Loader.QueryInd Name => _name;

        public override string ToString()
        {
            return $"{Name} {Text}";
        }
    }
}
