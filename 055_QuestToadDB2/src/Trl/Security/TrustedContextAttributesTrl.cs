/*
 * Lists the attributes of one trusted context in a grid. GenerateSql gives a LUW query on
 * SYSCAT.CONTEXTATTRIBUTES and a z/OS query that joins SYSCONTEXT to its attribute table by
 * context ID. Both queries are filtered by context name. The constructor binds that name, and Done
 * sets captions for whichever column set came back.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security
{
    public sealed class TrustedContextAttributesTrl : DB2BaseGridViewTrl
    {
        protected internal override Sql GenerateSql()
        {
            Sql sql = NewSql("Trusted Context Attributes", @"
SELECT ATTR_NAME, ATTR_VALUE, ATTR_OPTIONS
FROM SYSCAT.CONTEXTATTRIBUTES
WHERE CONTEXTNAME = ?
ORDER BY ATTR_NAME
FOR FETCH ONLY WITH UR
", "DB2", "9.5");
            // z/OS returns a creation timestamp as its third column where LUW returns attribute
            // options, which is why the caption maps in Done differ.
            sql.Add(@"SELECT a.NAME, a.VALUE, a.CREATEDTS
FROM SYSIBM.SYSCONTEXT c
INNER JOIN SYSIBM.SYSCTXTTRUSTATTRS a
  ON a.CONTEXTID = c.CONTEXTID
WHERE c.NAME = ?
ORDER BY a.NAME
FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            return sql;
        }

        protected override void Done(object sender, System.EventArgs args)
        {
            if (Connection.IsLuw())
            {
                SetColumnCaptions(new Dictionary<string, string>
                                  {
                                      {"ATTR_NAME", DB2Captions.Name},
                                      {"ATTR_VALUE", DB2Captions.Value},
                                      {"ATTR_OPTIONS", DB2Captions.Options},
                                  });
            }
            else
            {
                SetColumnCaptions(new Dictionary<string, string>
                                  {
                                      {"NAME", DB2Captions.Name},
                                      {"VALUE", DB2Captions.Value},
                                      {"CREATEDTS", DB2Captions.CreationTime},
                                  });
            }
            base.Done(sender, args);
        }

        public TrustedContextAttributesTrl(string trl, IConnection conn) : base(trl, conn)
        { 
            Name = Global.GetString("Attributes");
            // The context name from the location fills the ? in either query.
            Parameters = new object[] {Parser.DatabaseObject};
        }

        /// <summary>
        /// Same help topic as RolePropertyTrl.
        /// </summary>
        public override string HelpTopic => "1003";
    }
}
