/*
 * Wraps a nullable DateTime as a sortable key in which a missing value sorts before every present
 * one and two missing values are equal. The comparer class forwards to CompareTo so the key can be
 * used with generic sorted collections.
 */
using System;
using System.Collections.Generic;

namespace Quest.Analytics.DataStore
{
    public class KeyNullableDateTime : IComparable
    {
        public KeyNullableDateTime(DateTime? value)
        {
            Value = value;
        }

        public DateTime? Value { get; set; }

        public bool HasValue { get { return Value.HasValue; } }

        /// <summary>
        /// Throws ArgumentException when obj is null or of another type. Examples: an absent value
        /// against a present one gives -1, two absent values give 0, and a later date against an
        /// earlier one gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            KeyNullableDateTime keyNullable = obj as KeyNullableDateTime;

            if (keyNullable == null)
            {
                throw new ArgumentException("This object isn't NullableDateTime");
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

    internal class KeyNullableDateTimeComparer : IComparer<KeyNullableDateTime>
    {
        /// <summary>
        /// The call is made on x, so x must not be null; a null y is rejected by CompareTo.
        /// </summary>
        public int Compare(KeyNullableDateTime x, KeyNullableDateTime y)
        {
            return x.CompareTo(y);
        }
    }
}
