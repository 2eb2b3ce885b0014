/*
 * Shows one storage group's catalog properties in a property view. Init builds the shared query,
 * with a DB2ZOS text over SYSIBM.SYSSTOGROUP and a DB2 text over syscat.stogroups. Both texts
 * filter by name through one ? marker, which the constructor binds from the location. When the
 * query completes, Done sets captions for the columns of the text that ran and then hands over to
 * the base completion.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.StorageGroup
{
    sealed class StorageGroupPropertySQLTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Shared by all instances and set only by Init, which must run before the constructor
        /// copies it.
        /// </summary>
        static Sql sqlStorageGroupProperty;

        public static void Init()
        {
            sqlStorageGroupProperty = new Sql(typeof(StorageGroupPropertySQLTrl), "StorageGroupProperty", "StorageGroup Property", strStorageGroupProperty, "DB2ZOS", "8.1");
            sqlStorageGroupProperty.Add(@"SELECT
                    sysibm.rtrim(sgname) as name, sysibm.rtrim(owner) as owner, defaultsg, 
                    overhead, devicereadrate, datatag, create_time, remarks
                FROM syscat.stogroups
                WHERE sgname = ?
                FOR FETCH ONLY WITH UR", "DB2", "10");
        }

        public StorageGroupPropertySQLTrl(string trl, Quest.Toad.Db.IConnection conn) : base(trl, conn)
        {
            Sql = sqlStorageGroupProperty;
            TrlParser parser = new TrlParser(trl);
            Name = DB2Captions.Properties;
            Parameters = new object[] { parser.DatabaseObject};
        }

        protected override Control GetControl(Control previous)
        {
            // CheckControl supplies the property view based on the control shown before, and the
            // view is then pointed at this node.
            BasePropertyViewControl g = BasePropertyViewControl.CheckControl(this, previous);
            g.Trl = this;
            return g;
        }

        /// <summary>
        /// Connection.Type picks the caption set, so it has to agree with the text that ran. DB2ZOS
        /// captions the SYSSTOGROUP columns, and any other type captions the syscat.stogroups
        /// columns.
        /// </summary>
        protected override void Done(object sender, System.EventArgs args)
        {
            switch (Connection.Type)
            {
                case "DB2ZOS":
                    SetColumnCaptions(new Dictionary<string, string>
                    {
                        { "CREATOR", DB2Captions.Creator },
                        { "VCATNAME", Global.GetString("VCat Name") },
                        { "SPACEF", Global.GetString("Space") },
                        { "CREATEDBY", DB2Captions.CreatedBy },
                        { "STATSTIME", DB2Captions.StatisticsTime },
                        { "CREATEDTS", DB2Captions.Created },
                        { "ALTEREDTS", DB2Captions.Altered }
                    });
                    break;
                default:
                    SetColumnCaptions(new Dictionary<string, string>
                    {
                        { "OWNER", DB2Captions.Owner },
                        { "DEFAULTSG", DB2Captions.Default },
                        { "OVERHEAD", Global.GetString("Overhead") },
                        { "DEVICEREADRATE", Global.GetString("Device Read Rate") },
                        { "DATATAG", Global.GetString("Data Tag") },
                        { "CREATE_TIME", DB2Captions.CreationTime },
                        { "REMARKS", DB2Captions.Remarks }
                    });
                    // DEFAULTSG values are mapped through the shared yes/no dictionary, so the
                    // flag is shown as text rather than its stored code.
                    SetCellValues(new Dictionary<string, IDictionary<string, string>>
                    {
                        { "DEFAULTSG", DB2BaseSqlTrl.DictionaryYesNo as IDictionary<string, string> }
                    });
                    break;
            }

            // Captions and value maps are set before the base call, so they are in place when the
            // base completion runs.
            base.Done(sender, args);
        }

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "91"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion

        /// <summary>
        /// Selects by the bound NAME, trimming the trailing blanks from CREATOR, NAME, VCATNAME and
        /// CREATEDBY.
        /// </summary>
        private static string strStorageGroupProperty = @"SELECT
          SysIbm.RTrim (CREATOR) as CREATOR,
          SysIbm.RTrim (NAME) as NAME,
          SysIbm.RTrim (VCATNAME) as VCATNAME,
          SPACEF,
          SysIbm.RTrim (CREATEDBY) as CREATEDBY,
          STATSTIME,
          CREATEDTS,
          ALTEREDTS
        FROM SYSIBM.SYSSTOGROUP
        WHERE NAME = ? 
        ORDER BY CREATOR, NAME
        FOR FETCH ONLY WITH UR";
    }
}
