// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System.ComponentModel;

namespace Quest.Common.Enums
{
    /// <summary>Desktop applications by short name; the English text ([Description]) is the registry key name.</summary>
    public enum EnumToadShortAppName
    {
        [Description("Toad Data Point")]
        ToadDataPoint,
        [Description("Toad for Oracle")]
        ToadForOracle
    }
}
