namespace Quest.Toad.SAP
{
    /// <summary>Index of the foreign key image in the global image list.</summary>
    public enum ForeignKeyImageEnum
    {
        NormalForeignKey = 58
    }
}
