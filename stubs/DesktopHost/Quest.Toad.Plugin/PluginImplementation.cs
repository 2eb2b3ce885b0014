// Stand-in for the desktop host's plug-in services: texts (no translations here: the text is formatted as given).
using System;

namespace Quest.Toad.Plugin
{
    public static class PluginImplementation
    {
        public static string GetString(Type context, string text, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
