/*
 * Lists the databases or schemas of an ODBC connection as tree nodes. GenerateData fetches the
 * list either directly or on a BackgroundWorker. The worker caches its result, or a wrapped
 * exception, and calls DoUpdated when done, while a lock-guarded busy flag keeps only one fetch
 * running. GetTrls turns each cached row into a SchemaTrl, or a cached exception into an ErrorTrl.
 * Netezza 7.0.3 and later, when a database is given, takes a separate path: it switches database,
 * runs SHOW SCHEMA and reads the SCHEMA column instead of NAME.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Odbc.Scheme.QueryList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Scheme.ViewList;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Odbc.Scheme.FunctionList;
using Quest.Toad.Odbc.Scheme.SynonymList;
using Quest.Toad.Odbc.Scheme.ProjectionList;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.SchemaList
{
	public class SchemaListTrl : OdbcCachedTrl, ITrlImages, ITrlType
	{
		public SchemaListTrl(string trl, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(SchemaListTrl), trl, null, null), conn)
		{
		}

        /// <summary>
        /// Only this constructor sets _database, which turns on the Netezza SHOW SCHEMA path in
        /// GetData and GetTrls.
        /// </summary>
        public SchemaListTrl(string trl, IConnection conn, string database) : this(trl, conn)
        {
            _database = database;
        }

		public override TrlCollection GetTrls()
		{
            TrlCollection trlCollection = new TrlCollection();
			object data = this.Data;
			FastData.FastTable ft = data as FastData.FastTable;
			// Anything other than a FastTable yields at most one error node and no rows. That
			// covers an exception cached by the background worker as well as data that has not
			// arrived yet.
			if(ft==null)
			{
				Exception ex = data as Exception;
				if(ex!=null)
					trlCollection.Add(new ErrorTrl(NotificationManager.PreProcessException(ex), this.Connection));
				return (trlCollection);
			}

			foreach(FastData.FastRow row in ft)
			{
                string name = "NAME";
                var connection = this.Connection as OdbcToadConnection;
                // This condition must match the one in GetData: SHOW SCHEMA returns its names in a
                // SCHEMA column, while the driver's schema list uses NAME.
                if (connection != null && connection.IsNetezza && 
                    connection.Version >= new DatabaseVersion("7.0.3") && 
                    !string.IsNullOrWhiteSpace(_database))
                {
                    name = "SCHEMA";
                }
                var strName = row[name].ToString();
				// An empty name gets the localized "<None>" label, so the row still produces a
				// node.
				if(String.IsNullOrEmpty(strName))
					strName = Global.GetString("<None>");
				SchemaTrl sTrl = this.GetSchemaTrl(this.Location, strName, this.Connection);
				trlCollection.Add(sTrl);
			}
			return trlCollection;
		}

		protected virtual SchemaTrl GetSchemaTrl(string location, string schema, IConnection conn)
		{
			return new SchemaTrl(this.Location, schema, this.Connection);
		}

		public override string Description
		{
			get
			{
				return "List of Databases or Schemas";
			}
		}	
		
		public override string Name
		{
			get
			{
                string retVal = "Databases";
                // The caption comes from the driver's terms. The introspection connection is
                // released in finally, even on the early returns.
                var odbc = (NativeOdbcConnection)this.Connection.Db(ConnectionType.Introspection);
                try
                {
                    if (odbc.IsClouderaImpala || odbc.IsSpark)
                        return retVal;
                    var catalog = odbc.DataSourceInformation.CatalogTerm;
                    // The catalog term is used only when the driver supports catalogs. Otherwise
                    // the schema term is used, and if both are missing the default "Databases"
                    // stays.
                    if (odbc.HasCatalogSupport && !string.IsNullOrEmpty(catalog))
                        return OdbcUtil.ToDisplayName(catalog, true);
                    var schema = odbc.DataSourceInformation.SchemaTerm;
                    if (!string.IsNullOrEmpty(schema))
                        return OdbcUtil.ToDisplayName(schema, true);
                }
                finally
                {
                    this.Connection.Release(odbc);
                }
                return retVal;
            }
		}

		public bool InSchema
		{
			get
			{
				return false;
			}
		}

		public string ParentDescription
		{
			get
			{
				return null;
			}
		}

		public string SubFolder
		{
			get
			{
				return null;
			}
		}

		public int ImageIndex
		{
			get
			{
				return (206);
			}
		}

		public int SelectedImageIndex
		{
			get
			{
				return (206);
			}	
		}

		public int StateImageIndex
		{
			get
			{
				return (-1);
			}	
		}

		protected override object GenerateData
		{
			get
			{
				if(BackgroundProcessing)
				{
					return(this.GetDataInThread());
				}
				else
				{
					return(this.GetData());
				}
			}
		}

		private object GetDataInThread()
		{
			// The lock is double-checked. The unlocked test skips locking while a fetch runs, and
			// the locked retest stops two callers from both starting a worker. Setting Busy inside
			// the lock is allowed because C# locks are reentrant. Callers get null now, and Done
			// later raises DoUpdated.
			if(!Busy)
			{
				lock(busyLock)
				{
					if(!Busy)
					{
						BackgroundWorker bgw = new BackgroundWorker();
						bgw.DoWork += new DoWorkEventHandler(GetDataInThread);
						bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Done);
						bgw.RunWorkerAsync();
						Busy = true;
					}
				}
			}
			return(null);
		}

		private void Done(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				if(e.Error != null)
					NotificationManager.Exception(this, e.Error);
			}
			finally
			{
				// Busy is cleared in finally, so a failed notification cannot block later fetches.
				Busy = false;
			}
			// DoUpdated runs only after Busy is false, so a reload it triggers can start a new
			// fetch.
			this.DoUpdated();
		}

		private bool Busy
		{
			get {lock(busyLock){return(busy);}}
			set {lock(busyLock){busy=value;}}
		}

		private void GetDataInThread(object sender, DoWorkEventArgs e)
		{
			System.Exception exceptionThrown = null;

			object result;
			try
			{
				result = this.GetData();
			}
			catch (System.Exception exc)
			{
				string msg = Global.GetString("Exception getting {0}.", this.Name);
				exceptionThrown = new Exceptions.DatabaseException(msg, this.Connection, exc);
				// The exception is cached as the result so GetTrls can show an ErrorTrl. It is
				// then rethrown so Done reports it through e.Error.
				result = exceptionThrown;
			}
			CacheData(result);
			e.Result = result;
			if(exceptionThrown != null)
				throw exceptionThrown;
		}

		#region Variables
		private bool busy;
		private readonly object busyLock = new object();
        private string _database;
		#endregion

		#region Private Methods
		private FastData.FastTable GetData()
		{
			NativeOdbcConnection odbc = (NativeOdbcConnection)this.Connection.Db(ConnectionType.Job);
			try
			{
                var connection = this.Connection as OdbcToadConnection;
                if (connection != null && connection.IsNetezza && 
                    connection.Version >= new DatabaseVersion("7.0.3") && 
                    !string.IsNullOrWhiteSpace(_database))
                {
                    odbc.ChangeDatabase(_database);
                    return odbc.ExecuteSQL("SHOW SCHEMA");
                }
                return (odbc.GetSchemaList());
			}
			finally
			{
				// Rollback runs before Release, both in finally, so the Job connection is handed
				// back after the database switch or query whether or not they throw.
				this.Connection.RollbackConnection(odbc);
				this.Connection.Release(odbc);
			}
		}
		#endregion
	}
}
