/*
 * Provides a database's "Properties", "Placement" and "Space" tabs. CreateTrl builds a
 * DatabaseInfoTrl that runs DatabaseInformationSql for the database name with brackets stripped,
 * and it attaches trl_QueryDone. CreateControl picks the layout by provider: IQ and SQL Anywhere
 * connections get a plain grid, and all others get a property grid with "General" and "Status"
 * categories. For the property-grid providers, trl_QueryDone runs sp_databases to fill in
 * DatabaseSize, then handles the encryption columns on servers at version 16.0 or later, and then
 * gives every column a readable caption. The Placement and Space tabs set no Sql here. Their
 * controls receive the trl, and for Space it is the InternalTrl of the SybaseShowTrl.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Shared;
using Quest.Toad.Util;
using System.Windows.Forms;
using Quest.Toad.Grid.Horizontal;
using Quest.Toad.SAP.Trl.ASE.Database;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class DatabaseInfoTab
    {

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // IQ and SQL Anywhere get a plain grid. trl_QueryDone skips all of its work for the
            // same two providers, so in that grid the columns keep their query names.
            if (trl.Connection.Provider is IQProvider || trl.Connection.Provider is SQLAnywhereProvider)
            {
                var control1 = BaseGridViewControl.CheckControl(trl, oldControl);
                control1.Trl = trl;
                return control1;
            }

            // CheckControl may return oldControl, so the categories and fields are cleared before
            // they are rebuilt. Each field key is a result column name.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);

            control.Categories.Clear();
            control.Fields.Clear();

            VerticalGridCategory general = control.Categories.Add(Global.GetString("General"));
            VerticalGridCategory statusCat = control.Categories.Add(Global.GetString("Status"));

            control.DefaultCategory = general;
            control.Fields.Add("DatabaseName", general);
            control.Fields.Add("DatabaseID", general);
            control.Fields.Add("DatabaseOwner", general);
            control.Fields.Add("CreationDate", general);
            control.Fields.Add("LastDumpTransaction", general);
            control.Fields.Add("Durability", general);
            control.Fields.Add("DatabaseSize", general);

            // Status flags go in the second category. Every name here is relabeled in
            // trl_QueryDone.
            control.Fields.Add("Online", statusCat);
            control.Fields.Add("BulkCopy", statusCat);
            control.Fields.Add("TruncateLogOnCheckpoint", statusCat);
            control.Fields.Add("NoCheckpointOnRecovery", statusCat);
            control.Fields.Add("ForLoadCrash", statusCat);
            control.Fields.Add("Recovering", statusCat);
            control.Fields.Add("DatabaseSuspect", statusCat);
            control.Fields.Add("DDLInTransactions", statusCat);
            control.Fields.Add("Read_Only", statusCat);
            control.Fields.Add("DBOUseOnly", statusCat);
            control.Fields.Add("SingleUser", statusCat);
            control.Fields.Add("AllowNullsByDefault", statusCat);
            control.Fields.Add("AbortTransactionOnLogFull", statusCat);
            control.Fields.Add("NoFreeSpaceAcctg", statusCat);
            control.Fields.Add("AutoIdentity", statusCat);
            control.Fields.Add("IdentityInNonUniqueIndex", statusCat);
            control.Fields.Add("DatabaseOffline", statusCat);
            control.Fields.Add("OfflineUntilRecoveryCompletes", statusCat);
            control.Fields.Add("DatabaseIsBeingRecovered", statusCat);
            control.Fields.Add("DatabaseHasSuspectPages", statusCat);
            control.Fields.Add("TableStructureWrittenToDisk", statusCat);
            control.Fields.Add("DatabaseBeingUpgraded", statusCat);
            control.Fields.Add("StandbyAccess", statusCat);
            control.Fields.Add("NormalDatabase", statusCat);
            control.Fields.Add("UserCreatedProxyDatabase", statusCat);
            control.Fields.Add("HACreatedProxyDatabase", statusCat);
            control.Fields.Add("HasHACreatedProxyDatabase", statusCat);
            control.Fields.Add("InShutdown", statusCat);
            control.Fields.Add("FailedOverDatabase", statusCat);
            control.Fields.Add("MountedMaster", statusCat);
            control.Fields.Add("MountedDatabase", statusCat);
            control.Fields.Add("WriteBlockQuiesce", statusCat);
            control.Fields.Add("UserCreatedTempDB", statusCat);
            control.Fields.Add("DiallowDatabaseFailover", statusCat);
            control.Fields.Add("UserEnableAsyncLogging", statusCat);
            control.Fields.Add("ShutdownSuccess", statusCat);
            // The raw EncryptionStatus column is not laid out. trl_QueryDone uses its value to
            // decide whether EncryptionProgress stays visible.
            control.Fields.Add("EncryptionStatusText", statusCat);
            control.Fields.Add("EncryptionProgress", statusCat);

            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// A new PlacementControl is created on every call, and oldControl is not reused.
        /// </summary>
        public static Control CreatePlacementControl(ShowTrl trl, Control oldControl)
        {
            var control = new Quest.Toad.SAP.Dov.ASE.Database.PlacementControl();
            control.Trl = trl;
            return control;
        }

        public static Control CreateSpaceUsageControl(ShowTrl trl, Control oldControl)
        {
            var control = new Quest.Toad.SAP.Dov.ASE.Database.SpaceUsageControl();
            // The cast holds for trls built by CreateSpaceUsageTrl, which are SybaseShowTrl. The
            // control is bound to their InternalTrl rather than to the tab's own trl.
            control.Trl = (trl as SybaseShowTrl).InternalTrl;
            return control;
        }

        public static ITrl CreateTrl(Quest.Toad.SAP.Trl.ASE.Database.DatabaseTrl databaseTrl, IConnection conn)
        {
            // A DatabaseInfoTrl is used because trl_QueryDone checks for that type before doing
            // the version-dependent encryption handling.
            var trl = new DatabaseInfoTrl(databaseTrl.Location + "/DATABASEINFO", conn, new ShowTrlCallback(CreateControl));
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = Quest.Toad.SAP.SQL.InitSql.DatabaseInformationSql;
            string name = databaseTrl.Name;
            // Every bracket is removed wherever it occurs. For example, "[pubs2]" is passed to the
            // query as "pubs2".
            name = name.Replace("[", "").Replace("]","");
            trl.Parameters = new object[] { name };
            return trl;
        }

        /// <summary>
        /// Unlike CreateTrl, this sets no Sql, Parameters or QueryDone handler.
        /// </summary>
        public static ITrl CreatePlacementTrl(Quest.Toad.SAP.Trl.ASE.Database.DatabaseTrl databaseTrl, IConnection conn)
        {
            var placementTrl = new SybaseShowTrl(databaseTrl.Location + "/DATABASEPLACEMENT", conn, new ShowTrlCallback(CreatePlacementControl));
            placementTrl.Name = Global.GetString("Placement");
            return placementTrl;
        }

        public static ITrl CreateSpaceUsageTrl(Quest.Toad.SAP.Trl.ASE.Database.DatabaseTrl databaseTrl, IConnection conn)
        {
            // Uses the constructor that takes the parent trl and the suffix "DATABASESPACEUSAGE"
            // rather than a concatenated location string.
            var spaceUsageTrl = new SybaseShowTrl(databaseTrl, conn, new ShowTrlCallback(CreateSpaceUsageControl), "DATABASESPACEUSAGE");
            spaceUsageTrl.Name = Global.GetString("Space");
            return spaceUsageTrl;
        }

        static public void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = sender as ShowTrl;
            FastTable results = trl.FastTable;
            // The work here applies only to the providers that use the property-grid layout in
            // CreateControl.
            if (!(trl.Connection.Provider is IQProvider) && !(trl.Connection.Provider is SQLAnywhereProvider))
            {
                if (results != null && results.Rows.Count > 0)
                {
                    // The size comes from a second query whose result goes into a separate table.
                    // The format argument is empty, so the command is "exec sp_databases " with no
                    // argument, and the wanted row is found by name afterwards.
                    FastTable srvResults = new FastTable();
                    trl.Connection.Adapter(string.Format("exec sp_databases {0}", ""), new object[0]).Fill(srvResults);
                    if (srvResults.Rows.Count > 0)
                    {

                        // Finds the sp_databases row whose database_name equals this database's
                        // name. The range check stops a not-found position from being used as an
                        // index.
                        int pos = srvResults.Find(srvResults.Columns["database_name"], results.Rows[0]["DatabaseName"]);
                        if (pos >= 0 && pos < srvResults.Rows.Count)
                        {
                            FastRow srvRow = srvResults.Rows[pos];
                            if (srvRow != null)
                            {
                                // database_size is divided by 1024, rounded and suffixed with "M".
                                // For example, 204800 becomes "200M". If no row matches, the value
                                // from the first query stays as it was.
                                results.Rows[0]["DatabaseSize"] = Math.Round(Convert.ToDecimal(srvRow["database_size"]) / 1024) + "M";
                            }

                        }

                    }
                    // Only a sender created as DatabaseInfoTrl, as CreateTrl does, reaches the
                    // encryption handling.
                    DatabaseInfoTrl dbInfoTrl = sender as DatabaseInfoTrl;

                    if (dbInfoTrl != null && dbInfoTrl.Connection.Version >= new DatabaseVersion("16.0"))
                    {
                        // If the status value is below 2, such as 0 or 1, the progress column is
                        // hidden. If it is 2 or above, the column is shown with a percent caption.
                        int encStatus = Convert.ToInt32(results.Rows[0]["EncryptionStatus"]);
                        if (encStatus < 2)
                        {
                            FastUtil.HideColumn(results, "EncryptionProgress");
                        }
                        else
                        {
                            FastUtil.RenameCaption(results, "EncryptionProgress", Global.GetString("Encryption/decryption progress [%]"));
                        }

                        // On 16.0 and later the raw status column is always hidden. Below 16.0
                        // neither encryption column is changed here.
                        FastUtil.HideColumn(results, "EncryptionStatus");
                    }

                }
                // Captions are applied even when the result has no rows, as long as the provider
                // passed the check above.
                FastUtil.RenameCaption(results, "DatabaseName", Global.GetString("Database name"));
                FastUtil.RenameCaption(results, "DatabaseID", Global.GetString("Database ID"));
                FastUtil.RenameCaption(results, "DatabaseOwner", Global.GetString("Database owner"));
                FastUtil.RenameCaption(results, "CreationDate", Global.GetString("Database creation date"));
                FastUtil.RenameCaption(results, "LastDumpTransaction", Global.GetString("Date of last dump transaction"));
                FastUtil.RenameCaption(results, "Durability", Global.GetString("Durability"));
                FastUtil.RenameCaption(results, "DatabaseSize", Global.GetString("Database size"));

                FastUtil.RenameCaption(results, "Online", Global.GetString("Database online"));
                FastUtil.RenameCaption(results, "BulkCopy", Global.GetString("Select into/bulk copy"));
                FastUtil.RenameCaption(results, "TruncateLogOnCheckpoint", Global.GetString("Truncate log on checkpoint"));
                FastUtil.RenameCaption(results, "NoCheckpointOnRecovery", Global.GetString("No checkpoint on recovery"));
                FastUtil.RenameCaption(results, "ForLoadCrash", Global.GetString("Database created with for load option, or crashed while loading database"));
                FastUtil.RenameCaption(results, "Recovering", Global.GetString("Recovery started for all databases to be recovered"));
                FastUtil.RenameCaption(results, "DatabaseSuspect", Global.GetString("Database suspect"));
                FastUtil.RenameCaption(results, "DDLInTransactions", Global.GetString("DDL in transactions"));
                FastUtil.RenameCaption(results, "Read_Only", Global.GetString("Read only"));
                FastUtil.RenameCaption(results, "DBOUseOnly", Global.GetString("dbo use only"));
                FastUtil.RenameCaption(results, "SingleUser", Global.GetString("Single user"));
                FastUtil.RenameCaption(results, "AllowNullsByDefault", Global.GetString("Allow nulls by default"));
                FastUtil.RenameCaption(results, "AbortTransactionOnLogFull", Global.GetString("Abort Transaction on log full"));
                FastUtil.RenameCaption(results, "NoFreeSpaceAcctg", Global.GetString("No free space acctg"));
                FastUtil.RenameCaption(results, "AutoIdentity", Global.GetString("Auto identity"));
                FastUtil.RenameCaption(results, "IdentityInNonUniqueIndex", Global.GetString("Identity in nonunique index"));
                FastUtil.RenameCaption(results, "DatabaseOffline", Global.GetString("Database offline"));
                FastUtil.RenameCaption(results, "OfflineUntilRecoveryCompletes", Global.GetString("Offline until recovery completes"));
                FastUtil.RenameCaption(results, "DatabaseIsBeingRecovered", Global.GetString("Database is being recovered"));
                FastUtil.RenameCaption(results, "DatabaseHasSuspectPages", Global.GetString("Database has suspect pages"));
                FastUtil.RenameCaption(results, "TableStructureWrittenToDisk", Global.GetString("Table structure written to disk"));
                FastUtil.RenameCaption(results, "DatabaseBeingUpgraded", Global.GetString("Database is in the process of being upgraded"));
                FastUtil.RenameCaption(results, "StandbyAccess", Global.GetString("Database brought online for standby access"));
                FastUtil.RenameCaption(results, "NormalDatabase", Global.GetString("Normal database"));
                FastUtil.RenameCaption(results, "UserCreatedProxyDatabase", Global.GetString("Database is a user created proxy"));
                FastUtil.RenameCaption(results, "HACreatedProxyDatabase", Global.GetString("Database is proxy created by high availability"));
                FastUtil.RenameCaption(results, "HasHACreatedProxyDatabase", Global.GetString("Database has a proxy created by high availability"));
                FastUtil.RenameCaption(results, "InShutdown", Global.GetString("Database is about to shutdown"));
                FastUtil.RenameCaption(results, "FailedOverDatabase", Global.GetString("Database is a failover database"));
                FastUtil.RenameCaption(results, "MountedMaster", Global.GetString("Database is a mounted database of the type master"));
                FastUtil.RenameCaption(results, "MountedDatabase", Global.GetString("Database is a mounted database"));
                FastUtil.RenameCaption(results, "WriteBlockQuiesce", Global.GetString("Database writes are blocked by the quiesce database command"));
                FastUtil.RenameCaption(results, "UserCreatedTempDB", Global.GetString("Database is a user created tempdb"));
                FastUtil.RenameCaption(results, "DiallowDatabaseFailover", Global.GetString("Disallow external access to database in the server in failed-over state"));
                FastUtil.RenameCaption(results, "UserEnableAsyncLogging", Global.GetString("User-provided option to enable or disable asynchronous logging service threads"));
                FastUtil.RenameCaption(results, "ShutdownSuccess", Global.GetString("Database is shutdown"));
                // EncryptionProgress has no caption here. It gets one only in the version branch
                // above, when it is visible.
                FastUtil.RenameCaption(results, "EncryptionStatusText", Global.GetString("Encryption status"));
            }

        }


    }
}
