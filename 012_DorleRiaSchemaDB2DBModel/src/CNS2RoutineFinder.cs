/*
 * Loads stored procedures and functions from a DB2 model, either by routine node IDs or by schema
 * node IDs, into one root manager built from the connection options. The constructor creates that
 * root manager and its first server. The first Get call opens that server's connection, and later
 * calls reuse it. Both Get methods fill nodes through the loader with only routine and
 * routine-parameter queries. They return the first server as a CNS2Database, or null when the
 * loader cannot find an object. Dispose disconnects if a connection was opened.
 */
using System;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using UnableToFindSqlObjectException = DorleRia.Schema.Common.Pl.UnableToFindSqlObjectException;

namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2RoutineFinder: IDisposable
	{
		ConnectionOptions _connectionOptions;
		CNS2RootManager _rootManager;
		/// <summary>
		/// Set by Connect and cleared by SetRootManager so that the connection is opened at most
		/// once per instance.
		/// </summary>
		bool _isConnected;

		#region Constructor
		public CNS2RoutineFinder(ConnectionOptions connectionOptions)
		{
			_connectionOptions = connectionOptions;
			SetRootManager(_connectionOptions);
		}
		#endregion

		#region Properties		
		/// <summary>
		/// The main database connection the target object should be found on
		/// </summary>
		public CNS2Connection Connection
		{
			get
			{
				// Returns null instead of throwing when no root manager or first server exists,
				// which Disconnect relies on.
				if (_rootManager == null || _rootManager.ServerFirst == null)
					return null;
				// The as-cast gives null when the connection is not a CNS2Connection.
				return _rootManager.ServerFirst.Connection as CNS2Connection;
			}
		}

		protected CNS2RootManager RootManager
		{
			get { return _rootManager; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Get routines by NodeId
		/// </summary>
		/// <param name="routineIds">NodeIds of Routines necessary to retrieve</param>
		public CNS2Database GetRoutines(List<NodeId> routineIds)
		{
			if (routineIds == null)
				throw new ArgumentNullException("routineIds");

			// Connect sits outside the try, so a connection failure reaches the caller instead of
			// turning into a null result.
			Connect();

			try
			{
				// Limits the load to non-system procedures and functions and requests that nodes
				// be loaded.
				var queryParams = new QueryParams
				{
					ExcludeSystem = true,
					LoadNodes = true,
					TypeList = new HashSet<SQLObject>
					{
						SQLObject.Procedure,
						SQLObject.Function
					}
				};

				var progressIndicator = new CNSPLProgress(
						_rootManager,
						CommandExecutingEventArgs.CallbackFlagInd.All);

				// The routine IDs are the nodes to fill, and the two query kinds restrict loading
				// to routines and their parameters.
				CNS2Loader.FillNodes(
				    progressIndicator,
					routineIds,
					null,
					_rootManager,
					queryParams,
					string.Empty,
					new HashSet<CNS2Loader.QueryInd> { CNS2Loader.QueryInd.Routines, CNS2Loader.QueryInd.RoutineParams }
				);
				// The result is the shared root manager's first server, so every call returns the
				// same object.
				return _rootManager.ServerFirst as CNS2Database;
			}
			catch (UnableToFindSqlObjectException)
			{
				// Only UnableToFindSqlObjectException maps to null, and any other exception
				// propagates.
				return null;
			}
		}
		#endregion

		#region Protected Methods
		private void SetRootManager(ConnectionOptions connectionOptions)
		{
			_rootManager = new CNS2RootManager();
			_rootManager.SetServerFirst(connectionOptions);
			_isConnected = false;
		}

		void Connect()
		{
			if (!_isConnected)
			{
				_rootManager.ServerFirst.Connection.Connect();
				_isConnected = true;
			}
		}

		void Disconnect()
		{
			if (_isConnected)
			{
				CNS2Connection cnn = Connection;
				// The null-conditional call covers a Connection that is missing or not a
				// CNS2Connection.
				cnn?.Disconnect();
			}
		}
		#endregion
		/// <summary>
		/// Get routines by schema NodeIds
		/// </summary>
		/// <param name="schemas">NodeIds of schemas whose routines are retrieved</param>
		public CNS2Database GetRoutinesInSchemas(List<NodeId> schemas)
		{
			if (schemas == null)
				throw new ArgumentNullException("schemas");

			Connect();

			try
			{
				var progressIndicator = new CNSPLProgress(
						_rootManager,
						CommandExecutingEventArgs.CallbackFlagInd.All);
				QueryParams queryParams = new QueryParams
				{
					ExcludeSystem = true,
					LoadNodes = true,
					TypeList = new HashSet<SQLObject>
					{
						SQLObject.Procedure,
						SQLObject.Function
					}
				};

				// This is the same loader call as in GetRoutines, except that the node list holds
				// schema IDs instead of routine IDs.
				CNS2Loader.FillNodes(
				    progressIndicator,
					schemas,
					null,
					_rootManager,
					queryParams,
					string.Empty,
					new HashSet<CNS2Loader.QueryInd> { CNS2Loader.QueryInd.Routines, CNS2Loader.QueryInd.RoutineParams }
				);
				return _rootManager.ServerFirst as CNS2Database;
			}
			catch (UnableToFindSqlObjectException)
			{
				return null;
			}
		}


		#region IDisposable Members

		/// <summary>
		/// Disconnects only when called through Dispose, and the disposed flag makes any later call
		/// do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					Disconnect();
				}

				// Indicate that the instance has been disposed.
				disposed = true;
			}
		}

		private bool disposed;

		public void Dispose()
		{
			Dispose(true);
		}
		#endregion
	}
}
