namespace Quest.DataCompare.PL
{
    /// <summary>Options of a data compare.</summary>
    public class DataCompareOptions
    {
        public DataCompareOptions()
        {
            SyncOptions = new SynchOptions();
        }

        public SynchOptions SyncOptions { get; set; }

        /// <summary>Options of the synchronization script.</summary>
        public class SynchOptions
        {
            /// <summary>Leave identity columns out of INSERT and UPDATE statements.</summary>
            public bool IgnoreIdentity { get; set; }
        }
    }
}
