/*
 * Holds a Dim and Split pair with a numeric Value, compared and hashed by content.
 */
using System;

namespace Quest.Talsaro.IMDDB.ResultManager
{
    public class Splits
    {
        public string Dim;
        public string Split;
        public Double Value;

        /// <summary>
        /// Empty strings instead of null let Equals call Dim.Equals and Split.Equals on a fresh
        /// instance.
        /// </summary>
        public Splits()
        {
            Split = String.Empty;
            Dim = String.Empty;
        }

        public override bool Equals(object obj)
        {
            Splits a = obj as Splits;
            if (a == null)
                return false;
            // All three fields must match, with Value compared by exact double equality.
            return ((Dim.Equals(a.Dim)) && (Split.Equals(a.Split)) && (Value == a.Value));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (Dim == null ? 0 : Dim.GetHashCode());
                hash = hash * 31 + (Split == null ? 0 : Split.GetHashCode());
                // Mapping zero to 0 gives 0.0 and -0.0, equal under ==, the same hash.
                hash = hash * 31 + (Value == 0 ? 0 : Value.GetHashCode());
                return hash;
            }
        }
    }
}
