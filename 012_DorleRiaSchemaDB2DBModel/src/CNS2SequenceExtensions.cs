/*
 * Extension methods that give the upper and lower limit, as a string, of the DB2 integer and
 * decimal types used by sequences. The integer kinds use the .NET limits of the same width.
 * DECIMAL and NUMERIC use as many nines as the precision, negated for the minimum. Any other type
 * throws NotSupportedException.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public static class CNS2SequenceExtensions
    {
        public static string MaxValue(this CNS2Datatype datatype)
        {
            // Returns null for a null datatype. It uses TypeInd as is, with no CHARACTER-to-base
            // substitution.
            return datatype?.TypeInd.DataTypeMaxValue(datatype.Precision);
        }

        public static string DataTypeMaxValue(this DataTypeInd DB2DataType, int precision)
        {
            switch (DB2DataType)
            {
                case DataTypeInd.SMALLINT:
                    short sMaxVal = Int16.MaxValue;
                    return sMaxVal.ToString();
                case DataTypeInd.INTEGER:
                    int nMaxVal = int.MaxValue;
                    return nMaxVal.ToString();
                case DataTypeInd.BIGINT:
                    long lMaxVal = long.MaxValue;
                    return lMaxVal.ToString();
                case DataTypeInd.DECIMAL:
                case DataTypeInd.NUMERIC:
                    // Example: precision 5 gives "99999".
                    string sMaxVal2 = new string('9', precision);
                    return sMaxVal2;
                default:
                    throw new NotSupportedException();
            }
        }

        public static string MinValue(this CNS2Datatype datatype)
        {
            // Returns null for a null datatype, the same as MaxValue.
            return datatype?.TypeInd.DataTypeMinValue(datatype.Precision);
        }

        public static string DataTypeMinValue(this DataTypeInd DB2DataType, int precision)
        {
            switch (DB2DataType)
            {
                case DataTypeInd.SMALLINT:
                    short sMinVal = Int16.MinValue;
                    return sMinVal.ToString();
                case DataTypeInd.INTEGER:
                    int nMinVal = Int32.MinValue;
                    return nMinVal.ToString();
                case DataTypeInd.BIGINT:
                    long lMinVal = Int64.MinValue;
                    return lMinVal.ToString();
                case DataTypeInd.DECIMAL:
                case DataTypeInd.NUMERIC:
                    // Example: precision 3 gives "-999".
                    string sMinVal2 = "-" + new string('9', precision);
                    return sMinVal2;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
