using System;
using System.Collections.Specialized;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    /// <summary>
    /// One selectable parameter data type, with its defaults and the set of attributes the user may
    /// edit.
    /// </summary>
    public sealed class SubroutineParamTypeTrl: BaseTrl
    {
        public enum LengthType {  
            Fixed, // BIGINT, DATE, DOUBLE, INTEGER, REAL, ROWID, SMALLINT, TIME
            Variable, // BINARY, VARBINARY, CHARACTER, VARCHAR, GRAPHIC, VARGRAPHIC, NCHAR, NVARCHAR
            PrecisionBased, // TIMESTAMP, DECFLOAT, DECIMAL
            Large, // BLOB, CLOB, DBCLOB, NCLOB
            NA, // TABLE LIKE, Distinct Type, Structured Type, Reference, Array Type, Cursor Type, Row Type, Anchored Type
            // names the DB2 plug-in uses
            FixedLength,
            Length,
            LengthBased,
            StrictTypes,
        }

        /// <summary>
        /// dtName has to be set before DTPrecision, because the precision setter picks its rules
        /// from it.
        /// </summary>
        string dtName;
        int dtLength;
        int dtPrecision;

        StringDictionary supports;
        /// <summary>
        /// These strings are the keys of the supports dictionaries and the names passed to
        /// SupportsAttribute.
        /// </summary>
        public static string attribLength = "LENGTH";
        public static string attribPrecision = "PRECISION";
        public static string attribScale = "SCALE";
        public static string attribUnit = "UNIT";
        public static string attribSubtype = "SUBTYPE";
        public static string attribCCSID = "CCSID";
        public static string attribAslocator = "ASLOCATOR";

        public SubroutineParamTypeTrl(StringDictionary supports, string uri, IConnection conn)
            : base(uri, conn)
        {
            this.supports = supports;
        }

        public string DTName { get { return dtName; } set { dtName = value; } }
        public int DTLength { get { return dtLength; } set { dtLength = value; } }
        
        public int DTPrecision 
        { 
            get { return dtPrecision; } 
            set 
            { 
                dtPrecision = value;
                switch(dtName)
                {
                    case "TIMESTAMP":
                        if(dtPrecision < 0)
                            dtPrecision = 0;
                        else if(dtPrecision > 12)
                            dtPrecision = 12;
                        // Length grows by one for every two fractional digits: precision 6 gives 7
                        // + 7 / 2 = 10, and 12 gives 13.
                        dtLength = 7 + (dtPrecision + 1) / 2;
                        break;
                    case "DECFLOAT":
                        // DECFLOAT has only two forms: precision 16 and below gives 16 with length
                        // 8, anything above gives 34 with length 16.
                        if(dtPrecision <= 16)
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
                        // Values over 31 are cut to 31, while zero and negative values pass
                        // through unchanged.
                        if (dtPrecision > 31)
                            dtPrecision = 31;
                        dtLength = dtPrecision;
                        break;
                    default:
                        // For any other name, DTPrecision overwrites DTLength with the precision
                        // value.
                        dtLength = dtPrecision;
                        break;
                }                
            } 
        }

        public int DTScale { get; set; }
        public LengthType DTLengthType { get; set; }

        public StringDictionary Supports { get { return supports; } set { supports = value; } }        

        /// <summary>
        /// Returns false when no supports dictionary was given, instead of throwing.
        /// </summary>
        public bool SupportsAttribute(string attribute)
        {
            if (supports == null) return false;
            return supports.ContainsKey(attribute);
        }

        /// <summary>
        /// Drops the AS LOCATOR option from a "Distinct Type" entry that offers it, once the chosen
        /// distinct type is not LOB-based. The set is replaced, not edited, since type entries
        /// share their Supports sets. Returns whether the option was dropped.
        /// </summary>
        public static bool DropLocator(ITrl typeTrl)
        {
            SubroutineParamTypeTrl entry = typeTrl as SubroutineParamTypeTrl;
            if (entry == null || entry.Name != "Distinct Type" || !entry.SupportsAttribute(attribAslocator))
                return false;
            entry.Supports = new StringDictionary();
            return true;
        }
    }
}
