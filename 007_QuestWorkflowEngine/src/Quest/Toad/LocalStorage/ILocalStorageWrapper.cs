/*
 * Declares the operations a local-storage wrapper supplies: checking whether a named object
 * exists, renaming a report's TRL, fetching a destination table through a data adapter, and
 * starting an asynchronous table save.
 */
using System;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.LocalStorage
{
    public interface ILocalStorageWrapper
    {
		bool ObjectExists(string trlType, string dbName, string objectName);

		ITrl RenameReport(string newName, ITrlRename trlRename, ITrl reportTrl);

		/// <summary>
		/// The fetched table is handed back only through the out parameter, so callers read
		/// destinationTableOut rather than a return value.
		/// </summary>
		void FetchDestinationTable(
			IConnection sourceConnection,
			ToadDataAdapter adapter,
			FastTable sourceTable,
			LocalStorageData localStorageData,
			out FastTable destinationTableOut);

		IAsyncResult SaveLocalStorage(FastTable table, IActiveStorageSource adapter, string databaseName, bool isSnapshot, string tableName, bool truncate);
    }
}
