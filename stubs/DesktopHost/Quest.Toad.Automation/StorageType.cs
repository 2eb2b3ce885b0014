// Stand-in for the desktop host's automation: where an activity saves the data it selects.
using System.ComponentModel;

namespace Quest.Toad.Automation
{
    public enum StorageType
    {
        [Description("Local file")]
        Local,
        [Description("Local storage")]
        LocalStorage,
        [Description("Intelligence Central")]
        IC,
        [Description("Publish")]
        Publish
    }
}
