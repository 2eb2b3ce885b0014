using System;

namespace Quest.Talsaro.IMDDB.ResultManager
{
    public class Splits
    {
        public string Dim;
        public string Split;
        public Double Value;

        /// <summary>
        /// Dim and Split start as empty strings so Equals does not fail on a null Dim.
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
            // Value is compared with ==, so two entries holding NaN never count as equal.
            return ((Dim.Equals(a.Dim)) && (Split.Equals(a.Split)) && (Value == a.Value));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
