using System;
using System.Collections.Specialized;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.RowType
{
    /// <summary>
    /// Lists a typeName which is a Type.
    /// </summary>
    public sealed class RowTypeFieldTypeTrl : BaseTrl
    {
        /// <summary>
        /// The attribute keys used in the supports dictionaries. Lookups are case-insensitive
        /// because StringDictionary stores keys in lower case.
        /// </summary>
        public static string attribLength = "LENGTH";
        public static string attribPrecision = "PRECISION";
        public static string attribScale = "SCALE";
        public static string attribUnit = "UNIT";
        public static string attribSubtype = "SUBTYPE";
        public static string attribCCSID = "CCSID";
        public static string attribAslocator = "ASLOCATOR";


        /// <summary>
        /// Tells the type screen how to treat the Length field for this type. NA means length does
        /// not apply.
        /// </summary>
        public enum LengthType { Fixed, Variable, PrecisionBased, Large, NA,
        // names the DB2 plug-in uses
        LengthBased, };

        string dtName;
        int dtLength;
        int dtPrecision;

        /// <summary>
        /// The attribute names this type accepts, taken from the attrib constants. The dictionary
        /// may be shared with other entries.
        /// </summary>
        StringDictionary supports;

        public RowTypeFieldTypeTrl(StringDictionary supports, string uri, IConnection conn)
            : base(uri, conn)
        {
            this.supports = supports;
        }

        //Data Type related settings
        public string DTName
        {
            get { return dtName; }
            set { dtName = value; }
        }

        /// <summary>
        /// This should be the default length that appears on the Type screen when this Type is chosen.
        /// </summary>
        public int DTLength
        {
            get { return dtLength; }
            set { dtLength = value; }
        }

        /// <summary>
        /// This should be the default precision that appears on the Type screen when this Type is chosen.
        /// Likely to be used for TIMESTAMP and DECFLOAT
        /// </summary>
        public int DTPrecision
        {
            get { return dtPrecision; }
            set
            {
                dtPrecision = value;
                // The clamping below is chosen by DTName, so DTName must be set before
                // DTPrecision. A null DTName falls to the default branch, which copies the
                // precision into the length unchanged.
                switch (dtName)
                {
                    case "TIMESTAMP":
                        if (dtPrecision < 0)
                            dtPrecision = 0;
                        else if (dtPrecision > 12)
                            dtPrecision = 12;
                        // The length grows by one for every two digits of fractional seconds:
                        // precision 0 gives 7, 6 gives 7 + 3 = 10, and 12 gives 7 + 6 = 13.
                        dtLength = 7 + ((dtPrecision + 1) / 2);
                        break;
                    case "DECFLOAT":
                        // Any requested precision snaps to one of two sizes: 16 or less becomes 16
                        // digits in 8 bytes, and anything larger becomes 34 digits in 16 bytes.
                        if (dtPrecision <= 16)
                        {
                            dtPrecision = 16;
                            dtLength = 8;
                        }
                        else
                        {
                            dtPrecision = 34;
                            dtLength = 16;
                        }
                        break;
                    case "DECIMAL":
                        // Precision is capped at 31. For example, 40 becomes 31, and the length
                        // then also becomes 31.
                        if (dtPrecision > 31)
                            dtPrecision = 31;
                        dtLength = dtPrecision;
                        break;
                    default:
                        dtLength = dtPrecision;
                        break;
                }
            }
        }

        ///<summary>
        ///This value gives instructions on how to modify the Length field on the data type screen
        /// </summary>
        public LengthType DTLengthType { get; set; }

        public StringDictionary Supports
        {
            get { return supports; }
            set { supports = value; }
        }

        public bool SupportsAttribute(string attribute)
        {
            // With no supports dictionary, every attribute is reported as unsupported.
            if (supports == null)
                return false;
            return supports.ContainsKey(attribute);
        }

    }
}
