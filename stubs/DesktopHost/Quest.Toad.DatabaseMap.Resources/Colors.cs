// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.DatabaseMap.Resources
{
    /// <summary>The fill colours of the map's vertices, by object type (HTML colours).</summary>
    public static class Colors
    {
        private static readonly Dictionary<string, string> colors = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "TABLE", "#9BC2E6" },
            { "VIEW", "#A9D08E" },
            { "MQTABLE", "#C6E0B4" },
            { "AUXTABLE", "#BDD7EE" },
            { "INDEX", "#FFD966" },
            { "TRIGGER", "#F4B084" },
            { "PROCEDURE", "#D9D2E9" },
            { "FUNCTION", "#B4A7D6" },
            { "PACKAGE", "#EAD1DC" },
            { "SEQUENCE", "#FFE699" },
            { "ALIAS", "#DDEBF7" },
            { "SYNONYM", "#DDEBF7" }
        };

        /// <summary>The colour of the type's vertices; grey for a type with none of its own.</summary>
        public static string GetColor(string objectType)
        {
            string color;
            return objectType != null && colors.TryGetValue(objectType, out color) ? color : "#D9D9D9";
        }
    }
}
