/*
 * Shows the catalog properties of one database partition group from SYSCAT.DBPARTITIONGROUPS,
 * looked up by the name part of the locator. Init registers a DB2 8.1 query and a DB2 9.0 query
 * that adds OWNER under one shared Sql object. Init must run before either the constructor or the
 * static factory is used, because both only take that shared object. The constructor shows the
 * data in a property view. The factory wraps the same query in a ShowListTrl drawn by
 * ObjectInfoViewControl.
 */
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.DBPartitionGroups
{
    /// <summary>
    /// This TRL shows the Property page for Partition Groups
    /// </summary>
    sealed internal class DBPartitionGroupPropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Holds both query versions: the 8.1 text is added at creation and the 9.0 text is added
        /// to it afterwards.
        /// </summary>
        private static Sql sqlDBPartitionGroupProperty;

        //---------------------------------------
        // text definitions
        //---------------------------------------
        private static string strDBPartitionGroupProperty81 =
    @"SELECT
          DBPGNAME,
          PMAP_ID,
          REDISTRIBUTE_PMAP_ID,
          CREATE_TIME,
          DEFINER,
          REMARKS
        FROM SYSCAT.DBPARTITIONGROUPS
        WHERE DBPGNAME = ? 
        ORDER BY 1
        FOR FETCH ONLY WITH UR";

        private static string strDBPartitionGroupProperty90 =
  @"SELECT
          DBPGNAME,
          OWNER,
          PMAP_ID,
          REDISTRIBUTE_PMAP_ID,
          CREATE_TIME,
          DEFINER,
          REMARKS
        FROM SYSCAT.DBPARTITIONGROUPS
        WHERE DBPGNAME = ? 
        ORDER BY 1
        FOR FETCH ONLY WITH UR";

        public static void Init()
        {
            sqlDBPartitionGroupProperty = new Sql(typeof(DBPartitionGroupPropertyTrl),
              "DBPartitionGroupProperty",
              "DBPartitionGroup Property",
              strDBPartitionGroupProperty81,
              "DB2", "8.1");

            sqlDBPartitionGroupProperty.Add(
              strDBPartitionGroupProperty90,
              "DB2", "9.0");

        }

        public DBPartitionGroupPropertyTrl(string trl, IConnection conn)
           : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            Sql = sqlDBPartitionGroupProperty;

            // parameters	: 1- Database Partition Group Name
            Name = DB2Captions.Properties;
            // The single argument is the group name; it fills the single ? in either query
            // version.
            Parameters = new object[] { parser.DatabaseObject };
        }

        public static ITrl CreateDBPartitionGroupPropertiesTrl(string uri, IConnection conn, string description)
        {
            // The view comes from the ObjectInfoViewControl.CreateControl callback rather than
            // from GetControl, so the control overrides in this class do not apply to the returned
            // node.
            ShowListTrl trl = new ShowListTrl(
                uri,
                conn,
                new ShowTrlCallback(Quest.Toad.DB2.Dov.ObjectInfoViewControl.CreateControl),
                null
            );

            TrlParser parser = new TrlParser(uri);

            trl.Sql = DBPartitionGroupPropertyTrl.sqlDBPartitionGroupProperty; // all parameterized SQLs share the same Sql

            trl.Name = Common.GlobalString.Properties;

            // parameters	: 1- Database Partition Group Name
            trl.Parameters = new object[] { parser.DatabaseObject };
            return trl;
        }

        protected override Control GetControl(Control previous)
        {
            // CheckControl decides whether the previous control can be reused for this locator;
            // the locator is then linked to whichever view comes back.
            BasePropertyViewControl view = BasePropertyViewControl.CheckControl(this, previous);
            view.Trl = this;
            return view;
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            // Captions are set by source column name, so OWNER only has a caption to take when the
            // 9.0 query supplied that column.
            TrlUtil.SetColumnCaption(table, "DBPGNAME", Global.GetString("Name"));
            TrlUtil.SetColumnCaption(table, "OWNER", Global.GetString("Owner"));
            TrlUtil.SetColumnCaption(table, "PMAP_ID", Global.GetString("Map Id"));
            TrlUtil.SetColumnCaption(table, "REDISTRIBUTE_PMAP_ID", Global.GetString("Redistribution Map Id"));
            TrlUtil.SetColumnCaption(table, "CREATE_TIME", Global.GetString("Created"));
            TrlUtil.SetColumnCaption(table, "DEFINER", Global.GetString("Creator"));
            TrlUtil.SetColumnCaption(table, "REMARKS", Global.GetString("Comments"));
        }
        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return "1003";
            }
        }

        public string HelpFile
        {
            get
            {
                return "Toad.chm";
            }
        }

        #endregion
    }
}
