// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.Publishing
{
    /// <summary>Creates the hub plug-in's publishing engine (found by name among the loaded assemblies).</summary>
    public static class PublishingEngineFactory
    {
        public const string EngineTypeName = "Quest.Toad.CloudDB.Publishing.PublishingEngine";

        public static IPublishingEngine CreatePublishingEngine()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(EngineTypeName);
                if (type != null)
                    return (IPublishingEngine)Activator.CreateInstance(type, new List<PublishingAction>(), null, string.Empty, null);
            }
            throw new InvalidOperationException("The hub plug-in (" + EngineTypeName + ") is not loaded.");
        }
    }
}
