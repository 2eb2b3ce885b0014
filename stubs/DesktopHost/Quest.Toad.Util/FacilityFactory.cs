// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Toad.Util
{
    /// <summary>Registry of facilities; the start program registers the plug-ins' implementations by name.</summary>
    public static partial class FacilityFactory
    {
        private static readonly Dictionary<string, Facility> _facilities = new Dictionary<string, Facility>(StringComparer.OrdinalIgnoreCase);

        public static void Register(string name, Type implementationType)
        {
            lock (_facilities) _facilities[name] = new Facility(name, implementationType);
        }

        public static Facility GetFacility(string name)
        {
            Facility f;
            lock (_facilities) return _facilities.TryGetValue(name, out f) ? f : null;
        }

        public static IEnumerable<Facility> GetFacilities(string prefix)
        {
            lock (_facilities) return _facilities.Values.Where(f => f.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
        }
    }
}
