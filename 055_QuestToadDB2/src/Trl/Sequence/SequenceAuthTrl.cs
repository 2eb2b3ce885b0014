/*
 * Lists the privileges granted on one DB2 sequence and shows them in a grants view. Init builds
 * one shared Sql that holds two query texts: the syscat.sequenceauth query for "DB2" connections
 * and the SYSIBM.SYSSEQUENCEAUTH query for "DB2ZOS". The constructor binds that Sql to the schema
 * and sequence name parsed from the trl string. The caption and row-value overrides pick column
 * names by connection type, because the two catalogs name the usage column differently (USAGEAUTH
 * versus USEAUTH). Init must run before any instance is built, since the constructor reads the
 * static Sql.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.Sequence
{
    /// <summary>
    /// Sequence object Authority.
    /// </summary>
    public sealed class SequenceAuthTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Shared by every instance and null until Init runs.
        /// </summary>
        static Sql sqlSequenceAuth;

        /// <summary>
        /// Initializes SQLs used in this namespace.
        /// </summary>
        public static void Init()
        {
            sqlSequenceAuth = new Sql(
                typeof(SequenceAuthTrl), "ShowSequencePrivileges",
                "Show Privileges",
                strSequenceAuth, "DB2", "8.1"
            );

            // Registers the z/OS text under "DB2ZOS", so one Sql object serves both platforms.
            sqlSequenceAuth.Add(strSequenceAuthZOS, "DB2ZOS", "8.1");
        }

        #region Constructors

        /// <summary>
        /// Constructs a <see cref="SequenceAuthTrl"/> object.
        /// </summary>
        public SequenceAuthTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            var parser = new TrlParser(trl);

            Sql = sqlSequenceAuth;
            Description = GlobalString.Grants;
            Name = Description;
            // The order matches the two ? markers in both query texts: schema first, then sequence
            // name.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        #endregion

        /// <summary>
        /// Sets captions for columns in result table.
        /// </summary>
        /// <param name="table">result table.</param>
        protected override void SetColumnCaptions(FastTable table)
        {
            // ALTERAUTH comes back from both queries. The usage column is USAGEAUTH only for type
            // "DB2" and USEAUTH for any other type, so only the column that the matching query
            // returned is captioned.
            table.Columns["ALTERAUTH"].Caption =
                 DB2Captions.Alter;
            if (Connection.Type == "DB2")
                table.Columns["USAGEAUTH"].Caption =
                    DB2Captions.Usage;
            if (Connection.Type != "DB2")
                table.Columns["USEAUTH"].Caption =
                    DB2Captions.Usage;
        }

        protected override Control GetControl(Control previous)
        {
            ObjectGrantsViewControl dov;

            // A previous control of the same type is reused instead of building a new one, and
            // either way it is pointed at this trl.
            if (previous is ObjectGrantsViewControl)
                dov = (ObjectGrantsViewControl)previous;
            else
                dov = new ObjectGrantsViewControl();
            dov.Trl = this;
            return dov;
        }

        private static string strSequenceAuth =
            "SELECT GRANTEE, GRANTEETYPE as TYPE, USAGEAUTH, ALTERAUTH "
            + " from syscat.sequenceauth "
            + " where SEQSCHEMA = ? AND SEQNAME = ? "
            + " FOR FETCH ONLY with UR";

        /// <summary>
        /// Same four result columns as the LUW query, but the z/OS catalog names its key columns
        /// SCHEMA and NAME and its usage column USEAUTH.
        /// </summary>
        private static string strSequenceAuthZOS =
            "SELECT  GRANTEE, GRANTEETYPE as TYPE, USEAUTH, ALTERAUTH "
            + " FROM SYSIBM.SYSSEQUENCEAUTH "
            + " where SCHEMA = ? AND NAME = ? "
            + " FOR FETCH ONLY with UR";

        /// <summary>
        /// Handle special users and groups.
        /// </summary>
        /// <param name="table">data table.</param>
        protected override void ReplaceRowValue(FastTable table)
        {
            string[] authColumns = { "USAGEAUTH", "ALTERAUTH" };
            string[] authColumnsZOS = { "USEAUTH", "ALTERAUTH" };
            string[] typeCol = { "TYPE" };

            // The column list has to match the query that ran: a "DB2" connection returned
            // USAGEAUTH, and any other type returned USEAUTH.
            if (Connection.Type == "DB2")
                DBUtil.ReplaceGrant(FastTable, authColumns);
            else
                DBUtil.ReplaceGrant(FastTable, authColumnsZOS);

            // TYPE is the alias that both queries give to GRANTEETYPE.
            DBUtil.ReplaceUGtoUserGroup(table, typeCol);
        }

        #region Overrides

        public override string Description => GlobalString.Grants;

        public string HelpTopic => "1003";

        public string HelpFile => "Toad.chm";

        #endregion
    }
}
