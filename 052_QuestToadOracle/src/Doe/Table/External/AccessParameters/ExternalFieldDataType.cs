/*
 * Turns each external field data type into the display text the grid shows, looked up through
 * Global.GetString with one English key per enum value.
 */
using System;
using System.Text;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters
{
    public sealed class ExternalFieldDataType
    {
        /// <summary>
        /// Any value not listed returns an empty string. AttrFieldForGrid uses this text both to
        /// display a type and to map typed text back to a type, comparing trimmed and upper-cased.
        /// If two values' texts compared equal there, the first in enum order would win.
        /// </summary>
        public static string ToString(TableEnumExternalFieldDatatype fieldDataType)
        {
            string result = "";

            // The keys match the enum names except for Oracle Date, Oracle Number and Unsigned
            // Integer, which contain spaces.
            switch (fieldDataType)
            {
                case TableEnumExternalFieldDatatype.Char:
                    result = Global.GetString("Char");
                    break;
                case TableEnumExternalFieldDatatype.Decimal:
                    result = Global.GetString("Decimal");
                    break;
                case TableEnumExternalFieldDatatype.Double:
                    result = Global.GetString("Double");
                    break;
                case TableEnumExternalFieldDatatype.Float:
                    result = Global.GetString("Float");
                    break;
                case TableEnumExternalFieldDatatype.Integer:
                    result = Global.GetString("Integer");
                    break;
                case TableEnumExternalFieldDatatype.OracleDate:
                    result = Global.GetString("Oracle Date");
                    break;
                case TableEnumExternalFieldDatatype.OracleNumber:
                    result = Global.GetString("Oracle Number");
                    break;
                case TableEnumExternalFieldDatatype.Raw:
                    result = Global.GetString("Raw");
                    break;
                case TableEnumExternalFieldDatatype.UnsignedInteger:
                    result = Global.GetString("Unsigned Integer");
                    break;
                case TableEnumExternalFieldDatatype.Varchar:
                    result = Global.GetString("Varchar");
                    break;
                case TableEnumExternalFieldDatatype.VarcharC:
                    result = Global.GetString("VarcharC");
                    break;
                case TableEnumExternalFieldDatatype.VarRaw:
                    result = Global.GetString("VarRaw");
                    break;
                case TableEnumExternalFieldDatatype.VarRawC:
                    result = Global.GetString("VarRawC");
                    break;
                case TableEnumExternalFieldDatatype.Zoned:
                    result = Global.GetString("Zoned");
                    break;
            }

            return result;
        }
    }
}
