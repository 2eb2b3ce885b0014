/*
 * Static helpers for the DB2 debugger that turn server-side routine data into client objects.
 * Variable type codes become display text through a resource table, and server line numbers become
 * CodeLocation objects built on a found or newly created TRL. Routine type codes map to TRL type
 * names and back, TRL type names map to DB2Type values, and catalog rows become parameter type
 * text. The overload of CodeLocationFromServer that takes a Routine stores the TRL it builds on
 * that routine, so later lookups for it skip the schema scan. The lazily created ResourceManager
 * and the id counter are static state shared by every caller.
 */
using System;
using System.Data;
using System.Reflection;
using IBM.Data.DB2;
using System.Resources;
using Quest.Toad.Util;
using System.Diagnostics;
using Quest.Toad.Db;
using Quest.Toad.Debugger;
using Quest.Toad.DB2;
using Quest.Toad.Trl;
using System.Text;
using Quest.Toad.DB2.Trl.Subroutine;

namespace Quest.Toad.DB2.Debugger
{
    /// <summary>
    /// Holds only static members; the private constructor prevents instances.
    /// </summary>
    internal sealed class Utility
    {
        private Utility()
        {
        }
        /// <summary>
        /// Counter behind GenerateId, starting at 0 for the life of the process.
        /// </summary>
        private static int seed = 0;

        /// <summary>
        /// Created on the first call to VariableTypeToString and then reused.
        /// </summary>
        private static ResourceManager rm;

        public static string VariableTypeToString(string type)
        {
            // The resource base name is this class's full name inside its own assembly; the keys
            // looked up are the variable type codes.
            if (rm == null)
                rm = new ResourceManager(typeof(Utility).FullName,
                   Assembly.GetAssembly(typeof(Utility)));

            try
            {
                // If the resource set exists but the code is not a key, GetString returns null
                // instead of throwing.
                return rm.GetString(type);
            }
            catch (MissingManifestResourceException)
            {
                return Global.GetString("unknown type");
            }
        }


        //This method will return a pretty CodeLocation object when a breakpoint
        //occurs
        public static CodeLocation CodeLocationFromServer(Routine routine, string line, Connection conn)
        {

            if (routine.CodeTrl != null)
            {
                return new CodeLocation(
                    routine.CodeTrl,
                    int.Parse(line) - 1
                );
            }

            // First lookup for this routine: resolve through the schema scan and store the TRL on
            // the routine, so its next breakpoint takes the branch above.
            CodeLocation l = CodeLocationFromServer(routine.Schema, routine.Name, routine.Specific, routine.TrlType, line, conn);
            routine.CodeTrl = l.CodeTrl;
            return l;
        }

        /// <summary>
        /// Resolves a TRL by first searching the subroutines listed for the schema, then falling
        /// back to a TRL created from a parser that describes the routine.
        /// </summary>
        public static CodeLocation CodeLocationFromServer(string schema, string name,  string specific, string type,
            string line, Connection conn)
        {
            //if not, fake up a trl, we will fill in details from context directory when
            //user requests code for truly interested in this location item
            TrlParser parser = new TrlParser(conn.TypeTrl);
            parser.Type = type;
            // Trailing blanks are removed from the schema before it goes into the TRL used for the
            // listing.
            parser.Schema = schema.TrimEnd();
            
            ITrl trl = null;

            //Check if we might have code available that was not compiled yet
            //and is not in SYSIBM.SYSROUTINES or SYSCAT.ROUTINES
            SubroutineListTrl temp = new SubroutineListTrl(parser.Trl, conn);
            // The listing is driven by the parser's TRL, which at this point carries only the type
            // and the schema.
            TrlCollection trlsInSchema = temp.GetTrls();
            foreach (SubroutineTrl sub in trlsInSchema)
            {
                string specificName;
                if (conn.Type == "DB2ZOS")
                    specificName = sub.Parser.DatabaseObject;
                else
                    specificName = sub.Parser.DatabaseObject;
                // The first subroutine whose database object equals the specific name wins; the
                // comparison is exact and case-sensitive.
                if (specificName == specific)
                {
                    trl = sub;
                    break;
                }
            }
            // No listed subroutine matched, so the specific name becomes the database object, the
            // routine name is passed as an extra value, and TrlScheme creates the TRL from that
            // text.
            if (trl == null)
            {
                //Give it one more shot
                parser.DatabaseObject = specific;
                parser.Extra = new string[] { name };
                trl = TrlScheme.CreateTrl(parser.Trl, conn);
            }
            // Same 1-based to 0-based conversion as the cached branch; int.Parse throws if the
            // line is not numeric.
            return new CodeLocation(trl, int.Parse(line) - 1);
        }

