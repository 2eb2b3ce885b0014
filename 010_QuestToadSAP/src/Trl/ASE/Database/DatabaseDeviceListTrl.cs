/*
 * Lists the devices that one database uses. Each constructor points the base SQL list at a query
 * and binds the database name, with brackets trimmed, as its only parameter. CreateTrl then turns
 * every result row into a DeviceTrl on the same connection. The node's path is the parent
 * database's Location with "/DEVICELIST" appended.
 */
using System;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    public sealed class DatabaseDeviceListTrl : BaseSybaseSqlTrl, ITrlImages
    {
        public DatabaseDeviceListTrl(DatabaseTrl databaseTrl, IConnection conn)
            : base(String.Concat(databaseTrl.Location, "/DEVICELIST"), conn)
        {
            base.Sql = InitSql.DatabaseDeviceSql;

            string dbname = StringHelper.IgnoreStartWithAndEndWithString("[", "]", databaseTrl.Name);

            Parameters = new object[] { dbname };
        }

        /// <summary>
        /// Works like the other constructor but takes the query from the caller. That query must
        /// still accept a single parameter, the database name.
        /// </summary>
        public DatabaseDeviceListTrl(DatabaseTrl databaseTrl, IConnection conn, Sql sql)
            : base(String.Concat(databaseTrl.Location, "/DEVICELIST"), conn)
        {
            base.Sql = sql;

            string dbname = StringHelper.IgnoreStartWithAndEndWithString("[", "]", databaseTrl.Name);

            Parameters = new object[] { dbname };
        }

        public override string Description
        {
            get { return Quest.Toad.Util.Global.GetString("List of devices of given database"); }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Stays empty when the devicename column holds null, so a DeviceTrl is still built,
            // with an empty name.
            string name = string.Empty;
            int segmap = 0;

            if (row["devicename"] != null)
            { name = row["devicename"].ToString(); }

            if (row[segmap] != null)
            { int.TryParse(row["segmap"].ToString(), out segmap); }

            // Only the name and the connection reach the device node; the third argument is passed
            // as null.
            DeviceTrl trl = new DeviceTrl(Connection, name, null);
            return trl;
        }
        #region ITrlImages Members

        public int ImageIndex
        {
            get { return (int)ProviderImages.Device; }
        }

        public int SelectedImageIndex
        {
            get { return (int)ProviderImages.Device; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion ITrlImages Members
    }
}
