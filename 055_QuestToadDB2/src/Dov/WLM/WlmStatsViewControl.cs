namespace Quest.Toad.DB2.Dov.WLM
{
    /// <summary>Detail tab of the WLM statistics of an object (its type given).</summary>
    public class WlmStatsViewControl : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {
        public WlmStatsViewControl(Quest.Toad.Db.ToadObjectType objectType)
        {
            ObjectType = objectType;
        }

        /// <summary>The type of object whose WLM statistics are shown.</summary>
        public Quest.Toad.Db.ToadObjectType ObjectType { get; private set; }
    }
}
