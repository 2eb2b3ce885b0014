/*
 * Reads and writes server properties and lists ODBC drivers through hub views and stored
 * procedures. Reads run SQL with named parameters through DBHelper. Writes pass a parameter
 * dictionary to a single procedure call.
 */
using System.Collections.Generic;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public class SettingDAL : BaseDAL, ISetting
    {
        public PropertyEntity GetSingle(string propertyName)
        {
            // The aliases map each row onto PropertyEntity, and the name is bound as
            // @property_name rather than placed in the text.
            string sql = "select property_name as PropertyName, property_value as PropertyValue from hub_get_server_properties where property_name=@property_name";
            var param = new
            {
                property_name = propertyName
            };

            return DBHelper.QueryOne<PropertyEntity>(sql, param);
        }

        public PropertyEntity GetSingleInternal(string propertyName)
        {
            string sql = "select property_name as PropertyName, property_value as PropertyValue from hub_get_server_properties where property_name=@property_name";
            var param = new
            {
                property_name = propertyName
            };

            // This differs from GetSingle only in the extra true argument passed to QueryOne.
            return DBHelper.QueryOne<PropertyEntity>(sql, param, true);
        }

        public void CreateOrUpdate(PropertyEntity entity)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("property_name", entity.PropertyName);
            parameters.Add("property_value", entity.PropertyValue);

            // A single procedure serves both creation and update, keyed by property_name.
            DBHelper.CallStoredProcedure("hub_set_server_property", parameters);
        }

        public PropertyList GetPropertyList(string propertyName)
        {
            string sql = $"select property_name as PropertyName, property_value as PropertyValue from hub_get_server_properties";
            object param = null;
            // A null or empty name lists every property; otherwise only rows with exactly that
            // name are returned.
            if (!string.IsNullOrEmpty(propertyName))
            {
                sql = sql + " where property_name = @property_name";
                param = new { property_name = propertyName };
            }
            var properties = DBHelper.Query<PropertyEntity>(sql, param);
            PropertyList propertyList = new PropertyList();
            propertyList.Properties = new List<PropertyEntity>();
            // A null query result leaves the empty list in place, so Properties is never null and
            // Count is then zero.
            if (properties != null)
            {
                propertyList.Properties = properties;
            }
            propertyList.Count = propertyList.Properties.Count;

            return propertyList;
        }

        public List<DBDriverEntity> GetOdbc64Drivers()
        {
            // The alias maps each driver row onto DBDriverEntity.
            string sql = "select driver_name as DriverName from hub_get_odbc64_drivers";

            return DBHelper.Query<DBDriverEntity>(sql);
        }

        public List<DBDriverEntity> GetOdbc32Drivers()
        {
            string sql = "select driver_name as DriverName from hub_get_odbc64_drivers";

            return DBHelper.Query<DBDriverEntity>(sql);
        }

        public void SetLogginLeve(int level)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The level is sent as the procedure's only parameter, under the name level.
            parameters.Add("level", level);

            DBHelper.CallStoredProcedure("hub_enable_log()", parameters);
        }
    }
}
