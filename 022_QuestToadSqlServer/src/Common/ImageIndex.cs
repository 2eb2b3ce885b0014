namespace Quest.Toad.SqlServer.Common
{
    /// <summary>
    /// Positions of the plug-in's icons in the shared image list; an overlay is added to the base
    /// icon's position.
    /// </summary>
    public enum ImageIndex
    {
        NO_OVERLAY = 0,
        INPARAMETER = 300,
        OUTPARAMETER = 301
    }
}
