/*
 * Lists the grants on one z/OS collection from SYSRESAUTH rows with OBTYPE 'C', pivoting each
 * row's USEAUTH into either a CREATE or a PACKADM column by its QUALIFIER. The constructor binds
 * the collection name and the grantee type. Done condenses the rows, sets captions and converts
 * both flag columns before base.Done.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
    public sealed class CollectionGrantsTrl : BaseGrantsTrl, ITrlShowCopy
    {
        /// <summary>
        /// Example: a row with QUALIFIER 'PACKADM' and USEAUTH 'Y' gives CREATE ' ' and PACKADM
        /// 'Y'. Any other qualifier gives CREATE 'Y' and PACKADM ' '. A grantee holding both
        /// privileges therefore arrives as two rows. The parameters are NAME and then GRANTEETYPE.
        /// </summary>
        private const string StrCollectionGrantsZos =
        @"
SELECT Distinct SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, 
  CASE QUALIFIER 
    WHEN 'PACKADM' 
      THEN ' '
    ELSE USEAUTH 
  END AS CREATE,
  CASE QUALIFIER
    WHEN 'PACKADM'
      THEN USEAUTH
    ELSE ' '
  END AS PACKADM
FROM SYSIBM.SYSRESAUTH
WHERE NAME = ? AND OBTYPE = 'C' AND GRANTEETYPE = ?
ORDER BY GRANTEE, GRANTOR
FOR FETCH ONLY with UR";

        private static Sql _sqlCollectionAuth;

        public static void Init()
        {
            _sqlCollectionAuth = new Sql(typeof(CollectionGrantsTrl), "EditCollectionPrivileges", "Edit Collection Privileges",
                                         StrCollectionGrantsZos, "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Positions 0 to 3 are read in Done for caption keys and privilege columns.
        /// </summary>
        private static readonly FastData.FastColumn[] CollectionGrantColumns = new[]
                                                                             {
                                                                                  new Quest.FastData.FastColumn("GRANTEE", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("GRANTOR", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("CREATE", typeof(string)),
                                                                                  new Quest.FastData.FastColumn("PACKADM", typeof(string))
                                                                              };

        public CollectionGrantsTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlCollectionAuth;
            Name = Common.GlobalString.Collections;
            // Unlike ArrayTypeGrantsTrl, no schema is bound: only the collection name and the
            // grantee type, in query order.
            Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, System.EventArgs args)
        {
            // Condensing runs on the raw rows, before captions and ReplaceGrant.
            DBUtil.CondenseGrants(FastTable, true);

            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
                                  {
                                      {CollectionGrantColumns[0].Name, DB2Captions.Grantee},
                                      {CollectionGrantColumns[1].Name, DB2Captions.Grantor},
                                      {CollectionGrantColumns[2].Name, DB2Captions.CreateIn},
                                      {CollectionGrantColumns[3].Name, DB2Captions.PackageAdministration},
                                  });

            // Both the CREATE and PACKADM flags go through ReplaceGrant.
            string[] privs = new string[] { CollectionGrantColumns[2].Name, CollectionGrantColumns[3].Name };
            DBUtil.ReplaceGrant(FastTable, privs);


            base.Done(sender, args);
        }
    }
}
