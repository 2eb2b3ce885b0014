/*
 * Lists the grants on one type for the grantee kind taken from the parser's path, read from z/OS
 * SYSRESAUTH rows with OBTYPE 'D'. Only a DB2ZOS query is registered. The constructor binds three
 * parameters in the order the query needs them. Done condenses the rows, sets captions and
 * converts USEAUTH before calling base.Done.
 */
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
    public sealed class ArrayTypeGrantsTrl : BaseGrantsTrl, ITrlShowCopy
    {
        /// <summary>
        /// DISTINCT drops repeated grantee, grantor and flag triples. The parameters are, in order,
        /// qualifier (schema), name and grantee type.
        /// </summary>
        private const string StrDistinctTypesGrantsZos =
           @"
SELECT DISTINCT SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, UseAuth 
from SYSIBM.SysResAuth 
where obtype = 'D' 
    and qualifier = ? 
    and name = ? 
    and granteetype = ?
order by grantee, grantor 
for fetch only with UR";

        private static Sql _sqlDistinctTypeAuth;

        public static void Init()
        {
            _sqlDistinctTypeAuth = new Sql(typeof(ArrayTypeGrantsTrl), "EditTypePrivileges", "Edit Type Privileges",
                                           StrDistinctTypesGrantsZos, "DB2ZOS", "11.0");
        }

        /// <summary>
        /// Positions 0 to 2 are read in Done for caption keys and the privilege column.
        /// </summary>
        private static readonly FastData.FastColumn[] ArrayTypeGrantColumns = new[]
                                                                             {
                                                                                  new Quest.FastData.FastColumn("GRANTEE", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("USEAUTH", typeof(string))
                                                                              };

        public ArrayTypeGrantsTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlDistinctTypeAuth;
            Name = Common.GlobalString.Type;
            // This order must match the placeholders. GranteeTypeChar gives ' ' for USER and 'L'
            // for ROLE on z/OS.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, System.EventArgs args)
        {
            // The two-argument CondenseGrants form runs first, on the raw rows, before captions
            // and ReplaceGrant.
            DB.DBUtil.CondenseGrants(FastTable, true);

            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
                                  {
                                      {ArrayTypeGrantColumns[0].Name, DB.DB2Captions.Grantee},
                                      {ArrayTypeGrantColumns[1].Name, DB.DB2Captions.Grantor},
                                      {ArrayTypeGrantColumns[2].Name, DB.DB2Captions.Usage},
                                  });

            // USEAUTH is the only flag converted.
            string[] privs = new string[] { ArrayTypeGrantColumns[2].Name };
            DB.DBUtil.ReplaceGrant(FastTable, privs);


            base.Done(sender, args);
        }
    }
}
