// Replacement for STSdb4 (not served): STSdb4.Data, the boxed keys and records of a table.
using System;
using System.Collections.Generic;

namespace STSdb4.Data
{
    /// <summary>A key or record of a table.</summary>
    public interface IData
    {
    }

    /// <summary>One value of type T as a key or record; keys order by the value (null first).</summary>
    [Serializable]
    public class Data<T> : IData, IComparable
    {
        public T Value;

        public Data()
        {
        }

        public Data(T value)
        {
            Value = value;
        }

        public int CompareTo(object obj)
        {
            return Comparer<T>.Default.Compare(Value, ((Data<T>)obj).Value);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Data<T>;
            return other != null && EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }
}
