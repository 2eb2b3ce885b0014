/*
 * Lists the initialization parameters of every instance from GV$PARAMETER, one row per parameter
 * per instance, leaving out names that begin with nls. Init registers two texts: the one keyed to
 * version 9.0 reads update_comment, and the one keyed to 8.1 returns NULL in that column so both
 * give the same columns. Running the query comes from the SqlTrl base; only the wrapping in a live
 * cache is overridden.
 */
namespace Quest.Toad.Oracle.SessionInfo
{
    using System.Collections.Generic;
    using Quest.Toad.Trl;
    using Quest.Toad.Db;

    /// <summary>
    /// Summary description for VParamTrl.
    /// </summary>
    public sealed class VParamTrl : Quest.Toad.Trl.SqlTrl
    {
        private static readonly Sql ListvParams = new Sql(typeof(VParamTrl), "Listv$Params", "List V$Parameters.");

        public VParamTrl(string uri, Quest.Toad.Db.Connection conn)
            : base(uri, conn)
        {
            Sql = ListvParams;
        }

        public static void Init()
        {
            ListvParams.Add(nls_Parms9i, "Oracle", "9.0");
            ListvParams.Add(nls_Parms8i, "Oracle", "8.1");
        }

        protected override object EncapsulateData(object data)
        {
            return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// The DECODEs turn Oracle's flags into YES or NO; for example, a session-modifiable value
        /// of DEFERRED shows as NO under SES MODIFIABLE but as YES under SYS MODIFIABLE, and any
        /// flag not listed becomes YES.
        /// </summary>
        static string nls_Parms9i = "SELECT i.instance_name instance, p.name, p.value value, \n decode(p.ISSYS_MODIFIABLE, 'DEFERRED', 'TRUE', 'FALSE') ISSYS_MODIFIABLE, \n decode(p.isDefault, 'TRUE', 'YES', 'FALSE', 'NO') \"DEFAULT\", \n DECODE(p.ISSES_MODIFIABLE,  'IMMEDIATE',  'YES','FALSE',  'NO',  'DEFERRED', 'NO', 'YES') \"SES MODIFIABLE\", \n DECODE(p.ISSYS_MODIFIABLE, 'IMMEDIATE', 'YES',  'FALSE', 'NO',  'DEFERRED', 'YES','YES') \"SYS MODIFIABLE\" \n    , p.description \n    , p.update_comment \n  FROM GV$PARAMETER p, GV$INSTANCE I \n  where name not like 'nls%' \n  and (i.inst_id = p.inst_id) \n   order by p.name, i.instance_name";
        static string nls_Parms8i = "SELECT i.instance_name instance, p.name, p.value value, \n decode(p.ISSYS_MODIFIABLE, 'DEFERRED', 'TRUE', 'FALSE') ISSYS_MODIFIABLE, \n decode(p.isDefault, 'TRUE', 'YES', 'FALSE', 'NO') \"DEFAULT\", \n DECODE(p.ISSES_MODIFIABLE,  'IMMEDIATE',  'YES','FALSE',  'NO',  'DEFERRED', 'NO', 'YES') \"SES MODIFIABLE\", \n DECODE(p.ISSYS_MODIFIABLE, 'IMMEDIATE', 'YES',  'FALSE', 'NO',  'DEFERRED', 'YES','YES') \"SYS MODIFIABLE\" \n    , p.description \n    , NULL UPDATE_COMMENT \n  FROM GV$PARAMETER p, GV$INSTANCE I \n  where name not like 'nls%' \n  and (i.inst_id = p.inst_id) \n   order by p.name, i.instance_name";
    }
}
