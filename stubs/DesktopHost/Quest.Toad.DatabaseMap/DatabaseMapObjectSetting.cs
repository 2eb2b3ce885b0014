// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseMap
{
    /// <summary>An object type a database map can show: its catalog name and display name.</summary>
    public class DatabaseMapObjectSetting
    {
        public string ObjectName { get; set; }
        public string DisplayName { get; set; }
    }
}
