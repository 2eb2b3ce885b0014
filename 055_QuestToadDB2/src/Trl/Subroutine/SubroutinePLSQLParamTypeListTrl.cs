/*
 * Builds the list of parameter-type entries for DB2 subroutines, each a SubroutineParamTypeTrl
 * addressed by a path under this list's Location. Init must run first, because it fills the four
 * static attribute sets that GetTrls hands to each entry; until then they are null and
 * SupportsAttribute reports false for every attribute. GetTrls returns an empty list for DB2ZOS.
 * Otherwise it builds a fixed set plus entries gated by compatibility flags and server version,
 * then a second pass fills each entry's type name, length kind, length, precision and scale.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    public sealed class SubroutinePLSQLParamTypeListTrl: BaseTrl, ITrlList
    {
        /// <summary>
        /// Attribute sets shared by every entry built here and by all instances of this class.
        /// Their keys, taken from SubroutineParamTypeTrl.attrib*, mark which of length, precision
        /// and scale a type accepts; the values are unused.
        /// </summary>
        static StringDictionary supportsNone;
        static StringDictionary supportsLength;
        static StringDictionary supportsPrecision;
        static StringDictionary supportsPrecisionScale;

        public SubroutinePLSQLParamTypeListTrl(string uri, IConnection conn): base(uri, conn)
        {
        }

        /// <summary>
        /// Builds a new collection on each call, so a change in the connection's compatibility
        /// settings or version shows up on the next call. Entries go in display order: a fixed
        /// block, optional NUMBER, a second block, then optional VARCHAR2 and DECFLOAT.
        /// </summary>
        public TrlCollection GetTrls()
        {
            IConnection conn = Connection;
			TrlCollection trls = new TrlCollection();
			// On a DB2ZOS connection the list stays empty, and the casts to DB2ToadConnection
			// further down are never reached.
			if (Connection.Type == "DB2ZOS")
				return trls;

            // Some names go through TrlParser.Encode before being joined to Location, while the
            // switch below lists them by their plain spelling, e.g. "CHARACTER VARYING".
            trls.AddRange(new SubroutineParamTypeTrl[] {
                new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("BINARY_INTEGER"), conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/BLOB", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/BOOLEAN", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/CHARACTER", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/GRAPHIC", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/" + TrlParser.Encode("CHARACTER VARYING"), conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/CLOB", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/DBCLOB", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/DATE", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/TIME", conn),
                new SubroutineParamTypeTrl(supportsPrecisionScale, Location + "/DECIMAL", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/DOUBLE", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/FLOAT", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/REAL", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/INTEGER", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/BIGINT", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/LONG", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("LONG RAW"), conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/" + TrlParser.Encode("LONG VARCHAR"), conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/NATURAL", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/NCHAR", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/NCLOB", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/NVARCHAR", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/NVARCHAR2", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/VARGRAPHIC", conn)});

            // The cast throws InvalidCastException if the connection is not a DB2ToadConnection.
            // NUMBER appears only under NUMBER compatibility and, like DECIMAL, takes precision
            // and scale.
            if (((DB2ToadConnection)Connection).DBIsNumberCompat())
                trls.Add(new SubroutineParamTypeTrl(supportsPrecisionScale, Location + "/NUMBER", conn));

            trls.AddRange(new SubroutineParamTypeTrl[] {
                new SubroutineParamTypeTrl(supportsPrecisionScale, Location + "/NUMERIC", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/PLS_INTEGER", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/RAW", conn),
                new SubroutineParamTypeTrl(supportsNone, Location + "/SMALLINT", conn),
                new SubroutineParamTypeTrl(supportsPrecision, Location + "/TIMESTAMP", conn),
                new SubroutineParamTypeTrl(supportsLength, Location + "/VARCHAR", conn),                
            });
            
            // VARCHAR2 appears only under VARCHAR2 compatibility. It accepts a length, but the
            // defaults pass sets none, so its DTLength stays 0.
            if(((DB2ToadConnection)Connection).DBIsVarchar2Compat())
                trls.Add(new SubroutineParamTypeTrl(supportsLength, Location + "/VARCHAR2", conn));

            // DECFLOAT is added only when DatabaseVersion's >= comparison puts the server at 9.5
            // or later.
            if (Connection.Version >= new DatabaseVersion(9, 5))
                trls.Add(new SubroutineParamTypeTrl(supportsPrecision, Location + "/DECFLOAT", conn));

            foreach (SubroutineParamTypeTrl trl in trls)
            {
                // DTName must be set before DTPrecision below, because the DTPrecision setter
                // picks its clamping and its DTLength rule by DTName.
                trl.DTName = trl.Name;
                // Types with no case here, such as TIME, REAL, BIGINT and VARGRAPHIC, keep
                // LengthType's default, Fixed as the enum's first member, and a DTLength of 0.
                switch (trl.Name)
                {
                    case "BLOB":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 4096;
                        break;
                    case "CLOB":
                    case "NCLOB":
                    case "DBCLOB":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 1048576;                        
                        break;
                    case "CHARACTER":
                    case "CHARACTER VARYING":
                    case "GRAPHIC":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 1; 
                        break;
                    case "BOOLEAN":
                    case "DATE":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        break;
                    case "FLOAT":
                    case "VARCHAR2":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        break;
                    case "DECIMAL":
                    case "NUMBER":
                    case "NUMERIC":
                        // Through the setter's DECIMAL branch, precision 9 gives DTLength 9.
                        // NUMBER and NUMERIC fall to the setter's default branch, which also
                        // copies 9. Scale 2 goes to the plain DTScale property without any check.
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        trl.DTPrecision = 9;
                        trl.DTScale = 2;
                        break;
                    case "SMALLINT":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 2;
                        break;
                    case "TIMESTAMP":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.PrecisionBased;
                        // Precision 0 makes the setter's TIMESTAMP branch set DTLength to 7 + (0 +
                        // 1) / 2 = 7, using integer division.
                        trl.DTPrecision = 0;
                        break;
                    case "BINARY_INTEGER":
                    case "INTEGER":
                    case "NATURAL":
                    case "PLS_INTEGER":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 4;
                        break;
                    case "RAW":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 32767;                        
                        break;
                    case "DOUBLE":                    
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 8;
                        break;
                    case "LONG":
                    case "LONG RAW": 
                    case "LONG VARCHAR":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Fixed;
                        trl.DTLength = 32760;
                        break;
                    case "VARCHAR":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 4096;
                        break;
                    case "NCHAR":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 127;
                        break;
                    case "NVARCHAR":
                    case "NVARCHAR2":
                        trl.DTLengthType = SubroutineParamTypeTrl.LengthType.Variable;
                        trl.DTLength = 2048;
                        break;
                    case "DECFLOAT":
                        // Only precision is set here. The setter's DECFLOAT branch maps any value
                        // above 16, such as 34, to precision 34 and DTLength 16, and DTLengthType
                        // keeps its default.
                        trl.DTPrecision = 34;
                        break;
                }
            }

            return trls;
        }

        /// <summary>
        /// Must run before any GetTrls call. Running it again replaces the static sets, and entries
        /// built earlier keep references to the old sets. Keys are added with null values because
        /// only their presence is checked.
        /// </summary>
        public static void Init()
        {
            supportsNone = new StringDictionary();

            supportsLength = new StringDictionary();
            supportsLength.Add(SubroutineParamTypeTrl.attribLength, null);

            supportsPrecision = new StringDictionary();
            supportsPrecision.Add(SubroutineParamTypeTrl.attribPrecision, null);

            supportsPrecisionScale = new StringDictionary();
            supportsPrecisionScale.Add(SubroutineParamTypeTrl.attribPrecision, null);
            supportsPrecisionScale.Add(SubroutineParamTypeTrl.attribScale, null);
        }

    }
}
