// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Dashboard
{
    /// <summary>A widget's saved settings; ExtraType is the settings class, to read them back.</summary>
    public class WidgetSettingsBase
    {
        public virtual string Name { get { return GetType().Name; } }

        public Type ExtraType { get; set; }
    }
}
