/*
 * Wraps rows and a storage reader that were loaded in advance, plus an optional connection, as a
 * DataSetFact. Flags set at construction decide whether teardown disposes the reader and the rows.
 * DestroyPreload releases everything, and Dispose runs it before the base cleanup.
 */
using System;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.LocalStorage;
using Quest.FastData;

namespace Quest.Analytics.Model
{
    public class PreloadedDataSetFact : DataSetFact
    {
		#region Variables declarations

        private Connection conn;
        private IDbConnection dbConn;
        /// <summary>
        /// Both flags stay false with the parameterless constructor and become true with the
        /// two-argument one.
        /// </summary>
        public bool disposeAdapter;
        private readonly bool disposeRows;
		#endregion

		#region Public Properties

        public IActiveStorageSource DataReader { get; set; }
        public FastTable PreloadedRows { get; set; }

		#endregion

		#region Constructor and Destructor
		
		public PreloadedDataSetFact()
        {
            DataReader = null;
            PreloadedRows = null;
        }

        public PreloadedDataSetFact(IActiveStorageSource reader, FastTable rows)
        {
            DataReader = reader;
            PreloadedRows = rows;
            disposeRows = true;
            disposeAdapter = true;
        }

        public PreloadedDataSetFact(IActiveStorageSource reader, FastTable rows, bool disposeRows)
        {
            DataReader = reader;
            PreloadedRows = rows;
            this.disposeRows = disposeRows;
            disposeAdapter = true;
        }

        /// <summary>
        /// Chains to the three-argument constructor, which sets disposeAdapter to true, then
        /// overrides that value.
        /// </summary>
        public PreloadedDataSetFact(IActiveStorageSource reader, FastTable rows, bool disposeRows, bool disposeAdapter) : this(reader, rows, disposeRows)
        {
            this.disposeAdapter = disposeAdapter;
        }

        /// <summary>
        /// DestroyPreload releases the connection only when both arguments are non-null.
        /// </summary>
        public void SetConnectionToClose(Connection conn, IDbConnection dbConn)
        {
            this.conn = conn;
            this.dbConn = dbConn;
        }

        public override void Dispose()
        {
            DestroyPreload();
            base.Dispose();
        }
		
		/// <summary>
		/// This should be call for repeated data pulls where new data is to be loaded but old data to be thrown away.
		/// </summary>
        public void DestroyPreload()
        {
            // The reader is disposed only when this instance owns it and it implements
            // IDisposable.
            if (disposeAdapter && DataReader is IDisposable)
                ((IDisposable)DataReader).Dispose();
            if (conn != null && dbConn != null)
                conn.Release(dbConn);

            // References are cleared here, so a second call does nothing further.
            DataReader = null;
            conn = null;
            dbConn = null;
		
            if (disposeRows && PreloadedRows != null)
                PreloadedRows.Dispose();
            PreloadedRows = null;
        }

		#endregion
    }
}
