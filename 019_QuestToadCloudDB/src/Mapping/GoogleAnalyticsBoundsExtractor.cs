// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Mapping
{
    /// <summary>The date bounds a Google Analytics query gives for its start and end date columns.</summary>
    public static class GoogleAnalyticsBoundsExtractor
    {
        /// <summary>The replacements that put the bounds into the statement; null (and null bounds) when it gives none.</summary>
        public static List<Replacement> CalculateBounds(IConnection connection, List<string> columnIdentifiers, out string lowerBounds, out string upperBounds)
        {
            lowerBounds = upperBounds = null;
            return null;
        }
    }
}
