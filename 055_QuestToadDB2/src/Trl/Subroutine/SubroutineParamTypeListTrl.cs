/*
 * Builds the parameter-type list for DB2 subroutines, picking built-in types by connection type
 * (DB2ZOS or DB2) and server version. Each entry is a SubroutineParamTypeTrl carrying one of the
 * static attribute sets filled by Init. GetTrls first derives capability flags from the version
 * and adds the gated entries in a largely alphabetical order. A pass then fills each entry's type
 * name, length kind and default length or precision. ROWID and TABLE LIKE are appended after that
 * pass. User-defined-type choices are gathered separately and put in front of the list only when
 * Distinct or Structured types are enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    public sealed class SubroutineParamTypeListTrl: BaseTrl, ITrlList
    {
        /// <summary>
        /// Static attribute sets shared by all instances and all entries; each key names an
        /// attribute a type accepts (length, unit, subtype, CCSID, AS LOCATOR, precision or scale),
        /// and the values are unused. They are null until Init runs, and SupportsAttribute reports
        /// false on a null set.
        /// </summary>
        static StringDictionary supportsNone;
        static StringDictionary blobSupports;
        static StringDictionary charSupports;
        static StringDictionary binSupports;
        static StringDictionary clobSupports;
        static StringDictionary dbclobSupports;
        static StringDictionary decimalSupports;
        static StringDictionary graphicSupports;
        static StringDictionary DFSupports;
        static StringDictionary tableLikeSupports;

        /// <summary>
        /// Per-instance switches set through the properties at the end of the class, and read on
        /// every GetTrls call. They default to false, except includeDistinctType.
        /// </summary>
        bool includeRowID;
        bool includeTableLike;
        bool includeBoolean;
        bool includeCursor;
        bool includeNationalTypes;
        bool includeStructuredType;
        bool includeRefType;
        bool includeArrayType;
        bool includeCursorType;
        bool includeRowType;
        bool includeAnchoredType;
        /// <summary>
        /// Because this defaults to true, the result begins with a Distinct Type entry unless a
        /// caller clears it.
        /// </summary>
        bool includeDistinctType = true;
        bool excludeXML;

        public SubroutineParamTypeListTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
        }

        /// <summary>
        /// Returns a new collection on each call. Capability flags derived from the connection's
        /// type and version gate the built-in types, and the include switches add optional ones.
        /// </summary>
        public TrlCollection GetTrls()
        {
            IConnection conn = Connection;
            TrlCollection trls = new TrlCollection();
            bool hasXML = false;
            bool hasBIGINT = false;
            bool hasFFD = false;
            bool hasBoolean = false;
            bool hasROWID = false;
            bool hasNationalType = false;
            bool hasAnchor = false;
            bool isZOS = (Connection.Type == "DB2ZOS");
            // A connection of any other type leaves every capability flag false and gets no
            // BIGINT. Its names also go through DBUtil.GetDB2ZOSBuiltInCat in the pass below, as
            // for DB2ZOS.
            bool isLUW = (Connection.Type == "DB2");

            if (isZOS)
            {
                // On DB2ZOS, major version 9 turns on BIGINT and DECFLOAT; hasBIGINT also gates
                // BINARY and VARBINARY. Major version 10 sets hasAnchor, which makes TIMESTAMP
                // precision-based.
                hasBIGINT = hasFFD = (Connection.Version.Major >= 9);
                hasAnchor = (Connection.Version.Major >= 10);
            }
            else if (isLUW)
            {
                // hasROWID gates only the DB2SECURITYLABEL entry. ROWID itself depends on
                // includeRowID.
                hasROWID = (Connection.Version.Major >= 9);
                // Major and minor are compared by hand. For 10.1 the Major > 9 term passes even
                // though Minor 1 is below 5, 9.5 passes on the second term, and 9.1 fails both. At
                // 9.5 XML and DECFLOAT appear; at 9.7 hasBoolean and hasAnchor also turn on.
                bool atleast95 = ((Connection.Version.Major > 9) || ((Connection.Version.Major == 9) && (Connection.Version.Minor >= 5)));
                hasXML = atleast95;
                hasFFD = atleast95;
                bool atleast97 = ((Connection.Version.Major > 9) || ((Connection.Version.Major == 9) && (Connection.Version.Minor >= 7)));
                hasBoolean = atleast97;
                hasAnchor = atleast97;
            }

            // LUW lists BIGINT at any version. On DB2ZOS, BIGINT needs version 9 and comes paired
            // with BINARY.
            if (isLUW)
                trls.Add(new SubroutineParamTypeTrl(supportsNone, Location + "/BIGINT", conn));
            else if (hasBIGINT)
                trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(supportsNone, Location + "/BIGINT", conn),
                    new SubroutineParamTypeTrl(binSupports, Location + "/BINARY", conn)});

            trls.Add(new SubroutineParamTypeTrl(blobSupports, Location + "/BLOB", conn));

            // hasBoolean means LUW 9.7 or later and also gates CURSOR and the national types. Each
            // still needs its own include switch, e.g. LUW 9.7 with includeBoolean false lists no
            // BOOLEAN.
            if (hasBoolean && includeBoolean)
                trls.Add(new SubroutineParamTypeTrl(supportsNone, Location + "/BOOLEAN", conn));

            trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(charSupports, Location + "/CHARACTER", conn),
                new SubroutineParamTypeTrl(clobSupports, Location + "/CLOB", conn)});

            if (hasBoolean && includeCursor)
                trls.Add(new SubroutineParamTypeTrl(supportsNone, Location + "/CURSOR", conn));

            trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(supportsNone, Location + "/DATE", conn),
                new SubroutineParamTypeTrl(dbclobSupports, Location + "/DBCLOB", conn)});

            if (hasFFD)
                trls.Add(new SubroutineParamTypeTrl(DFSupports, Location + "/DECFLOAT", conn));

            trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(decimalSupports, Location + "/DECIMAL", conn), 
                new SubroutineParamTypeTrl(supportsNone, Location + "/DOUBLE", conn),
                new SubroutineParamTypeTrl(graphicSupports, Location + "/GRAPHIC", conn), 
                new SubroutineParamTypeTrl(supportsNone, Location + "/INTEGER", conn)});

            // NCHAR and NVARCHAR share the graphic attribute set (length and CCSID); NCLOB shares
            // the DBCLOB set.
            if (hasBoolean && includeNationalTypes)
                trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(graphicSupports, Location + "/NCHAR", conn), 
                    new SubroutineParamTypeTrl(graphicSupports, Location + "/NVARCHAR", conn), 
                    new SubroutineParamTypeTrl(dbclobSupports, Location + "/NCLOB", conn)});

            trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(supportsNone, Location + "/REAL", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/SMALLINT", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/TIME", conn)});

            // With hasAnchor, TIMESTAMP accepts a precision attribute; without it, TIMESTAMP
            // accepts none and the pass below marks it Fixed.
            if (hasAnchor)
                trls.Add(new SubroutineParamTypeTrl(DFSupports, Location + "/TIMESTAMP", conn));
            else
                trls.Add(new SubroutineParamTypeTrl(supportsNone, Location + "/TIMESTAMP", conn));

            // Added only on DB2ZOS at major version 10 or later.
            if ((isZOS) && (Connection.Version.Major >= 10))
                trls.Add(new SubroutineParamTypeTrl(DFSupports, Location + "/TIMESTAMP WITH TIME ZONE", conn));

            // VARBINARY depends on hasBIGINT, so like BINARY it appears only on DB2ZOS 9 or later.
            if (hasBIGINT)
                trls.Add(new SubroutineParamTypeTrl(binSupports, Location + "/VARBINARY", conn));

            trls.AddRange(new SubroutineParamTypeTrl[] { new SubroutineParamTypeTrl(charSupports, Location + "/VARCHAR", conn), 
                new SubroutineParamTypeTrl(graphicSupports, Location + "/VARGRAPHIC", conn)});

            // XML needs LUW 9.5 or later and can be suppressed through ExcludeXML.
            if(hasXML && !excludeXML)
                trls.Add(new SubroutineParamTypeTrl(supportsNone, Location + "/XML", conn));

            if (hasROWID)
                trls.Add(new SubroutineParamTypeTrl(supportsNone, Location + "/DB2SECURITYLABEL", conn));

            // Defaults pass. DTName is set before anything else because the DTPrecision setter
            // picks its rule by DTName. Outside LUW, every name except DOUBLE comes from
            // DBUtil.GetDB2ZOSBuiltInCat, so the setter's TIMESTAMP, DECFLOAT and DECIMAL branches
            // apply only if that call returns the plain name.
            foreach (SubroutineParamTypeTrl trl in trls)
            {
                // LUW built-in types don't have a built-in schema
                if (isLUW || trl.Name == "DOUBLE")
                    trl.DTName = trl.Name;
                else
                    trl.DTName = DBUtil.GetDB2ZOSBuiltInCat(trl.Name);
                switch (trl.Name)
                {
                    case "BLOB":
                    case "CLOB":
                    case "DBCLOB":
                    case "NCLOB":
                        // LOB types get the Large kind and a default length of 1048576.
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Large;
                        trl.DTLength = 1048576;
                        break;
                    case "BINARY":
                    case "VARBINARY":
                    case "CHARACTER":
                    case "VARCHAR":
                    case "GRAPHIC":
                    case "VARGRAPHIC":
                    case "NCHAR":
                    case "NVARCHAR":
                        // Character, graphic and binary string types start at length 1.
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 1; 
                        break;
                    case "TIME":
                    case "DATE":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 3;
                        break;
                    case "DECFLOAT":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        // In the setter, precision 34 stays 34 and gives DTLength 16.
                        trl.DTPrecision = 34;
                        break;
                    case "DECIMAL":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        // Precision 5 gives DTLength 5 through the setter's DECIMAL branch, which
                        // caps precision at 31. DTScale stays 0.
                        trl.DTPrecision = 5;
                        break;
                    case "SMALLINT":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 2;
                        break;
                    case "INTEGER":
                    case "REAL":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 4;
                        break;
                    case "BIGINT":
                    case "DOUBLE":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 8;
                        break;
                    case "ROWID":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 17;
                        break;
                    case "TIMESTAMP":
                    case "TIMESTAMP WITH TIME ZONE":
                        // TIMESTAMP is precision-based only with hasAnchor. Either way precision 6
                        // is set, and the setter's TIMESTAMP branch turns it into DTLength 7 + (6
                        // + 1) / 2 = 10.
                        if (hasAnchor)
                            trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        else
                            trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTPrecision = 6;
                        break;
                    default:
                        // Unlisted types such as BOOLEAN, CURSOR, XML and DB2SECURITYLABEL get NA
                        // and keep DTLength 0.
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                        break;
                }
            }
            // ROWID
            if (includeRowID)
            {
                // Built after the defaults pass, so its DTName stays the plain "ROWID" instead of
                // going through the catalog lookup. It is added at any version.
                SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("ROWID"), conn);
                trl.DTName = "ROWID";
                trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                trls.Add(trl);
            }
            // Table Like
            if (includeTableLike)
            {
                // TABLE LIKE accepts only the AS LOCATOR attribute.
                SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(tableLikeSupports, Location + "/" + TrlParser.Encode("TABLE LIKE"), conn);
                trl.DTName = "TABLE LIKE";
                trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                trls.Add(trl);
            }

            // User-defined-type choices go into a separate collection so they can be placed ahead
            // of the built-ins. Each has an empty DTName and the NA length kind.
            TrlCollection opts = new TrlCollection();

            if (includeAnchoredType)
            {
                SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("Anchored Type"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }
            if (includeArrayType)
            {
				SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("Array Type"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }
            if (includeCursorType)
            {
				SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("Cursor Type"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }
            if (includeDistinctType)
            {
				SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("Distinct Type"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }
            if (includeRowType)
            {
				SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("Row Type"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }
            if (includeStructuredType)
            {
				SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("Structured Type"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }
            if (includeRefType)
            {
				SubroutineParamTypeTrl trl = new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("REFERENCE"), conn);
                trl.DTName = String.Empty;
				trl.DTLengthType = SubroutineParamTypeTrl.LengthType.NA;
                opts.Add(trl);
            }

            // The choices are used only if Distinct or Structured is enabled; otherwise opts is
            // dropped. For example, includeArrayType true with both of those false returns only
            // the built-ins.
            if (includeDistinctType || includeStructuredType)
            {
                // Appending the built-ins to opts and returning opts puts the choices first, in
                // the order they were added.
                opts.AddRange(trls);
                trls = opts;
            }

            return trls;
        }

        /// <summary>
        /// Must run before any GetTrls call, since entries hold references to these sets. Running
        /// it again replaces the sets, and entries already built keep the old ones.
        /// StringDictionary keys are case-insensitive, and the values are null because
        /// SupportsAttribute checks only keys.
        /// </summary>
        public static void Init()
        {
            // no additional supports
            supportsNone = new StringDictionary();

            // blob supports
            blobSupports = new StringDictionary();
            // BLOB accepts length, unit and AS LOCATOR, but not subtype or CCSID.
            blobSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            blobSupports.Add(SubroutineParamTypeTrl.attribUnit, null);
            blobSupports.Add(SubroutineParamTypeTrl.attribAslocator, null);

            // char supports
            charSupports = new StringDictionary();
            // CHARACTER and VARCHAR accept length, subtype and CCSID.
            charSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            charSupports.Add(SubroutineParamTypeTrl.attribSubtype, null);
            charSupports.Add(SubroutineParamTypeTrl.attribCCSID, null);

            // bin supports
            binSupports = new StringDictionary();
            // BINARY and VARBINARY accept only a length.
            binSupports.Add(SubroutineParamTypeTrl.attribLength, null);

            // clob supports
            clobSupports = new StringDictionary();
            // CLOB accepts all five string attributes; DBCLOB below lacks only subtype.
            clobSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            clobSupports.Add(SubroutineParamTypeTrl.attribUnit, null);
            clobSupports.Add(SubroutineParamTypeTrl.attribSubtype, null);
            clobSupports.Add(SubroutineParamTypeTrl.attribCCSID, null);
            clobSupports.Add(SubroutineParamTypeTrl.attribAslocator, null);

            // dbclob supports
            dbclobSupports = new StringDictionary();
            dbclobSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            dbclobSupports.Add(SubroutineParamTypeTrl.attribUnit, null);
            dbclobSupports.Add(SubroutineParamTypeTrl.attribCCSID, null);
            dbclobSupports.Add(SubroutineParamTypeTrl.attribAslocator, null);

            // decimal supports
            decimalSupports = new StringDictionary();
            decimalSupports.Add(SubroutineParamTypeTrl.attribPrecision, null);
            decimalSupports.Add(SubroutineParamTypeTrl.attribScale, null);

            // graphic supports
            graphicSupports = new StringDictionary();
            graphicSupports.Add(SubroutineParamTypeTrl.attribLength, null);
            graphicSupports.Add(SubroutineParamTypeTrl.attribCCSID, null);

            // decfloat supports
            DFSupports = new StringDictionary();
            // Also used by TIMESTAMP and TIMESTAMP WITH TIME ZONE, which need only a precision.
            DFSupports.Add(SubroutineParamTypeTrl.attribPrecision, null);

            // table like supports
            tableLikeSupports = new StringDictionary();
            tableLikeSupports.Add(SubroutineParamTypeTrl.attribAslocator, null);
        }

        /// <summary>
        /// Plain switches that GetTrls reads on each call, so a change affects only later calls.
        /// </summary>
        public bool IncludeRowID { get { return includeRowID; } set { includeRowID = value; } }
        public bool IncludeTableLike { get { return includeTableLike; } set { includeTableLike = value; } }
        public bool IncludeDistinctType { get { return includeDistinctType; } set { includeDistinctType = value; } }
        public bool IncludeStructuredType { get { return includeStructuredType; } set { includeStructuredType = value; } }
        public bool IncludeRefType { get { return includeRefType; } set { includeRefType = value; } }
        public bool IncludeArrayType { get { return includeArrayType; } set { includeArrayType = value; } }
        public bool IncludeCursorType { get { return includeCursorType; } set { includeCursorType = value; } }
        public bool IncludeRowType { get { return includeRowType; } set { includeRowType = value; } }
        public bool IncludeAnchoredType { get { return includeAnchoredType; } set { includeAnchoredType = value; } }
        public bool IncludeBoolean { get { return includeBoolean; } set { includeBoolean = value; } }
        public bool IncludeCursor { get { return includeCursor; } set { includeCursor = value; } }
        public bool IncludeNationalTypes { get { return includeNationalTypes; } set { includeNationalTypes = value; } }
		public bool ExcludeXML { get { return excludeXML; } set { excludeXML = value; } }
	}
}
