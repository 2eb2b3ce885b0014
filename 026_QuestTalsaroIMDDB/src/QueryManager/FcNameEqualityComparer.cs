/*
 * Compares FactColumn values only by IMDBColumnName and hashes on the same name, so hash-based
 * collections treat columns sharing that name as one.
 */
using Quest.Analytics.Model;
using System.Collections.Generic;

namespace Quest.Talsaro.IMDDB.QueryManager
{
    class FcNameEqualityComparer : IEqualityComparer<FactColumn>
    {
        public bool Equals(FactColumn fc1, FactColumn fc2)
        {
            return fc1.IMDBColumnName.Equals(fc2.IMDBColumnName);
        }

        public int GetHashCode(FactColumn fc)
        {
            return fc.IMDBColumnName.GetHashCode();
        }
    }
}
