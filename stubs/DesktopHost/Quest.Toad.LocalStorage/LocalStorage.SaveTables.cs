// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using Quest.FastData;
namespace Quest.Toad.LocalStorage
{
    public partial class LocalStorage
    {
        /// <summary>Saves each table to Local Storage (its own table, in the default database) in the background.</summary>
        public static List<IAsyncResult> SaveLocalStorage(IList<FastTable> tables, IActiveStorageSource adapter, bool isSnapshot)
        {
            var result = new List<IAsyncResult>();
            foreach (var table in tables)
                result.Add(new BaseLocalStorageProvider.LocalStorageBackgroundLoader(table.TableName,
                    SaveLocalStorage(table, adapter, null, isSnapshot, table.TableName, false)));
            return result;
        }
    }
}
