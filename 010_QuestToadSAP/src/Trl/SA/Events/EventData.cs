namespace Quest.Toad.SAP.Trl.SA.Events
{
    #region EventData
    /// <summary>
    /// Data object for the EVENT OBJECT SYS.SYSEVENT 
    /// </summary>
    /// <remarks>Non-documented table, not supported by Sybase. SA ONLY </remarks>
    public sealed class EventData
    {
        public bool Enabled { get; set; }

        public string Comment { get; set; }

        public string SystemEvent { get; set; }

        public string Condition { get; set; }
    }
    #endregion
}
