namespace Quest.Toad.SAP
{
    /// <summary>Index of the execution class image in the global image list.</summary>
    public enum ExecutionClassImages
    {
        MainExecutionClassIcon = 244
    }
}
