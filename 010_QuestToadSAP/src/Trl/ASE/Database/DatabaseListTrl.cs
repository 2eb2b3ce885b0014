/*
 * Builds the server's list of databases. Init registers version-specific SQL for listing databases
 * and for device lookups, the constructor picks the shared ListDatabases query, and CreateTrl
 * turns each result row into a DatabaseTrl carrying a DatabaseData snapshot of its flags. On
 * servers at version 16.0 or later, every database node also gets an encryption child. Fetched
 * data is wrapped in a DBObjectLiveCache. The class also reports fixed image indexes, type info
 * and the optional extra columns a listing can show. Init must have run for these Sql objects to
 * carry the statements defined here.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    public sealed class DatabaseListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// The location string comes from TrlStrings for this type, with every name part passed as
        /// null.
        /// </summary>
        public DatabaseListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DatabaseListTrl), null, null, null, null, conn), conn)
        {
            base.Sql = CommonSql.ListDatabases;
        }

        /// <summary>
        /// Each column is read only when it is non-null, so a missing value keeps the default set
        /// below.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string owner = string.Empty;
            bool singleUser = false;
            bool offline = false;
            bool Load = false;

            bool proxyDatabase = false;
            bool isInMemory = false;
            // -1 survives only when the column is null; if the text does not parse, short.TryParse
            // overwrites it with 0.
            short durability = -1;
            string defaultRemoteLocation = string.Empty;
            bool isEncrypted = false;

            if (row[_columnDBName] != null)
            { name = row[_columnDBName].ToString(); }

            // 32  database not usable yet, server is doing the startup autho-load
            if (row[_columnStatus] != null && row[_columnStatus].ToString() == "32")
            { Load = true; }
            if (row[_columnOwner] != null)
            { owner = row[_columnOwner].ToString(); }

            // bool.TryParse accepts only "True" or "False" (case-insensitive, surrounding
            // whitespace allowed) and leaves the flag false for any other text.
            if (row[_columnSingleUser] != null)
            { bool.TryParse(row[_columnSingleUser].ToString(), out singleUser); }

            if (row[_columnOffline] != null)
            { bool.TryParse(row[_columnOffline].ToString(), out offline); }

            if (row[_columnProxyDatabase] != null)
            { bool.TryParse(row[_columnProxyDatabase].ToString(), out proxyDatabase); }

            if (row[_columnInMemoryDB] != null)
            { bool.TryParse(row[_columnInMemoryDB].ToString(), out isInMemory); }

            if (row[_columnDurability] != null)
            { short.TryParse(row[_columnDurability].ToString(), out durability); }

            if (row[_colDefaultRemoteLocation] != null)
            { defaultRemoteLocation = row[_colDefaultRemoteLocation].ToString(); }

            // Only the 16.0 form of the list query has IsEncrypted, so the column is looked up
            // first; on older servers isEncrypted stays false.
            if (row.Table.Columns.Contains(_columnIsEncrypted) && row[_columnIsEncrypted] != null)
            { bool.TryParse(row[_columnIsEncrypted].ToString(), out isEncrypted); }

            DatabaseData databaseData = new DatabaseData { SingleUser = singleUser, Offline = offline, ProxyDatabase = proxyDatabase, IsInMemory = isInMemory, Durability = durability, DefaultRemoteLocation = defaultRemoteLocation, Load = Load, IsEncrypted = isEncrypted };
            DatabaseTrl trl = new DatabaseTrl(Connection, name, databaseData, owner);

            //database encryption
            if (this.Connection.Version >= new DatabaseVersion("16.0"))
            {
                // The cast holds because DatabaseEncryptionTrl.CreateTrl always builds a
                // DatabaseEncryptionTrl.
                trl.DatabaseEncryption = (DatabaseEncryptionTrl)DatabaseEncryptionTrl.CreateTrl(trl, this.Connection);
            }

            return trl;
        }
        /// <summary>
        /// Column aliases shared by the SQL built in Init and the reads in CreateTrl; renaming one
        /// here changes both sides together.
        /// </summary>
        private const string _columnDBName = "databaseName";
        private const string _columnOwner = "owner";
        private const string _columnStatus = "status";
        private const string _columnSingleUser = "singleUser";
        private const string _columnInMemoryDB = "InMemoryDB";
        private const string _columnOffline = "dbOffline";
        private const string _columnProxyDatabase = "proxyDatabase";
        private const string _columnDurability = "durability";
        private const string _colDefaultRemoteLocation = "remoteloc";
        private const string _columnIsEncrypted = "IsEncrypted";
        #region static methods

        /// <summary>
        /// Builds two list statements. The full one has durability, in-memory and a {0} slot; the
        /// reduced one selects constants for those columns and wraps status3 in isnull. The full
        /// one is registered twice, with the encryption column for "16.0" and with nothing for
        /// "15.5.0"; the reduced one is registered for "11.0.0". Device statements are registered
        /// for "15.0.0" and "11.0.0".
        /// </summary>
        public static void Init()
        {
            StringBuilder sbDefaultStatement = new StringBuilder();
            sbDefaultStatement.AppendFormat("select sd.name as {0}, sl.name as {1}, sd.crdate as CreationDate, sd.status,", _columnDBName, _columnOwner);
            sbDefaultStatement.AppendFormat("convert(bit, sd.status & 4096) as {0}, ", _columnSingleUser);
            // The offline flag ORs the status2 masks 16 and 32 with an exact-value match on
            // status2, so any one of the three marks the database offline.
            sbDefaultStatement.AppendFormat("convert(bit, sd.status2 & 16) | convert(bit, sd.status2 & 32) |  case sd.status2 when -32752 then convert(bit,1) else convert(bit,0) end  as {0}, ", _columnOffline);
            sbDefaultStatement.AppendFormat("convert(bit, sd.status3 & 1) | convert(bit, sd.status3 & 2) as {0}, ", _columnProxyDatabase);
            sbDefaultStatement.AppendFormat("convert(bit, sd.status4 & 4096) as {0}, ", _columnInMemoryDB);
            sbDefaultStatement.AppendFormat("sd.durability as {0}, ", _columnDurability);
            sbDefaultStatement.AppendFormat("sd.def_remote_loc as {0} ", _colDefaultRemoteLocation);
            // Placeholder after the remoteloc column and before "from". It is filled by
            // String.Format, so no other braces may appear in this statement.
            sbDefaultStatement.Append("{0}");
            sbDefaultStatement.Append("from master.dbo.sysdatabases sd, master.dbo.syslogins sl ");
            sbDefaultStatement.Append("where sd.suid = sl.suid order by sd.name");

            // remove the durability from the select
            StringBuilder sbStatement = new StringBuilder();
            sbStatement.AppendFormat("select sd.name as {0}, sl.name as {1}, sd.crdate as CreationDate, sd.status,", _columnDBName, _columnOwner);
            sbStatement.AppendFormat("convert(bit, sd.status & 4096) as {0}, ", _columnSingleUser);
            sbStatement.AppendFormat("convert(bit, sd.status2 & 16) | convert(bit, sd.status2 & 32) |case sd.status2 when -32752 then convert(bit,1) else convert(bit,0) end as {0}, ", _columnOffline);
            sbStatement.AppendFormat("convert(bit, isnull(sd.status3, 0) & 1) | convert(bit, isnull(sd.status3, 0) & 2) as {0}, ", _columnProxyDatabase);
            sbStatement.AppendFormat("convert(bit, 0) as {0}, ", _columnInMemoryDB);
            sbStatement.AppendFormat("0 as {0}, ", _columnDurability);
            sbStatement.AppendFormat("sd.def_remote_loc as {0} ", _colDefaultRemoteLocation);
            sbStatement.Append("from master.dbo.sysdatabases sd, master.dbo.syslogins sl ");
            sbStatement.Append("where sd.suid = sl.suid order by sd.name");

            // Starts with a comma, so that in the {0} slot it yields "sd.def_remote_loc as
            // remoteloc , convert(...) as IsEncrypted from ...". ISNULL turns a null status5 into
            // 0, which means not encrypted.
            string columnIsEncrypted = string.Format(", convert(bit, ISNULL(sd.status5,0) & 1 ) as {0} ", _columnIsEncrypted);


            CommonSql.ListDatabases.Add(String.Format(sbDefaultStatement.ToString(), columnIsEncrypted), "ASE", "16.0");
            // For "15.5.0" the slot gets an empty string, so the select list ends at remoteloc.
            CommonSql.ListDatabases.Add(String.Format(sbDefaultStatement.ToString(), ""), "ASE", "15.5.0");
            // Not passed through String.Format, since this statement has no {0} slot.
            CommonSql.ListDatabases.Add(sbStatement.ToString(), "ASE", "11.0.0");

            StringBuilder sbStatement15B = new StringBuilder();
            // Size per usage row is su.size times @@maxpagesize/1024: with a 4096-byte page, a
            // size of 100 gives 400. The ? is bound to the database name, and only rows with
            // sdev.cntrltype = 0 are kept.
            sbStatement15B.Append("select su.segmap, convert(decimal, /*sum(su.size)*/su.size)*(@@maxpagesize/1024) as totalsize, sd.name as db, sdev.name as device, sdev.phyname,sdev.cntrltype,sdev.vdevno ");
            sbStatement15B.Append(",su.crdate ");
            sbStatement15B.Append("from master..sysusages su, master..sysdatabases sd, master..sysdevices sdev  ");
            sbStatement15B.Append("where  ");
            sbStatement15B.Append("su.dbid = sd.dbid and  ");
            sbStatement15B.Append("su.vdevno = sdev.vdevno and ");
            sbStatement15B.Append("db_name(su.dbid) = ? and ");
            sbStatement15B.Append("sdev.cntrltype = 0 ");
            DatabaseDeviceSegmentInfo.Add(sbStatement15B.ToString(), "ASE", "15.0.0");


            StringBuilder sbStatement15C = new StringBuilder();
            // Like the segment query but without segmap and crdate. It adds IsInMemory from the
            // mask 8 of sdev.status2 and takes the database name from db_name(su.dbid).
            sbStatement15C.Append("select                           \r\n                          convert(decimal,(su.size*(@@maxpagesize/1024))) as totalsize,db_name(su.dbid) as db, sdev.name as device, sdev.phyname,sdev.cntrltype,sdev.vdevno ,\r\n                          convert(bit, sdev.status2 & 8 ) as IsInMemory\r\n                          from master..sysusages su, master..sysdevices sdev  \r\n                          where   \r\n                          su.vdevno = sdev.vdevno and \r\n                          db_name(su.dbid) = ? and \r\n                          sdev.cntrltype = 0 ");
            DatabaseDeviceInfo.Add(sbStatement15C.ToString(), "ASE", "15.0.0");

            // pull the device information and ignore where the log is located (cntrlttype = 2)
            // Note: this sql can cause an error, because it requires the right under sa_role
            StringBuilder sbStatement11B = new StringBuilder();
            // vdevno is sdev.low/16777216, with 256 added when that quotient is negative: low =
            // -16777216 gives -1 + 256 = 255. Devices are matched by address range (sdev.low <=
            // su.vstart and sdev.high >= su.vstart + su.size - 1) rather than by a vdevno join.
            sbStatement11B.Append("select su.segmap, convert(decimal, /*sum(su.size)*/su.size * (@@pagesize/1024)) as size, sd.name as db, sdev.name as device, sdev.phyname,sdev.cntrltype,case when sdev.low/16777216 >= 0 then sdev.low/16777216 else sdev.low/16777216 + 256 end vdevno ");
            sbStatement11B.Append(",su.crdate ");
            sbStatement11B.Append("from master..sysusages su, master..sysdatabases sd, master..sysdevices sdev  ");
            sbStatement11B.Append("where  ");
            sbStatement11B.Append("su.dbid = sd.dbid and  ");
            sbStatement11B.Append("sdev.low <= su.vstart and ");
            sbStatement11B.Append("sdev.high >= su.size + su.vstart - 1 and ");
            sbStatement11B.Append("db_name(su.dbid) = ? and ");
            sbStatement11B.Append("sdev.cntrltype = 0 ");
            DatabaseDeviceSegmentInfo.Add(sbStatement11B.ToString(), "ASE", "11.0.0");

            StringBuilder sbStatement11C = new StringBuilder();
            // Total size is the device's whole span, (high - low + 1) * 2, so low 0 and high 1023
            // give 2048. Rows are grouped by database and device columns, so each device appears
            // once per database.
            sbStatement11C.Append("select \r\n                            convert(decimal, (sdev.high - sdev.low + 1) * 2) as totalsize,sd.name as db, sdev.name as device, sdev.phyname,sdev.cntrltype,case when sdev.low/16777216 >= 0 then sdev.low/16777216 else sdev.low/16777216 + 256 end vdevno \r\n                            from master..sysusages su, master..sysdatabases sd, master..sysdevices sdev  \r\n                            where  \r\n                            su.dbid = sd.dbid and  \r\n                            sdev.low <= su.vstart and \r\n                            sdev.high >= su.size + su.vstart - 1 and \r\n                            db_name(su.dbid) = ? and \r\n                            sdev.cntrltype = 0 \r\n                            group by sd.name, sdev.name, sdev.phyname,sdev.cntrltype,sdev.low ");
            DatabaseDeviceInfo.Add(sbStatement11C.ToString(), "ASE", "11.0.0");

        }

        /// <summary>
        /// Filled by Init. Both statements expect a single parameter, the database name, for their
        /// ? placeholder.
        /// </summary>
        public static Sql DatabaseDeviceSegmentInfo = new Sql(typeof(DatabaseListTrl), "DatabaseDeviceSegmentInfo", "Pull device info for a given database with segment info");
        public static Sql DatabaseDeviceInfo = new Sql(typeof(DatabaseListTrl), "DatabaseDeviceInfo", "Pull device info");
        #endregion static methods

        #region ITrlType Members

        /// <summary>
        /// The list is reported as outside any schema, with no parent description or sub-folder.
        /// </summary>
        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion ITrlType Members

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return (int)ProviderImages.Databases; }
        }

        public int SelectedImageIndex
        {
            // Reuses ImageIndex, so the selected and normal icons are the same.
            get { return this.ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion ITrlImages Members

        #region Overrides

        public override string Description
        {
            get { return Global.GetString("List of Databases"); }
        }

        public override string Name
        {
            get { return Global.GetString("Databases"); }
        }

        /// <summary>
        /// Wraps fetched data in a DBObjectLiveCache tied to this list node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion Overrides

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// A new list is built on every access, so changes a caller makes do not carry over. Only
        /// the Owner entry passes true as its third argument.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                return new List<TrlExtraColumn>()
                {
                    new SimpleExtraColumn(Global.GetString("Owner"), "1", true),
                    new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false),
                    new SimpleExtraColumn(Global.GetString("Single User"), "3", false),
                    new SimpleExtraColumn(Global.GetString("Proxy"), "5", false),
                    new SimpleExtraColumn(Global.GetString("Durability"), "6", false),
                };
            }
        }

        #endregion ITrlExtraColumnsAvailable Members
    }
}
