using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Doe.Uddt
{
    /// <summary>Converts between catalog type names, the editors' built-in types and the model's data types.</summary>
    public static class BuildInTypeConvertor
    {
        /// <summary>The built-in type of a catalog type name (CHAR, INT, TIMESTAMP...); unknown names give VarChar.</summary>
        public static BuildInType StringToBuildInType(string typeName)
        {
            string name = (typeName ?? string.Empty).Trim().ToUpperInvariant();
            switch (name)
            {
                case "CHAR": case "CHARACTER": return BuildInType.Character;
                case "INT": return BuildInType.Integer;
                case "FLOAT": return BuildInType.Double;
                case "NUMERIC": case "DEC": return BuildInType.Decimal;
            }
            BuildInType result;
            if (Enum.TryParse(name, true, out result))
                return result;
            return BuildInType.VarChar;
        }

        /// <summary>The model's data type of a built-in type.</summary>
        public static DataTypeInd BuildInTypeToDataTypeInd(BuildInType type)
        {
            switch (type)
            {
                case BuildInType.Double: return DataTypeInd.Float;
                case BuildInType.TimeStamp: return DataTypeInd.Timestamp;
            }
            DataTypeInd result;
            if (Enum.TryParse(type.ToString(), true, out result))
                return result;
            return DataTypeInd.Unknown;
        }
    }
}
