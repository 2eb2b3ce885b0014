/*
 * Lists the parameters of one DB2 routine, identified by routine schema and specific name. It
 * reads syscat.routineparms in ordinal order and keeps only ordinals above 1. The two values
 * parsed from the TRL string fill the query's two markers in that order, and Init must build the
 * shared statement before any instance is constructed.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    public sealed class StructuredTypeMethodParamListTrl : SqlTrl
    {
        private static Sql sqlStructuredTypeMethodParams;
        /// <summary>
        /// The parser's DatabaseObject is matched against specificname, so the TRL has to name the
        /// routine's specific name, not its routine name.
        /// </summary>
        public StructuredTypeMethodParamListTrl(string trl, TrlParser parser, Connection conn) : base(trl, conn)
        {
            base.Sql = sqlStructuredTypeMethodParams;
            this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }
        public StructuredTypeMethodParamListTrl(string trl, Connection conn) : this(trl, new TrlParser(trl), conn)
        {
        }
        public static void Init()
        {
            sqlStructuredTypeMethodParams = new Sql(typeof(StructuredTypeMethodParamListTrl), "ShowStructuredTypeMethodParams", "User defined structured type's method's parameters", strStructuredTypeMethodParams, "DB2", "8.1");
        }
        /// <summary>
        /// Returns null for every row, so no parameter row leads on to a child TRL.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            return null;
        }
        public override string Name
        {
            get
            {
                return Global.GetString("Structured Type Method's parameters");
            }
        }
        /// <summary>
        /// The substr calls cut names to fixed widths, for example ROUTINENAME and SPECIFICNAME to
        /// 18 characters. Longer values show truncated.
        /// </summary>
        private static string strStructuredTypeMethodParams =
        @"select
    ORDINAL,
ROWTYPE,
substr(ROUTINENAME, 1, 18),
substr(SPECIFICNAME, 1, 18),
substr(PARMNAME, 1, 30),
substr(TYPESCHEMA, 1, 10),
substr(TYPENAME, 1, 20),
LOCATOR,
LENGTH,
SCALE,
CODEPAGE,
substr(TARGET_TYPESCHEMA, 1, 30),
substr(TARGET_TYPENAME, 1, 30),
substr(SCOPE_TABSCHEMA, 1, 30),
substr(SCOPE_TABNAME, 1, 30),
substr(TRANSFORMGRPNAME, 1, 30) 
from
syscat.routineparms
where 
(routineschema,specificname)=(?,?)
and ordinal>1
order by ORDINAL 
For fetch only with UR ";
    }
}
