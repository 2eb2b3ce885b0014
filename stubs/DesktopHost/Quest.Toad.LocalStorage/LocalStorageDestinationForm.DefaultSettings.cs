// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.LocalStorage
{
    public static partial class LocalStorageDestinationForm
    {
        /// <summary>The destination table for the source rows, with the default local storage settings.</summary>
        public static void FetchDestinationTable(IConnection sourceConnection, ToadDataAdapter adapter, FastTable sourceTable, out FastTable destinationTable)
        {
            FetchDestinationTable(sourceConnection, adapter, sourceTable, new LocalStorageData(), out destinationTable);
        }
    }
}
