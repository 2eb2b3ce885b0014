using System.Collections.Generic;

namespace Quest.DataCompare.PL.Helpers
{
    /// <summary>The user-facing texts of the compare engine by key.</summary>
    public static class ResStrHelper
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "Loader_msg_Reading_Tables", "Reading tables..." },
            { "Loader_msg_Reading_Views", "Reading views..." },
            { "Loader_msg_Reading_Columns", "Reading columns..." },
            { "Loader_msg_Reading_Indexes", "Reading indexes..." },
            { "Loader_msg_Reading_ForeignKeys", "Reading foreign keys..." },
            { "Loader_msg_Reading_Triggers", "Reading triggers..." },
        };

        /// <summary>The text for the key, or the key itself when there is none.</summary>
        public static string GetResString(string key)
        {
            string text;
            return key != null && texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
