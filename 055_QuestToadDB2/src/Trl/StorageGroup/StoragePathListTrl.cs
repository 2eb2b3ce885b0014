/*
 * Lists, as a grid, the storage paths of one storage group on DB2 connections. Init builds the
 * only query, a call to SYSPROC.ADMIN_GET_STORAGE_PATHS whose first argument is the storage group
 * name that the constructor takes from the location. GetControl reuses or makes the grid, and Done
 * captions the six returned columns before the base completion runs.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.StorageGroup
{
    sealed class StoragePathListTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Has only a DB2 text, and StorageGroupTrl adds this node only on connections that are not
        /// DB2ZOS.
        /// </summary>
        static Sql sqlStoragePaths;

        public static void Init()
        {
            // The function's rows are read as a table placed beside SYSIBM.SYSDUMMY1, which has a
            // single row.
            sqlStoragePaths = new Sql(typeof(StoragePathListTrl), "StoragePaths", "StoragePaths",
                                                "SELECT  DBPARTITIONNUM, DB_STORAGE_PATH, DB_STORAGE_PATH_STATE, FS_TOTAL_SIZE, FS_USED_SIZE, STO_PATH_FREE_SIZE FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(SYSPROC.ADMIN_GET_STORAGE_PATHS(?,-1)) FOR FETCH ONLY WITH UR", 
                                                "DB2", 
                                                "10");
                                                
        }
        public StoragePathListTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlStoragePaths;
            TrlParser parser = new TrlParser(trl);
            Name = DB2Captions.StoragePaths;
            
            Parameters = new object[] {parser.DatabaseObject};
        }

        protected override Control GetControl(Control previous)
        {
            BaseGridViewControl g;
            // Keeps a grid control that is already shown rather than creating another.
            if (previous is BaseGridViewControl) g = (BaseGridViewControl)previous;
            else g = new BaseGridViewControl();
            g.Trl = this;
            return g;
        }

        protected override void Done(object sender, System.EventArgs args)
        {
            // The keys must match the column names in the SELECT list. base.Done follows, so the
            // captions are set first.
            SetColumnCaptions(new Dictionary<string, string>
                {
                    { "DBPARTITIONNUM", DB2Captions.Partition },
                    { "DB_STORAGE_PATH", DB2Captions.Path },
                    { "DB_STORAGE_PATH_STATE", DB2Captions.State },
                    { "FS_TOTAL_SIZE", DB2Captions.TotalSize },
                    { "FS_USED_SIZE", DB2Captions.UsedSize},
                    { "STO_PATH_FREE_SIZE",DB2Captions.AutoFreeSize }
                });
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
    }
}
