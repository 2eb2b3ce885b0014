/*
 * Common base for facts and columns in the in-memory database. It holds the owning DataStore, the
 * dataset name and the open mode, and leaves transactions and existence checks to subclasses.
 */
using Quest.Analytics.Model.Enums;


namespace Quest.Analytics.Model
{
    public abstract class IMDBObjectBase
    {
        protected OpenMode mOpenMode { get; set; }
        public string DataSetName { get; set; }
        public abstract void Close(bool commitBuffers);

        public DataStoreEngine DataStore { get; set; }

        /// <summary>
        /// Passes false, so buffers are not committed. Call Close(true) to persist data.
        /// </summary>
        public void Close() { this.Close(false); }

        /// <summary>
        /// IMDBObject.LoadValue checks this flag and clears it after one intermediate commit.
        /// </summary>
        public bool ExecuteIncrementalCommit = false;

        public void Open() { this.Open(OpenMode.Read); }

        public virtual void Open(OpenMode mode) { mOpenMode = mode; }

        public abstract void StartTransaction();

        public abstract void CommitTransaction();

        public abstract void RollbackTransaction();

        public abstract bool ExistsInDB { get; }

    }
}
