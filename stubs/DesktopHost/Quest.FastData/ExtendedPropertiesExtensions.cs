// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.FastData
{
    /// <summary>The host's extended properties answer Contains(key) as a Hashtable does.</summary>
    public static class ExtendedPropertiesExtensions
    {
        public static bool Contains(this Dictionary<string, object> properties, string key)
        {
            return properties.ContainsKey(key);
        }
    }
}
