/*
 * Declares settings access: reading and writing PropertyEntity items by name, listing 64-bit and
 * 32-bit ODBC drivers through separate calls, and setting a logging level given as an int.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Setting;

namespace RALLEREXService.IDAL
{
    public interface ISetting : IConnectionInfo
    {
       
        #region
        PropertyEntity GetSingle(string propertyName);
        PropertyEntity GetSingleInternal(string propertyName);
        void CreateOrUpdate(PropertyEntity entity);
        PropertyList GetPropertyList(string propertyName);

        List<DBDriverEntity> GetOdbc64Drivers();

        List<DBDriverEntity> GetOdbc32Drivers();

        void SetLogginLeve(int level);

       
        #endregion

    }
}
