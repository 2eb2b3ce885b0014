// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    /// <summary>The file types documents open and save (the dialog filter of a document class).</summary>
    public static class FileAssociations
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> Filters = new System.Collections.Generic.Dictionary<string, string>();

        public static void Register(string className, string filter) { Filters[className] = filter; }

        public static string DialogFilterForClass(string className)
        {
            string filter;
            return className != null && Filters.TryGetValue(className, out filter) ? filter : string.Empty;
        }
    }
}
