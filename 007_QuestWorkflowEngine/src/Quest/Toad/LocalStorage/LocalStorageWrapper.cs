/*
 * An instance wrapper that implements ILocalStorageWrapper by forwarding to static LocalStorage
 * and LocalStorageDestinationForm members. RenameReport is the only method with logic of its own:
 * it runs a rename script and announces the change.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using Quest.Toad.LocalStorage.Dialogs;
using Quest.Toad.Util;

namespace Quest.Toad.LocalStorage
{
	public class LocalStorageWrapper : ILocalStorageWrapper
	{
		public LocalStorageWrapper()
		{
		}

		public bool ObjectExists(string trlType, string dbName, string objectName)
		{
			return LocalStorage.ObjectExists(trlType, dbName, objectName);
		}

		/// <summary>
		/// Runs the rename SQL from trlRename on the report's connection and returns the renamed
		/// object. It returns null when the SQL is empty, there is no renamed object, or any
		/// command fails.
		/// </summary>
		public ITrl RenameReport(string newName, ITrlRename trlRename, ITrl reportTrl)
		{
			string sql = trlRename.GetRenameSQL(newName);
			ITrl renamedTrl = trlRename.GetRenamedTrl(newName);
			if (!string.IsNullOrEmpty(sql) && renamedTrl != null)
			{
				using (ScriptEngine scriptEngine = new ScriptEngine(reportTrl.Connection))
				{
					ITrlType trlType = renamedTrl as ITrlType;
					// The default schema comes from the report's parser unless the renamed object
					// is an ITrlType that is not in a schema.
					if (trlType == null || trlType.InSchema)
					{
						scriptEngine.DefaultSchema = reportTrl.Parser.Schema;
					}
					foreach (CommandResult commandResult in scriptEngine.ExecuteScript(sql, new object[0]))
					{
						if (commandResult.Exception != null)
						{
							// The first failing command is reported and ends the rename; no
							// dropped or created alerts are sent.
							NotificationManager.Exception(this, commandResult.Exception);
							return null;
						}
					}
					// On success, alerts announce the old object as dropped and the renamed one as
					// created, with its recreate source when it is an ITrlSource.
					NotificationManager.DBObjectAlert(this, reportTrl, ObjectActivity.Dropped, null, sql, null);
					ITrlSource trlSource = renamedTrl as ITrlSource;
					string sourceSQL = trlSource != null ? trlSource.RecreateSource : null;
					NotificationManager.DBObjectAlert(this, renamedTrl, ObjectActivity.Created, sourceSQL, sql, null);
					return renamedTrl;
				}
			}
			return null;
		}

		public void FetchDestinationTable(IConnection sourceConnection, ToadDataAdapter adapter, FastTable sourceTable, LocalStorageData localStorageData, out FastTable destinationTableOut)
		{
			LocalStorageDestinationForm.FetchDestinationTable(sourceConnection, adapter, sourceTable, localStorageData, out destinationTableOut);
		}

		public System.IAsyncResult SaveLocalStorage(FastTable table, IActiveStorageSource adapter, string databaseName, bool isSnapshot, string tableName, bool truncate)
		{
			return LocalStorage.SaveLocalStorage(table, adapter, databaseName, isSnapshot, tableName, truncate);
		}
	}
}
