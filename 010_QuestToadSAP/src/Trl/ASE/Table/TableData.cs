namespace Quest.Toad.SAP.Trl.ASE.Table
{
    /// <summary>
    /// TableData class about parsing table for internal use
    /// </summary>
    public class TableData
    {
        public TableData()
        {
            // RemotePath starts as an empty string rather than null. Owner and TableName stay null
            // until they are set.
            RemotePath = string.Empty;
        }
        public int TableID { get; set; }
        public string Owner { get; set; }
        public string TableName { get; set; }
        public string RemotePath { get; set; }
    }

}
