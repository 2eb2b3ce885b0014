using System;
using System.Collections.Generic;

namespace Quest.Toad.SqlServer.Doe.Common.DataTypes
{
    /// <summary>
    /// A data type an editor offers: a system type (DataTypeStandard) or a user-defined type
    /// (UdtOwner.UdtName), and how a script writes it.
    /// </summary>
    public sealed class DataType : IComparable
    {
        private static readonly Dictionary<EnumDataTypeStandard, DataType> _standardList = CreateStandardList();

        public DataType(EnumDataTypeStandard standard)
        {
            DataTypeStandard = standard;
            DataTypeStandardIndicator = true;
        }

        public DataType(string udtOwner, string udtName, EnumDataTypeStandard baseType)
        {
            UdtOwner = udtOwner;
            UdtName = udtName;
            DataTypeStandard = baseType;
            DataTypeStandardIndicator = false;
        }

        /// <summary>Every system type by its enum value.</summary>
        public static IDictionary<EnumDataTypeStandard, DataType> DataTypeStandardList
        {
            get { return _standardList; }
        }

        private static Dictionary<EnumDataTypeStandard, DataType> CreateStandardList()
        {
            Dictionary<EnumDataTypeStandard, DataType> list = new Dictionary<EnumDataTypeStandard, DataType>();
            foreach (EnumDataTypeStandard standard in Enum.GetValues(typeof(EnumDataTypeStandard)))
                if (standard != EnumDataTypeStandard.unknown_)
                    list.Add(standard, new DataType(standard));
            return list;
        }

        /// <summary>The system type (the base type of a user-defined type).</summary>
        public EnumDataTypeStandard DataTypeStandard { get; private set; }

        /// <summary>True for a system type, false for a user-defined one.</summary>
        public bool DataTypeStandardIndicator { get; private set; }

        public string UdtOwner { get; private set; }

        public string UdtName { get; private set; }

        /// <summary>The type's name without its trailing '_' (int, varchar...).</summary>
        public string StandardName
        {
            get { return DataTypeStandard.ToString().TrimEnd('_'); }
        }

        /// <summary>The type as a script writes it: int, or [owner].[name] for a user-defined type.</summary>
        public string ScriptString
        {
            get
            {
                if (!DataTypeStandardIndicator)
                    return "[" + (UdtOwner ?? "dbo").Replace("]", "]]") + "].[" + (UdtName ?? string.Empty).Replace("]", "]]") + "]";
                return StandardName;
            }
        }

        /// <summary>Whether the type takes a length (char, varchar, binary...).</summary>
        public bool HasLength
        {
            get
            {
                switch (DataTypeStandard)
                {
                    case EnumDataTypeStandard.char_:
                    case EnumDataTypeStandard.varchar_:
                    case EnumDataTypeStandard.nchar_:
                    case EnumDataTypeStandard.nvarchar_:
                    case EnumDataTypeStandard.binary_:
                    case EnumDataTypeStandard.varbinary_:
                        return DataTypeStandardIndicator;
                    default:
                        return false;
                }
            }
        }

        /// <summary>Whether the type takes a precision and scale (decimal, numeric).</summary>
        public bool HasPrecision
        {
            get
            {
                return DataTypeStandardIndicator && (DataTypeStandard == EnumDataTypeStandard.decimal_ || DataTypeStandard == EnumDataTypeStandard.numeric_);
            }
        }

        public override bool Equals(object obj)
        {
            DataType other = obj as DataType;
            return other != null && other.DataTypeStandard == DataTypeStandard && other.DataTypeStandardIndicator == DataTypeStandardIndicator
                   && other.UdtOwner == UdtOwner && other.UdtName == UdtName;
        }

        public override int GetHashCode()
        {
            return DataTypeStandard.GetHashCode() ^ (UdtName ?? string.Empty).GetHashCode();
        }

        public int CompareTo(object obj)
        {
            return string.CompareOrdinal(ScriptString, obj == null ? null : ((DataType)obj).ScriptString);
        }

        public override string ToString()
        {
            return ScriptString;
        }
    }
}
