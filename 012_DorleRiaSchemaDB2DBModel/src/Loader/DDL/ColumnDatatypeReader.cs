using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using Datatype = DorleRia.Schema.Common.PlInterfaces.DataTypeInd;
using SQLObjectType = DorleRia.Schema.Common.PlInterfaces.SQLObject;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    /// <summary>
    /// Builds a datatype from a TYPE parse element; returns null when the element is missing.
    /// </summary>
    public class ColumnDatatypeReader
    {
        public CNS2Datatype Read(PiItem typePi)
        {
            if (!typePi.ElementExists())
            {
                return null;
            }

            CNS2Datatype datatype = new CNS2Datatype(null);

            //Note: Column datatype should use type.QnameValue instead of using/type.CatValue, 
            //because type.CatValue may contain more specific datatype. When using TOAD DB2, however, it may be "sys" because IBMDB2 provider has been used and we don't know how to read
            //the more specific value from TOAD DB2.
            if (typePi.GetAttributeValue("cat") == "ref")
            {
                datatype.TypeInd = CNS2Datatype.DatatypeCATTypeCustom;
            }
            else
            {
                datatype.TypeInd = typePi.SelectSingleItem("QNAME/@value").Value.ToDataType();
            }

                // A type is given the BIT subtype only when FOR BIT DATA is present.
                bool subTypeIsBit = typePi.SelectSingleItem("@for_bit_data='true'").Value.ToBool(false);

            if (subTypeIsBit)
            {
                datatype.Subtype = CNS2Datatype.SubtypeInd.BIT;
            }

            switch (datatype.TypeInd)
            {
                case Datatype.TimeStamp:
                    //Timestamp: SIZE, PREFIX, VALUE -  This one has more complex formula.
                    //It was figured out experimently what formula DB2 uses for timestamp. Not documented.
                    datatype.Scale = typePi.SelectSingleItem("SIZE/@value").Value.ToInt(GetDefaultPecisionValue(datatype));
                    datatype.Precision = GetTimeStampPrecisionForScale(datatype.Scale);
                    break;
                case Datatype.UserDefined:
                case CNS2Datatype.DatatypeCATTypeCustom:
                    datatype.Custom = typePi.SelectSingleItem("QNAME").ReadNodeId(SQLObjectType.SYSTEMDEFINEDDATATYPE);
                    break;
                default:
                    //Common Datatypes: SIZE, SCALE and PREFIX
                    datatype.Precision = this.ReadSize(typePi.SelectSingleItem("SIZE"), GetDefaultPecisionValue(datatype));
                    datatype.Scale = typePi.SelectSingleItem("SCALE/@value").Value.ToInt(datatype.Scale);
                    break;
            }

            return datatype;
        }

        /// <summary>
        /// Precision = 7 + scale - trunc(scale/2): scale 6 gives 7 + 6 - 3 = 10; scale 0 gives 7.
        /// </summary>
        private int GetTimeStampPrecisionForScale(int scale)
        {
            return (int)(7 + (scale - System.Math.Truncate(scale / 2.0)));
        }

        /// <summary>
        /// Default size for each type when SIZE is absent, e.g. 1048576 for CLOB and BLOB, 4 for
        /// INT; other types fall back to the current scale.
        /// </summary>
        public int GetDefaultPecisionValue(CNS2Datatype datatype)
        {
            if (datatype == null)
            {
                throw new System.ArgumentNullException(nameof(datatype));
            }

            switch (datatype.TypeInd)
            {
                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Clob:
                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Blob:
                    return 1048576;

                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.TimeStamp:
                    return 6;

                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Int:
                    return 4;

                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.SmallInt:
                    return 2;

                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.BigInt:
                    return 8;

                case DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Decimal:
                    return 5;
            }

            return datatype.Scale;
        }

        /// <summary>
        /// Returns the size with its K, M or G unit applied, e.g. 2 K gives 2048; any other unit
        /// throws. Products above the int range are capped at int.MaxValue.
        /// </summary>
        internal int ReadSize(PiItem sizePi, int defaultValue = 0)
        {
            if (sizePi == null || string.IsNullOrEmpty(sizePi.ContextPath))
            {
                return defaultValue;
            }

            int result = sizePi.SelectSingleItem("@value").Value.ToInt(defaultValue);

            int prefixMultiplier = 1;
            string prefix = sizePi.SelectSingleItem("PREFIX/@value").Value;
            if (!string.IsNullOrEmpty(prefix))
            {
                switch (prefix.ToLower())
                {
                    case "k":
                        prefixMultiplier = 1024;
                        break;

                    case "m":
                        prefixMultiplier = 1024 * 1024;
                        break;

                    case "g":
                        prefixMultiplier = 1024 * 1024 * 1024;
                        break;

                    default:
                        throw new System.NotSupportedException("Invalid size unit: " + prefix);
                }
            }

            return (int)System.Math.Min((long)result * prefixMultiplier, int.MaxValue);
        }
    }
}
