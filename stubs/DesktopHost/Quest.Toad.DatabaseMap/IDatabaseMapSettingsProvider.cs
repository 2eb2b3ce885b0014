// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.DatabaseMap
{
    /// <summary>Gives the object types a provider's database map supports.</summary>
    public interface IDatabaseMapSettingsProvider
    {
        List<DatabaseMapObjectSetting> SupportedDbObjectNames { get; }
    }
}
