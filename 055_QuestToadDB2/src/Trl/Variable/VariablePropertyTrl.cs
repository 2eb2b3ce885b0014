/*
 * Property list for one global variable. GenerateSql supplies a 9.5 and a 9.7 LUW query plus a
 * z/OS query on SYSIBM.SYSVARIABLES, and each has two markers in the order name, then schema.
 * GenerateColumnCaptions and GenerateCellValues give the base property list a caption for each
 * column name and a map from code letters to readable text.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Variable
{
    public sealed class VariablePropertyTrl : DB2BasePropertyListTrl
    {
        /// <summary>
        /// Adds nothing to construction; the trl and connection go straight to the base class.
        /// </summary>
        public VariablePropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {            
        }
        protected internal override Sql GenerateSql()
        {
            // The 9.5 variant returns the core catalog columns, including creation and
            // regeneration times, qualifier and function path.
            Sql sql = new Sql(typeof (VariablePropertyTrl), "VariableProperties", "Variable Properties",
                              @"SELECT
    VARSCHEMA, VARNAME, OWNER, OWNERTYPE, CREATE_TIME, 
LAST_REGEN_TIME, TYPESCHEMA, TYPENAME, LENGTH, SCALE, CODEPAGE, SCOPE, DEFAULT, QUALIFIER, FUNC_PATH, REMARKS

FROM SYSCAT.VARIABLES
WHERE VARNAME = ? AND VARSCHEMA = ?

FOR FETCH ONLY WITH UR",
                              "DB2", "9.5");
            // The 9.7 variant adds the module, validity, published, type-module and read-only
            // columns. Unlike the list query, it has no VARMODULENAME filter, so rows in any
            // module that match the name and schema are returned.
            sql.Add(@"SELECT
    VARSCHEMA, VARMODULENAME, VARNAME, OWNER, OWNERTYPE, CREATE_TIME, 
LAST_REGEN_TIME, VALID, PUBLISHED, TYPESCHEMA, TYPEMODULENAME, TYPENAME, LENGTH, SCALE, CODEPAGE, SCOPE, DEFAULT, QUALIFIER, FUNC_PATH, REMARKS, READONLY

FROM SYSCAT.VARIABLES
WHERE VARNAME = ? AND VARSCHEMA = ?

FOR FETCH ONLY WITH UR",
                                          "DB2", "9.7");
            // On z/OS only SCHEMA and NAME are renamed to the LUW names. RELCREATED, CREATEDTS,
            // CCSID, DEFAULTTEXT, ENVID and the other columns keep their z/OS names and have
            // caption entries of their own.
            sql.Add(@"SELECT VARID,
       SCHEMA as VARSCHEMA,
       NAME as VARNAME,
       OWNER,
       OWNERTYPE,
       RELCREATED,
       CREATEDTS,
       TYPESCHEMA,
       TYPENAME,
       DATATYPEID,
       SOURCETYPEID,
       LENGTH,
       SCALE,
       CCSID,
       DEFAULT,
       DEFAULTTEXT,
       ENVID,
       REMARKS,
       IBMREQD
  FROM SYSIBM.SYSVARIABLES
  WHERE NAME = ? AND SCHEMA = ?
  FOR FETCH ONLY WITH UR;", "DB2ZOS", "11.1");
            return sql;
        }

        /// <summary>
        /// One map covers the LUW and z/OS column names together, so the same captions apply
        /// whichever variant ran.
        /// </summary>
        protected override IDictionary<string, string> GenerateColumnCaptions()
        {
            return new Dictionary<string, string>
                       {
                           {"VARSCHEMA", Global.GetString("Schema")},
                           {"VARMODULENAME", Global.GetString("Module name")},
                           {"VARNAME", Global.GetString("Name")},
                           {"VARMODULEID", Global.GetString("Identifier for the module")},
                           {"VARID", Global.GetString("Identifier for the global variable")},
                           {"LAST_REGEN_TIME",Global.GetString("Time at which the default expression was last regenerated")},
                           {"VALID", Global.GetString("Valid")},
                           {"PUBLISHED", Global.GetString("Published")},
                           {"TYPESCHEMA", Global.GetString("Schema name of the data type if TYPEMODULEID is null")},
                           {"TYPEMODULENAME", Global.GetString("Unqualified name of the module to which the variable data type belongs")},
                           {"TYPENAME", Global.GetString("Unqualified name of the data type")},
                           {"TYPEMODULEID", Global.GetString("Correlation name")},
                           {"LENGTH", Global.GetString("Maximum length")},
                           {"SCALE", Global.GetString("Scale")},
                           {"CODEPAGE", Global.GetString("Code page")},
                           {"SCOPE", Global.GetString("Scope of the global variable")},
                           {"DEFAULT", Global.GetString("Expression used to calculate the initial value of the global variable when first referenced")},
                           {"QUALIFIER", Global.GetString("Value of the default schema at the time the variable was defined.")},
                           {"FUNC_PATH", Global.GetString("SQL path in effect when the variable was defined.")},
                           {"READONLY", Global.GetString("Read-only")},
                           {"RELCREATED", Global.GetString("Release created")},
                           {"CREATEDTS", Global.GetString("Created")},
                           {"DATATYPEID", Global.GetString("DataType ID")},
                           {"SOURCETYPEID", Global.GetString("Source DataType ID")},
                           {"CCSID", Global.GetString("CCSID")},
                           {"DEFAULTTEXT", Global.GetString("Default value text")},
                           {"ENVID", Global.GetString("Internal environment identifier")},
                           {"IBMREQD", Global.GetString("IBM Required")}
                    };          
        }

        /// <summary>
        /// The same code-letter translations as the variable list: READONLY "C", OWNERTYPE "U" and
        /// SCOPE "S".
        /// </summary>
        protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
        {
            return new Dictionary<string, IDictionary<string, string>>
                                                           {
                                                               {
                                                                   "READONLY",
                                                                   new Dictionary<string, string>
                                                                       {{"C", Global.GetString("Read-only")}}
                                                                   },
                                                               {
                                                                   "OWNERTYPE",
                                                                   new Dictionary<string, string>
                                                                       {{"U", Global.GetString("Individual user")}}
                                                                   },
                                                               {
                                                                   "SCOPE",
                                                                   new Dictionary<string, string>
                                                                       {{"S", Global.GetString("Session")}}
                                                                   }
                                                           };
        }
    }
}
