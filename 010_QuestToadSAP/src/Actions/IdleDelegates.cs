/*
 * Decides, on each idle update, whether SAP toolbar and menu items are enabled, visible or
 * captioned, based on the database objects they act on. Most methods ask UIActionEntry for the
 * item's entry, take the data objects from its invocation point, and act only when exactly one
 * object of the expected type is selected. On any other selection they return and leave the item's
 * previous state in place, except where they set Enabled to false explicitly. The partition and
 * encryption-key methods instead fall back to the entry's context object and gate on the Sybase
 * server version. No fields are shared between methods, and each call reads the item and the
 * current selection anew.
 */
using System;
using DevExpress.XtraBars;
using Quest.Common.Util.Extensions;
using Quest.Toad.ActionManagement;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.ForeignKey;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.SAP.Trl.SA.LoginPolicy;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Actions
{
    /// <summary>
    /// Each method takes the BarItem to update and returns nothing; results are written straight to
    /// the item's Enabled, Visibility, Caption or Hint properties.
    /// </summary>
    public static class IdleDelegates
    {
        public static void AlterDatabaseIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is DatabaseTrl)
                {
                    var databaseTrl = (DatabaseTrl) trls[0];
                    // Any of the four names, compared ignoring case, disables the item, so a
                    // database called Master is blocked too; model is not in this list, so it
                    // stays alterable, unlike in DropDatabaseIdleDelegate.
                    item.Enabled = !databaseTrl.Name.In(new []{"master", "sybsystemprocs", "sybsystemdb", "tempdb"}, StringComparison.InvariantCultureIgnoreCase);
                    // Load is checked after the name test and can only turn the item off, so a
                    // user database with Load set is disabled as well.
                    if (databaseTrl.Load)
                    {
                        item.Enabled = false;
                    }
                }
            }  
        }
        /// <summary>
        /// Unlike the name-based checks, any selection other than exactly one EventTrl actively
        /// disables the item; only a missing entry leaves it untouched.
        /// </summary>
        public static void CreateScheduleIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is EventTrl)
                {
                    item.Enabled = true;
                    return;
                }
                item.Enabled = false;
            }
            
        }
        public static void AlterDeviceIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry == null) return;
            var trls = entry.UIInvocationPoint.GetDataTrls();
            // A missing entry, or a selection that is not exactly one device, returns early
            // without writing Enabled, so the item keeps whatever state it had.
            if (trls == null || trls.Length != 1 || !(trls[0] is DeviceTrl)) return;
            var deviceTrl = (DeviceTrl) trls[0];
            // Control types 2 through 8 disable the item, as does an in-memory device; for example
            // ControlType 0 or 9 on a device that is not in memory enables it, while ControlType 4
            // does not. The same rule is repeated in the mirror, unmirror and parameter-settings
            // methods.
            item.Enabled = (deviceTrl.ControlType <= 1 || deviceTrl.ControlType >= 9) && !deviceTrl.IsInMemory;
        }
        public static void MirrorDeviceIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry == null) return;
            var trls = entry.UIInvocationPoint.GetDataTrls();
            if (trls == null || trls.Length != 1 || !(trls[0] is DeviceTrl)) return;
            var deviceTrl = (DeviceTrl) trls[0];
            item.Enabled = (deviceTrl.ControlType <= 1 || deviceTrl.ControlType >= 9) && !deviceTrl.IsInMemory;
            if (item.Enabled)
            {
                // Caption and hint are relabelled only while the device passes the control-type
                // test, and the label is chosen before the mirror flag is applied, so it stays
                // even if the next line disables the item.
                if (deviceTrl.IsMirrored) item.Hint = item.Caption = "ReEnable Mirror";
                else
                {
                    item.Hint = item.Caption = "&Mirror Device...";
                }
                // The second clause already requires MirroreEnabled to be false, so the result
                // equals !MirroreEnabled; for example IsMirrored true with MirroreEnabled false
                // gives an enabled item captioned ReEnable Mirror.
                item.Enabled = !deviceTrl.MirroreEnabled || (deviceTrl.IsMirrored && !deviceTrl.MirroreEnabled);
            }
            
        }

        public static void UnmirrorDeviceIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry == null) return;
            var trls = entry.UIInvocationPoint.GetDataTrls();
            if (trls == null || trls.Length != 1 || !(trls[0] is DeviceTrl)) return;
            var deviceTrl = (DeviceTrl)trls[0];
            item.Enabled = (deviceTrl.ControlType <= 1 || deviceTrl.ControlType >= 9) && !deviceTrl.IsInMemory;
            if (item.Enabled)
            {
                // Unmirroring is offered only when MirroreEnabled is true, the inverse of the
                // final test in MirrorDeviceIdleDelegate.
                item.Enabled = deviceTrl.MirroreEnabled;
            }
        }

        public static void DropDatabaseIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is DatabaseTrl)
                {
                    var databaseTrl = (DatabaseTrl) trls[0];
                    // Dropping is blocked for five system databases, model included; the
                    // comparison ignores case and, unlike AlterDatabaseIdleDelegate, the Load flag
                    // is not consulted.
                    item.Enabled = !databaseTrl.Name.In(new[] {"master", "model", "sybsystemprocs", "sybsystemdb", "tempdb" }, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            
        }

        public static void DropCacheIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is CacheTrl)
                {
                    var cacheTrl = (CacheTrl) trls[0];
                    // Only the cache named default data cache, in any letter case, is protected;
                    // any other single selected cache can be dropped.
                    item.Enabled = !cacheTrl.Name.Equals("default data cache", StringComparison.InvariantCultureIgnoreCase);
                }
            }
            
        }
        public static void DropLoginPolicyIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is LoginPolicyTrl)
                {
                    var policyTrl = (LoginPolicyTrl) trls[0];
                    // The login policy named root, in any letter case, cannot be dropped.
                    item.Enabled = !policyTrl.Name.Equals("root", StringComparison.InvariantCultureIgnoreCase);
                }
            }
        }
        public static void AlterDBSpaceIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is DBSpaceTrl)
                {
                    var dbSpaceTrl = (DBSpaceTrl) trls[0];
                    // Three dbspace names cannot be altered; the drop method below protects a
                    // longer list.
                    item.Enabled =
                        !dbSpaceTrl.Name.In(
                            new[] { "IQ_SYSTEM_MSG", "system", "temporary" },
                            StringComparison.InvariantCultureIgnoreCase);
                }
            }
        }
        public static void DropSegmentIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is SegmentTrl)
                {
                    var segmentTrl = (SegmentTrl) trls[0];
                    // The default, system and logsegment segments, in any letter case, keep the
                    // item disabled.
                    item.Enabled = !segmentTrl.Name.In(new[] { "default", "system", "logsegment" }, StringComparison.InvariantCultureIgnoreCase);
                }
            }
        }
        public static void DropDBSpaceIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is DBSpaceTrl)
                {
                    var dbSpaceTrl = (DBSpaceTrl) trls[0];
                    // Six names, compared ignoring case, block dropping; IQ_SHARED_TEMP,
                    // IQ_SYSTEM_TEMP and IQ_SYSTEM_MAIN are blocked here although
                    // AlterDBSpaceIdleDelegate leaves them alterable.
                    item.Enabled =
                        !dbSpaceTrl.Name.In(
                            new[] { "IQ_SYSTEM_MSG", "IQ_SHARED_TEMP", "IQ_SYSTEM_TEMP", "IQ_SYSTEM_MAIN","system", "temporary" },
                            StringComparison.InvariantCultureIgnoreCase);
                }
            }
        }
        public static void CreateForeignKeyIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                // Enabled only for exactly one ForeignKeyTrl; any other selection disables the
                // item, while a missing entry leaves it as it was.
                if ((trls != null && trls.Length == 1) && ((trls[0] is ForeignKeyTrl)))
                {
                    item.Enabled = true;
                    return;
                }
                item.Enabled = false;
            }
           
        }
        public static void EnableTriggerIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if ((trls != null && trls.Length == 1) && ((trls[0] is TriggerTrl)))
                {
                    var triggerTrl = (TriggerTrl) trls[0];
                    // Status false enables this item and Status true enables
                    // DisableTriggerIdleDelegate's item, so for one trigger the two are always
                    // opposite.
                    item.Enabled = !triggerTrl.Status;
                }
            }
        }
        public static void DisableTriggerIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if ((trls != null && trls.Length == 1) && ((trls[0] is TriggerTrl)))
                {
                    var triggerTrl = (TriggerTrl) trls[0];
                    item.Enabled = triggerTrl.Status;
                }
            }
        }
        public static void PartitionIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            ITrl trl;
            var trls = entry.UIInvocationPoint.GetDataTrls();

            // A single selected table is used directly; otherwise the entry's context object is
            // used, and it need not be a table.
            if ((trls != null && trls.Length == 1) && ((trls[0] is TableTrl)))
            {
                trl = trls[0];
            }
            else
            {
                trl = UIActionEntry.GetContextTrl(entry);
            }
            
            // Only Sybase connections are version-gated: a server below 15.0.0 disables the item
            // and leaves the caption alone, while other connection types skip the check.
            if (trl.Connection is SybaseConnection)
            {
                if (trl.Connection.Version < new DatabaseVersion(15, 0, 0))
                {
                    item.Enabled = false;
                    return;
                }
            }
            // Caption and hint are switched only for tables, by whether partitions already exist;
            // for other context objects the existing label is kept.
            if (trl is TableTrl)
            {
                if(((TableTrl)trl).HasPartition)
                    item.Hint = item.Caption = "RePartition";
                else
                {
                    item.Hint = item.Caption = "Create Partitions";
                }
            }
            // Every path reaching this line enables the item; for example a table with no
            // partitions on a Sybase 15.0 server gets Create Partitions, enabled.
            item.Enabled = true;
        }
        public static void DropPartitionIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            ITrl trl;
            var trls = entry.UIInvocationPoint.GetDataTrls();

            if ((trls != null && trls.Length == 1) && ((trls[0] is TableTrl)))
            {
                trl = trls[0];
            }
            else
            {
                trl = UIActionEntry.GetContextTrl(entry);
            }
            if (trl.Connection is SybaseConnection)
            {
                if (trl.Connection.Version < new DatabaseVersion(15, 0, 0))
                {
                    item.Enabled = false;
                    return;
                }
            }
            // Only an already partitioned table is examined further: the partition type is fetched
            // through PartitionInfoTab and read from the first row of the returned table,
            // lower-cased.
            if ((trl is TableTrl) && (((TableTrl) trl).HasPartition))
            {
                ITrl trl1 = PartitionInfoTab.CreatePartitionTypeTrl(trl as TableTrl, trl.Connection);
                var table = ((ShowTrl)trl1).FastTable;
                var type = table.Rows[0]["partition_type"].ToString().ToLower();
                // Only list and range partitions can be dropped; any other value, for example HASH
                // lowered to hash, disables the item.
                if (type == "list" || type == "range")
                    item.Enabled = true;
                else
                {
                    item.Enabled = false;
                }
            }
            // A table without partitions disables the item; a context object that is not a
            // table leaves Enabled unchanged.
            else if (trl is TableTrl)
            {
                item.Enabled = false;
            }
        }
        public static void ChangeDeviceParameterSettingsIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry == null) return;
            var trls = entry.UIInvocationPoint.GetDataTrls();
            if (trls == null || trls.Length != 1 || !(trls[0] is DeviceTrl)) return;
            var deviceTrl = (DeviceTrl)trls[0];
            // The same device rule as AlterDeviceIdleDelegate, written as its negation:
            // ControlType 2 through 8 or an in-memory device disables, so ControlType 5 gives
            // false.
            if (deviceTrl.ControlType > 1 && deviceTrl.ControlType < 9 || deviceTrl.IsInMemory)
            {
                item.Enabled = false; return;
            }
            item.Enabled = true;
        }
        public static void CreateDBMasterEncKeyIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            ITrl trl;
            var trls = entry.UIInvocationPoint.GetDataTrls();

            if ((trls != null && trls.Length == 1) && ((trls[0] is EncryptionKeyTrl)))
            {
                trl = trls[0];
            }
            else
            {
                trl = UIActionEntry.GetContextTrl(entry);
            }
            // Sybase servers below 15.7.0 disable the item and return before any caption change.
            if (trl.Connection is SybaseConnection)
            {
                if (trl.Connection.Version < new DatabaseVersion(15, 7, 0))
                {
                    item.Enabled = false;
                    return;
                }
            }
            // Captions are set in rising version order so the later label wins: a 15.7 server gets
            // the master-key caption, and a 16.0 server showing keys in the master schema gets the
            // master-or-database caption. Non-Sybase connections skip the gate above and are
            // enabled at any version.
            if (trl.Connection.Version >= new DatabaseVersion(15, 7))
                item.Hint = item.Caption = "Create Master Encryption Key...";
            if (trl.Connection.Version >= new DatabaseVersion(16, 0))
            {
                if ((trl is EncryptionKeyListTrl) || (trl is EncryptionKeyTrl))
                {
                    // The schema match uses case-sensitive Equals, unlike the name checks
                    // elsewhere in this class.
                    if (trl.Parser.Schema.Equals("master"))
                        item.Hint = item.Caption = "Create Master or Database Encryption Key...";
                }
            }
            item.Enabled = true;
        }
        public static void AlterDBMasterEncKeyIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            ITrl trl;
            var trls = entry.UIInvocationPoint.GetDataTrls();

            if ((trls != null && trls.Length == 1) && ((trls[0] is EncryptionKeyTrl)))
            {
                trl = trls[0];
            }
            else
            {
                trl = UIActionEntry.GetContextTrl(entry);
            }
            if (trl.Connection is SybaseConnection)
            {
                if (trl.Connection.Version < new DatabaseVersion(15, 7, 0))
                {
                    item.Enabled = false;
                    return;
                }
            }
            // Only a key object can enable the item; master and dual master keys are tested before
            // database keys, so a key flagged as both gets the master caption.
            if (trl is EncryptionKeyTrl)
            {
                var keyData = ((EncryptionKeyTrl) trl).EncryptionKeyData;
                if (keyData.IsDualMasterKey||keyData.IsMasterKey)
                {
                    item.Enabled = true;
                    item.Hint = item.Caption = "Alter Master Encryption Key";
                    return;
                }
                if (keyData.IsDatabaseKey)
                {
                    item.Enabled = true;
                    item.Hint = item.Caption = "Alter Database Encryption Key";
                    return;
                }
            }
            // Context objects that are not keys, and keys of none of the three kinds, fall through
            // to here and are disabled.
            item.Enabled = false;
        }
        public static void AlterIndexIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls != null && trls.Length == 1 && trls[0] is IndexTrl)
                {
                    var index = trls[0] as IndexTrl;
                    // Single-column is inferred from the absence of a comma in the Columns text,
                    // so Columns a counts as one column and a,b as several.
                    bool singleCol = !(index.IndexData.Columns.Contains(","));
                    // Clustered indexes and unique single-column indexes cannot be altered; for
                    // example a unique nonclustered index on a,b is enabled, while the same index
                    // on a is not.
                    item.Enabled = !index.IndexData.ClusteredIndex && !(index.IndexData.UniqueIndex&&singleCol);
                }
            }
        }
        public static void AlterDefaultIdleDelegate(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                var trls = entry.UIInvocationPoint.GetDataTrls();
                if ((trls != null && trls.Length == 1) && (trls[0] is DefaultTrl))
                {
                    var defaultTrl = (DefaultTrl)trls[0];
                    // A default that belongs to a table constraint keeps the item disabled.
                    item.Enabled = !defaultTrl.DefaultData.TableConstraint;
                }
            }
        }
        public static void VisibilityIQPerformanceMonitor(BarItem item)
        {
            // This method ignores the item's entry and reads the application-wide current
            // connection instead.
            if (Global.CurrentConnection != null)
            {
                // Types are compared with ==, so they must match exactly, including case: only SAP
                // Hana hides the item and only IQ enables it, so any other type is shown but
                // disabled.
                item.Visibility = Global.CurrentConnection.Type != "SAP Hana"
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
                item.Enabled = Global.CurrentConnection.Type == "IQ";
            }
            else
            {
                // With no current connection the item is disabled, but its visibility is left
                // unchanged.
                item.Enabled = false;
            }
        }

        public static void GenerateDataTableVisibility(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                // In the object palette the item is enabled; in a table data view only visibility
                // is changed, not Enabled; any other host leaves the item untouched.
                if(entry.Instance is ObjectPaletteControl)
                    item.Enabled = true; 
                else
                {
                    TableDataViewControl tableDataView = null;
                    if(entry.Instance is TableDataViewControl)
                    {
                        tableDataView = (TableDataViewControl) entry.Instance;
                    }
                    if(tableDataView != null)
                    {
                        var trl = tableDataView.GetTrl;
                        // In a data view, the item is hidden for objects whose parser type is not
                        // TABLE, such as views, and shown again for tables.
                        if(!trl.Parser.Type.Equals("TABLE", StringComparison.InvariantCultureIgnoreCase))
                            item.Visibility = BarItemVisibility.Never;
                        else
                            item.Visibility = BarItemVisibility.Always;
                    }
                }
            }
        }
    }
}
