namespace Quest.Talsaro.IMDDB
{
    /// <summary>One group of a grouping: its key and the value aggregated over it.</summary>
    public class g<TKey, TValue>
    {
        public TKey keyCol;
        public TValue aggValue;

        public g(TKey keyCol, TValue aggValue)
        {
            this.keyCol = keyCol;
            this.aggValue = aggValue;
        }
    }
}
