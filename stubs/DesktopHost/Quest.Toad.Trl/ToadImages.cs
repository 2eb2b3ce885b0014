// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of images in the application's shared image list (the stand-in list is empty, so any index shows no image).</summary>
    public enum ToadImages : int
    {
        BlueKeyLock = 1100, CloudDictionaries, ColumnView, Cursor40, DatabaseFolderODS, FolderLinkODS, GrantWg_16, Grant_16,
        GreenLampOn16, Index, Key16, OverlayError16, RedLampOn16, Revoke_16, UdfF, View
    }
}
