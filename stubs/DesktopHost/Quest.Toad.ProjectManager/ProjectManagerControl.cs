// Stand-in for the desktop host's Project Manager: files listed under named folders.
using System.Collections.Generic;

namespace Quest.Toad.ProjectManager
{
    public static partial class ProjectManagerControl
    {
        private static readonly Dictionary<string, List<string>> folders = new Dictionary<string, List<string>>();

        public static IDictionary<string, List<string>> Folders { get { return folders; } }

        public static void Add(string fileName, string folder)
        {
            lock (folders)
            {
                List<string> files;
                if (!folders.TryGetValue(folder, out files))
                    folders[folder] = files = new List<string>();
                if (!files.Contains(fileName))
                    files.Add(fileName);
            }
        }
    }
}
