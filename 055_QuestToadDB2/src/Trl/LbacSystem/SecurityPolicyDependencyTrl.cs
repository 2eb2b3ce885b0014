/*
 * Builds the Uses and Used By dependency lists of a security policy. Init builds three shared
 * queries once, all bound to the policy name only. The policy uses its label components. It is
 * used by its security labels and by the tables it protects. These queries run only when the
 * connection type is DB2; any other type gets empty lists. QueryDone sets column captions and
 * translates the object types in every result.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    public class SecurityPolicyDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Holds only the policy name, which fills the single placeholder in all three queries.
        /// </summary>
        private readonly object[] parameters;

        private static Sql sqlUsesSecLabPolicyDep;
        private static Sql sqlUsedSecLabPolicyDep;
        private static Sql sqlUsedSecLabPolicyToTables;

        public static void Init()
        {
            // The null check makes repeated calls to Init build the queries only once, since the
            // fields are static and shared by every instance.
            if (sqlUsesSecLabPolicyDep == null)
            {
                sqlUsesSecLabPolicyDep = new Sql(typeof(SecurityLabelDependencyTrl), "UsesSecLabPolDep", "SecPol Uses",
                                                         "SELECT p.SECPOLICYNAME, c.COMPNAME AS \"NAME\", 'SecurCompnent' AS \"OBJECT TYPE\" FROM SYSCAT.SECURITYPOLICIES p INNER JOIN SYSCAT.SECURITYPOLICYCOMPONENTRULES r ON r.SECPOLICYID = p.SECPOLICYID INNER JOIN SYSCAT.SECURITYLABELCOMPONENTS c ON c.COMPID = r.COMPID WHERE p.SECPOLICYNAME = ? ORDER BY p.SECPOLICYNAME, r.ORDINAL FOR FETCH ONLY WITH UR",
                                                         "DB2", "9");
                // The policy name is aliased as SCHEMA, so each label shows qualified by its
                // policy in the dependency grid.
                sqlUsedSecLabPolicyDep = new Sql(typeof(SecurityLabelDependencyTrl), "UsedSecLabPolDep", "SecPol Used",
                                                         "select SECLABELNAME AS \"NAME\", 'SecurPol' AS \"OBJECT TYPE\", SECPOLICYNAME AS \"SCHEMA\"  from syscat.SECURITYLABELS a inner join SYSCAT.SECURITYPOLICIES p ON a.SECPOLICYID = p.SECPOLICYID where p.SECPOLICYNAME = ? FOR FETCH ONLY WITH UR",
                                                         "DB2", "9");
                // Finds tables whose SECPOLICYID matches the policy, meaning tables protected by
                // it.
                sqlUsedSecLabPolicyToTables = new Sql(typeof(SecurityLabelDependencyTrl),
                                                              "UsedSecLabPolDepTab", "SecPolTab Used",
                                                              "select tabname AS \"NAME\", tabschema AS \"SCHEMA\", 'Table' as \"OBJECT TYPE\", p.SECPOLICYNAME from syscat.tables a inner join SYSCAT.SECURITYPOLICIES p on a.SECPOLICYID = p.SECPOLICYID where p.SECPOLICYNAME = ? FOR FETCH ONLY WITH UR",
                                                              "DB2", "9");
            }
        }

        public SecurityPolicyDependencyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            var parser = new TrlParser(trl);
            parameters = new object[] {parser.DatabaseObject};
            Description = "Security Policy " + parser.Schema + "." + parser.DatabaseObject;
        }

        protected override TrlCollection GenerateDependUsedBy()
        {
            var result = new TrlCollection();

            // Two queries feed one Used By list; the SQL1 and SQL2 suffixes keep their locations
            // apart.
            if (Connection.Type == "DB2")
            {
                result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedSecLabPolicyDep, parameters, QueryDone));

                result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedSecLabPolicyToTables, parameters, QueryDone));
            }

            return result;
        }

        protected override TrlCollection GenerateDependUses()
        {
            var result = new TrlCollection();

            if (Connection.Type == "DB2")
            {
                result.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesSecLabPolicyDep, parameters, QueryDone));
            }

            return result;
        }

        public void QueryDone(object sender, System.EventArgs e)
        {
            // Without a data table there is nothing to caption, and the handler returns.
            var datatable = TrlUtil.GetDataTable(sender);
            if (datatable == null)
            {
                return;
            }

            TrlUtil.SetColumnCaption(datatable, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(datatable, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(datatable, "OBJECT TYPE", DB2Captions.ObjectType);

            // Translation runs after the captions are set, on the column still named OBJECT TYPE.
            TranslateDB2ObjectTypeName(datatable, "OBJECT TYPE");

            // Commits the pending changes so the rows no longer count as modified.
            datatable.AcceptChanges();

            datatable.AcceptChanges();
        }

        #region individual

        public int ImageIndex
        {
            // Same image index as the policy node and the policy list.
            get { return 737; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion
    }
}
