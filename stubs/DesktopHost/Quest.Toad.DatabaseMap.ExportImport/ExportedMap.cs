// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.DatabaseMap.ExportImport
{
    /// <summary>A saved database map: its connection and the object types shown.</summary>
    public class ExportedMap
    {
        public ExportedConnectionMediator ConnectionMediator { get; set; }
        public List<ObjectTypeSettings> ObjectTypes { get; set; } = new List<ObjectTypeSettings>();
    }
}
