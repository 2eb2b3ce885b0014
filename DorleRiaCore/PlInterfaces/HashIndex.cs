// Own code: base of the filter helpers that look catalog names up by key.
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.Common.PlInterfaces
{
    [Serializable]
    public class HashIndex : Dictionary<string, object>
    {
        public HashIndex() : base(StringComparer.Ordinal) { }
    }
}
