/*
 * Wraps a nullable double as a sortable key in which a missing value sorts before every present
 * one and two missing values are equal. The comparer class forwards to CompareTo so the key can be
 * used with generic sorted collections.
 */
using System;
using System.Collections.Generic;

namespace Quest.Analytics.DataStore
{
    public class KeyNullableDouble : IComparable
    {
        public KeyNullableDouble(double? value)
        {
            Value = value;
        }

        public double? Value { get; set; }

        public bool HasValue { get { return Value.HasValue; } }

        /// <summary>
        /// Throws ArgumentException when obj is null or of another type. Examples: null against 1.0
        /// gives -1, two nulls give 0, and 2.5 against 1.0 gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            KeyNullableDouble keyNullable = obj as KeyNullableDouble;

            if (keyNullable == null)
            {
                throw new ArgumentException("This object isn't NullableDouble");
            }

            if (this.HasValue && keyNullable.HasValue)
            {
                if (this.Value == keyNullable.Value)
                {
                    return 0;
                }
                else if (this.Value > keyNullable.Value)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (this.HasValue && !keyNullable.HasValue)
            {
                return 1;
            }
            else if (!this.HasValue && keyNullable.HasValue)
            {
                return -1;
            }
            else
            {
                return 0;
            }
            
        }

        public override string ToString()
        {
            return this.HasValue ? Value.ToString() : "null";
        }
    }

    internal class KeyNullableDoubleComparer : IComparer<KeyNullableDouble>
    {
        /// <summary>
        /// The call is made on x, so x must not be null; a null y is rejected by CompareTo.
        /// </summary>
        public int Compare(KeyNullableDouble x, KeyNullableDouble y)
        {
            return x.CompareTo(y);
        }
    }
}
