namespace Quest.Toad.SAP
{
    /// <summary>
    /// Indexes of the plug-in's own node images in the application's global image list.
    /// </summary>
    public enum SybaseImages
    {
        User = 240,
        DatatypeNew = 241,
        UserMessageFolder = 242
    }
}
