/*
 * Converts a type-name string to a datatype indicator, throwing for null or whitespace input
 * before passing it to SwitchType.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public static class ColumnDatatypeReaderExtensions
    {
        public static DataTypeInd ToDataType(this string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                throw new ArgumentNullException(s, "Cannot convert to datatype if datatype string is null or empty.");
            }

            return CNS2Datatype.SwitchType(s);
        }
    }
}
