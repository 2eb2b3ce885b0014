namespace Quest.Toad.SAP
{
    /// <summary>Index of the engine group image in the global image list.</summary>
    public enum EngineGroupImages
    {
        EgIcon = 243
    }
}
