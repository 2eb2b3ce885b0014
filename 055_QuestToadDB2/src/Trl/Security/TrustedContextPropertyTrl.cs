/*
 * Shows the properties of one trusted context as a name/value list. GenerateSql supplies LUW and
 * z/OS queries with different columns. GenerateColumnCaptions gives display names for the columns
 * that need them, and GenerateCellValues turns coded values in three columns into readable text.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security
{
    public sealed class TrustedContextPropertyTrl : DB2BasePropertyListTrl
    {
        public TrustedContextPropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            Sql sql = NewSql("Trusted Context Properties", @"
SELECT CONTEXTNAME, SYSTEMAUTHID, DEFAULTCONTEXTROLE, CREATE_TIME, ALTER_TIME, ENABLED, AUDITPOLICYNAME, REMARKS {{Count(End)}}
FROM SYSCAT.CONTEXTS
WHERE CONTEXTNAME = ?
FOR FETCH ONLY WITH UR", "DB2", "9.5");
            sql.Add(@"
SELECT NAME, DEFINER, DEFINERTYPE, SYSTEMAUTHID, DEFAULTROLE, OBJECTOWNERTYPE, CREATEDTS, ALTEREDTS,
    ENABLED, ALLOWPUBLIC, AUTHENTICATEPUBLIC, REMARKS, DEFAULTSECURITYLABEL
FROM SYSIBM.SYSCONTEXT
WHERE NAME = ?
FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            return sql;
        }

        /// <summary>
        /// Holds keys from both platforms' columns. DEFAULTCONTEXTROLE comes only from LUW and
        /// DEFAULTROLE only from z/OS, so both map to the same caption. Columns not listed here,
        /// such as CREATE_TIME, get no entry from this map.
        /// </summary>
        protected override IDictionary<string, string> GenerateColumnCaptions()
        {
            return new Dictionary<string, string>
                   {
                       {"CONTEXTNAME", DB2Captions.Name},
                       {"SYSTEMAUTHID", Global.GetString("System authorization ID")},
                       {"DEFAULTCONTEXTROLE", Global.GetString("Default role")},
                       {"AUDITPOLICYNAME", DB2Captions.AuditPolicy},
                       {"DEFAULTROLE", Global.GetString("Default role")},
                       {"OBJECTOWNERTYPE", Global.GetString("Object owner type")},
                       {"ALLOWPUBLIC", Global.GetString("Allowed for PUBLIC")},
                       {"AUTHENTICATEPUBLIC", Global.GetString("Authentication required for PUBLIC")},
                       {"DEFAULTSECURITYLABEL", Global.GetString("Default security label")},
                   };
        }

        /// <summary>
        /// All three columns come only from the z/OS query. ALLOWPUBLIC and AUTHENTICATEPUBLIC use
        /// the shared yes/no map, and an OBJECTOWNERTYPE of L shows as the WITH ROLE AS OBJECT
        /// OWNER AND QUALIFIER text.
        /// </summary>
        protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
        {
            return new Dictionary<string, IDictionary<string, string>>
                   {
                       {
                           "ALLOWPUBLIC", DictionaryYesNo
                       },
                       {
                           "AUTHENTICATEPUBLIC", DictionaryYesNo
                       },
                       {
                           "OBJECTOWNERTYPE", new Dictionary<string, string>
                                              {
                                                  {"", "WITHOUT ROLE AS OBJECT OWNER"},
                                                  {"L", "WITH ROLE AS OBJECT OWNER AND QUALIFIER"},
                                              }
                       },
                   };
        }
    }
}
