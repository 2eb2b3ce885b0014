// Stand-in for the desktop host's usage telemetry (a remote service, not available here): events are accepted and sent nowhere.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Reactive
{
    public static class ReactiveTool
    {
        public static void FeatureClickStreamEvent(DateTime timeStamp, string featureIdentifier, Dictionary<string, string> additionalValues)
        {
        }

        /// <summary>Starts a feature-use period; the id closes it in FeatureExitEvent.</summary>
        public static Guid FeatureEnterEvent(DateTime timeStamp, string featureIdentifier, Dictionary<string, string> additionalValues)
        {
            return Guid.NewGuid();
        }

        public static void FeatureExitEvent(Guid id, DateTime timeStamp, string featureIdentifier, Dictionary<string, string> additionalValues)
        {
        }
    }
}
