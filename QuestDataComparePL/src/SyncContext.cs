namespace Quest.DataCompare.PL
{
    /// <summary>What a synchronization script is being written for: the source and target objects.</summary>
    public class SyncContext
    {
        public ObjectWithColumns Source { get; set; }
        public ObjectWithColumns Target { get; set; }
    }
}
