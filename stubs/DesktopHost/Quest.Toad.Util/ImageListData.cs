// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>Positions of the database object images in the application's image list.</summary>
    public enum ImageListData
    {
        dbobject_view = 60,
        dbobject_trigger = 61,
        dbobject_trigger_database = 62,
        dbobject_trigger_disabled = 63,
        dbobject_trigger_invalid = 64,
        dbobject_trigger_schema = 65,
        dbobject_trigger_table = 66,
        dbobject_debuginfo = 67
    }
}
