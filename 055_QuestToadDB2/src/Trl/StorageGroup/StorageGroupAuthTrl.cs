/*
 * Shows, as a grid, who holds use privileges on one storage group over a DB2ZOS connection. Init
 * builds the shared query, and it must run before any instance is made, because the constructor
 * copies that query into Sql. The constructor binds the storage group name from the location to
 * the query's single ? marker. SetColumnCaptions relabels the result columns for DB2ZOS and leaves
 * DB2 columns unchanged, and GetControl supplies the grid that shows the rows.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.StorageGroup
{
    sealed class StorageGroupAuthTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {

        /// <summary>
        /// Shared by every instance, and null until Init runs.
        /// </summary>
        static Sql sqlStorageGroupAuth;

        public static void Init()
        {
            sqlStorageGroupAuth = new Sql(typeof(StorageGroupAuthTrl), "ShowStorageGroupsPrivileges", "Show Privileges", strStorageGroupAuth_ZOS, "DB2ZOS", "8.1");
        }
        public StorageGroupAuthTrl(string trl, Quest.Toad.Db.IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl); 
            Sql = sqlStorageGroupAuth;
            Description = DB2Captions.Grants;
            Name = Description;
            // The parsed object name binds to NAME = ? in the query.
            Parameters = new object[] { parser.DatabaseObject};
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            switch (Connection.Type)
            {
                case "DB2":
                    break;
                case "DB2ZOS":
                    TrlUtil.SetColumnCaption(table, "GRANTEE", Global.GetString("Grantee"));
                    TrlUtil.SetColumnCaption(table, "GRANTOR", Global.GetString("Grantor"));
                    TrlUtil.SetColumnCaption(table, "USEAUTH", Global.GetString("Use"));
                    break;
            }
        }

        protected override Control GetControl(Control previous)
        {
            BaseGridViewControl g;
            // Keeps the previous control when it is already a grid and creates a new grid
            // otherwise, then points the grid at this node.
            if (previous is BaseGridViewControl) g = (BaseGridViewControl)previous;
            else g = new BaseGridViewControl();
            g.Trl = this;
            return g;
        }

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "1003"; }
        }

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion

        /// <summary>
        /// Reads resource authorizations with OBTYPE 'S' for the named storage group, trims the
        /// names and turns the flag into text: 'Y' shows as Yes, 'G' as Yes, Grantable, and
        /// anything else as empty. Rows are sorted by grantee, then grantor.
        /// </summary>
        private static string strStorageGroupAuth_ZOS = "\r\n      Select sysibm.rtrim(s.GRANTEE) as GRANTEE,\r\n" +
            "             sysibm.rtrim(s.GRANTOR) as GRANTOR,                                        \r\n" +
            "\t\t\t       case max(USEAUTH)\r\n" +
            "             when 'Y' then 'Yes'\r\n" +
            "\t\t\t       when 'G' then 'Yes, Grantable'\r\n" +
            "             else ''\r\n" +
            "\t\t\t       end as USEAUTH\r\n" +
            "      FROM sysibm.sysresauth s\r\n" +
            "      WHERE OBTYPE =  'S' and\r\n" +
            "      NAME = ?\r\n" +
            "      GROUP BY  GRANTEE, GRANTOR, USEAUTH\r\n" +
            "      ORDER BY  GRANTEE, GRANTOR, USEAUTH\r\n" +
            "      FOR FETCH ONLY WITH UR";
    }
}
