namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>A table column's type and size, used to estimate row sizes.</summary>
    public sealed class SpaceAdminColumn
    {
        public string Name { get; set; }
        public string TypeSchema { get; set; }
        public string TypeName { get; set; }
        public int Length { get; set; }
        public bool Nulls { get; set; }
        /// <summary>Whether the column uses value compression (COMPRESS = 'S').</summary>
        public bool Compress { get; set; }
        public int AvgColLength { get; set; }
    }
}
