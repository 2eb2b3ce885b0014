namespace Quest.Toad.DB2.Trl.Tablespace
{
    public sealed partial class TablespaceTrl
    {
        /// <summary>Whether a container action (e.g. REDUCE) is started or a running one stopped.</summary>
        public enum ActionType
        {
            [Quest.Toad.GlobalizedProperties.GlobalizedName("Start")]
            Start,
            [Quest.Toad.GlobalizedProperties.GlobalizedName("Stop")]
            Stop
        }
    }
}
