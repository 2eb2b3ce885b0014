// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Toad.ProjectManager
{
    public static partial class ProjectManagerControl
    {
        /// <summary>The Project Manager's files with one of the extensions.</summary>
        public static string[] GetProjectFileList(params string[] extensions)
        {
            List<string> result = new List<string>();
            lock (folders)
            {
                foreach (List<string> files in folders.Values)
                    foreach (string file in files)
                        if (Array.Exists(extensions, e => string.Equals(Path.GetExtension(file), e, StringComparison.OrdinalIgnoreCase)) && !result.Contains(file))
                            result.Add(file);
            }
            return result.ToArray();
        }
    }
}
