namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Row identity and depth; level 0 is the top level.
    /// </summary>
    public struct RowInfo
    {
        public object Id;
        public int level;    //0=toplevel, cummulated row count, row count for that level,   
    };
}
