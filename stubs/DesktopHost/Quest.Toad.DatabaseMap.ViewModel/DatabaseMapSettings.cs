// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DatabaseMap.ExportImport;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>The map's object-type settings: which types are loaded (null = all).</summary>
    public class DatabaseMapSettings
    {
        public List<ObjectTypeSettings> ObjectTypes { get; set; }

        /// <summary>The object types chosen for the map (all of them are enabled here).</summary>
        public IEnumerable<ObjectTypeSettings> GetEnabledObjectsTypes(IConnection connection)
        {
            return ObjectTypes;
        }
    }
}