        public static string GenerateId(string prefix)
        {
            // Returns the current counter value, then increments it: the first call gives "0" and
            // the next gives "1".
            return (seed++).ToString();
        }

        /// <summary>
        /// Maps a TRL type name to the numeric routine type code that begins a rid, e.g. "FUNCTION"
        /// to "1". Matching is case-sensitive, and any other value throws BaseException.
        /// </summary>
        public static string TrlType2RoutineType(string trlType)
        {
            switch (trlType)
            {
                case "PROCEDURE":
                    return "0";
                case "FUNCTION":
                    return "1";
                case "TRIGGER":
                    return "2";
                case "STATEMENT":
                    return "3";
            }
            throw new global::Quest.Toad.Exceptions.BaseException(Global.GetString("TrlType {0} has no conversion to routine type", trlType));
        }

        /// <summary>
        /// Inverse of TrlType2RoutineType: "2" gives "TRIGGER", and unknown codes throw.
        /// </summary>
        public static string RoutineType2TrlType(string routineType)
        {
            switch (routineType)
            {
                case "0":
                    return "PROCEDURE";
                case "1":
                    return "FUNCTION";
                case "2":
                    return "TRIGGER";
                case "3":
                    return "STATEMENT";
            }
            throw new global::Quest.Toad.Exceptions.BaseException(Global.GetString("Routine type {0} has no conversion to trl type", routineType));
        }

        /// <summary>
        /// Chooses a DB2Type member for a type name, ignoring case and spaces. An exact name match
        /// returns at once; otherwise the last enum name that is a prefix of the type wins.
        /// </summary>
        public static DB2Type DB2TypeFromTrl(string type)
        {
            // DB2TypeList is the list of all types that DB2 Provider supports
            string[] DB2TypeList = Enum.GetNames(typeof(DB2Type));
            /* DB2 supports types with or without the space. Remove it from search here to 
             * support both, without space and with a space */
            type = type.Replace(" ", "");
            // Result when no enum name matches either exactly or as a prefix.
            DB2Type returnType = DB2Type.VarChar;

            foreach (string typeString in DB2TypeList)
            {
                // Exact Match 
                if (string.Compare(typeString, type, true) == 0)
                {
                    return (DB2Type)Enum.Parse(typeof(DB2Type), typeString);
                }
                else
                {
                    // First 'n' Character Match where 'n' is the length of DB2 Type String
                    if (string.Compare(typeString, 0, type, 0, typeString.Length, true) == 0)
                    {
                        // Prefix match, e.g. "DECIMAL(10,2)" starts with the name "Decimal". A
                        // later prefix match overwrites an earlier one, so among several
                        // candidates the one last in enum order is returned.
                        returnType = (DB2Type)Enum.Parse(typeof(DB2Type), typeString);
                    }
                }
            }
            return returnType;
        }

        /// <summary>
        /// Gives an empty numeric parameter the value 0 when it is Output or InputOutput; null
        /// parameters, Input parameters and return values are left alone.
        /// </summary>
        public static void SetNumericDefault(DB2Parameter p)
        {
            if (p == null
                || p.Direction == ParameterDirection.Input
                || p.Direction == ParameterDirection.ReturnValue)
            {
                return;
            }

            // Types not listed below leave the parameter unchanged.
            switch (p.DB2Type)
            {
                /* In the following case we know that the parameter is an "out-only" parameter
                 * and its type is numeric. Then we want to appropriately set its value to zero. 
                 */
                case DB2Type.BigInt:
                case DB2Type.Decimal:
                case DB2Type.Double:
                case DB2Type.Integer:
                case DB2Type.Numeric:
                case DB2Type.Real:
                case DB2Type.SmallInt:
                case DB2Type.Float:
                    /* In the following case we know that the parameter is an "out-only" parameter
                       and its value is empty. */
                    if (p.Value == null || p.Value.ToString().Length == 0)
                        p.Value = 0;
                    break;
            }

        }

