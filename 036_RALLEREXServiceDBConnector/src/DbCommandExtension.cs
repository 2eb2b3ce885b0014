using System.Collections.Generic;
using System.Data;

namespace RALLEREXService.DBConnector
{
    public static class DbCommandExtension
    {
        /// <summary>
        /// command.SetParameters(parameters): the form of DBHelper.SetParameters the DAL calls.
        /// </summary>
        public static void SetParameters(this IDbCommand command, Dictionary<string, object> parameters)
        {
            DBHelper.SetParameters(command, parameters);
        }
    }
}
