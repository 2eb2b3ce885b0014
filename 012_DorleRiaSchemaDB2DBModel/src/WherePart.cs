/*
 * Describes one field of a WHERE specification along with optional metadata: the object it applies
 * to, an excluded object, a base flag, a where type, a specific value and a version range. Where
 * type, specific value and both versions share one object array, created on the first write to any
 * of them. Until then their getters return defaults, General for WhereType and null for the
 * others. Equality and hashing use the field alone.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class WherePart
    {
        /// <summary>
        /// Slot indexes into _data for the four shared values.
        /// </summary>
        private const int CWhereType = 0;
        private const int CMinVersion = 1;
        private const int CMaxVersion = 2;
        private const int CSpecific = 3;

        private readonly string _field;
        private object[] _data;

        internal SQLObject SqlObject { get; set; }

        internal SQLObject ExcludeObject { get; set; }

        internal bool ForBase { get; set; }

        internal string WhereType
        {
            // Once _data exists, an unset WhereType reads as null rather than General; for
            // example, setting only Specific makes WhereType return null.
            get { return _data != null ? (string)_data[CWhereType] : "General"; }
            set
            {
                if (_data == null)
                {
                    _data = new object[5];
                }
                _data[CWhereType] = value;
            }
        }

        internal string Specific
        {
            get { return _data != null ? (string)_data[CSpecific] : null; }
            set
            {
                if (_data == null)
                {
                    _data = new object[5];
                }
                _data[CSpecific] = value;
            }
        }

        internal Version MinVersion
        {
            // The getter casts expect each slot to hold its own type, which the typed setters
            // guarantee.
            get { return _data != null ? (Version)_data[CMinVersion] : null; }
            set
            {
                if (_data == null)
                {
                    _data = new object[5];
                }
                _data[CMinVersion] = value;
            }
        }

        internal Version MaxVersion
        {
            get { return _data != null ? (Version)_data[CMaxVersion] : null; }
            set
            {
                if (_data == null)
                {
                    _data = new object[5];
                }
                _data[CMaxVersion] = value;
            }
        }

        public WherePart(string field)
        {
            _field = field;
        }

        internal string Field => _field;

        /// <summary>
        /// Equality and the hash both use only the field, so two equal parts
        /// with different types hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as WherePart;
            return other != null && other._field == _field;
        }

        public override int GetHashCode()
        {
            return _field != null ? _field.GetHashCode() : 0;
        }

        public override string ToString()
        {
            // Joins type and field with a space, giving for example General COLNAME; a null part
            // is treated as empty.
            return string.Join(" ", WhereType, _field);
        }
    }
}