        /// <summary>
        /// Maps TRL direction text to ParameterDirection; anything but the exact strings
        /// "Input/Output" and "Input", null included, becomes Output.
        /// </summary>
        public static ParameterDirection DirectionFromTrl(string type)
        {
            switch (type)
            {
                case "Input/Output":
                    return ParameterDirection.InputOutput;
                case "Input":
                    return ParameterDirection.Input;
                default:
                    return ParameterDirection.Output;
            }
        }

        /// <summary> 
        /// This returns parameter cast
        /// </summary>
        /// <param name="row">Data row </param>
        /// <returns>Cast of the argument/variable datatype.</returns>
        public static string GetParameterCast(DataRow row)
        {
            // Example: TYPESCHEMA SYSIBM, TYPENAME DECIMAL, LENGTH 10 and SCALE 2 give
            // "DECIMAL(10, 2)"; a row whose PARMNAME is SELF gives an empty string.
            string cast = string.Empty;
            string parmSourceString = string.Empty;
            // ROWTYPE may be a one-letter code (P, B, O) or a direction word; both forms are
            // accepted below, and the words ignore case.
            string parm_type = row["ROWTYPE"].ToString().Trim();
            if (row["PARMNAME"].ToString().Trim() != "SELF")
            {
                // Parameters followed by SELF are skipped as they are not required in frame definition
                if ((parm_type == "P" || parm_type == "B" || parm_type == "O")
            || (string.Compare(parm_type, "Input/Output", true) == 0
            || string.Compare(parm_type, "Input", true) == 0
            || string.Compare(parm_type, "Output", true) == 0))
                {
                    // SYSIBM types are written unqualified, and any other schema gives a quoted
                    // schema-dot-type name built with DB2TrlParser.DoubleQuote.
                    if (row["TYPESCHEMA"].ToString().Trim() == "SYSIBM")
                        parmSourceString = row["TYPENAME"].ToString().Trim();
                    else
                        parmSourceString = DB2TrlParser.DoubleQuote(row["TYPESCHEMA"].ToString().Trim()) + "." + DB2TrlParser.DoubleQuote(row["TYPENAME"].ToString().Trim());

                    // The switch tests the bare TYPENAME, so a type from another schema also gets
                    // length and scale when its name equals one of these names.
                    switch (row["TYPENAME"].ToString().Trim())
                    {
                        case ("DECIMAL"):
                        case ("DEC"):
                        case ("NUMERIC"):
                        case ("NUM"):
                            // Scale is only written inside parentheses opened by a length, so a
                            // row with a scale but no length gets no precision at all.
                            if (!row.IsNull("LENGTH"))
                            {
                                parmSourceString += "(" + row["LENGTH"].ToString();
                                if (!row.IsNull("SCALE"))
                                {
                                    parmSourceString += ", " + row["SCALE"].ToString();
                                }
                                parmSourceString += ")";
                            }
                            break;
                        case ("CHARACTER"):
                        case ("CHAR"):

                            if (!row.IsNull("LENGTH"))
                            {
                                // The CHAR and VARCHAR forms keep a trailing space after the
                                // parenthesis, e.g. "VARCHAR(50) ".
                                parmSourceString += "(" + row["LENGTH"].ToString() + ") ";
                            }
                            break;
                        case ("VARCHAR"):
                        case ("CHAR VARYING"):
                        case ("CHARACTER VARYING"):
                            if (!row.IsNull("LENGTH"))
                            {
                                parmSourceString += "(" + row["LENGTH"].ToString() + ") ";
                            }
                            break;
                    }
                }
                // LOCATOR "YES" or "Y" in any case appends " AS LOCATOR". This check runs even
                // when ROWTYPE was not a parameter kind, so such a row yields just " AS LOCATOR".
                if (string.Compare(row["LOCATOR"].ToString().Trim(), "YES", true) == 0
                    || string.Compare(row["LOCATOR"].ToString().Trim(), "Y", true) == 0)
                {
                    parmSourceString += " AS LOCATOR";
                }

                // cast starts empty, so the result equals parmSourceString.
                cast = cast + parmSourceString;
            }
            return cast;
        }

    }
}
