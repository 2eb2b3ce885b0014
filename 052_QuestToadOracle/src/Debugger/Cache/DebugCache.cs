using System.Collections.Generic;

namespace Quest.Toad.Oracle.Debugger.Cache
{
    /// <summary>
    /// Maps between class ids, source files and unit names, so that repeated lookups avoid queries.
    /// </summary>
    internal sealed class DebugCache 
    {
        //Contains:
        //(a+long) class ID
        //(List<string>) source files associated with it
        private SortedList<long, List<string>> classToSource = new SortedList<long, List<string>>();

        //Contains:
        //(a+string) source file
        //(b+string) unit name
        private SortedList<string, string> shortNameMap = new SortedList<string, string>();

        //Contains
        //(a+string) idname 
        //(b+string) sourcefile plus package, without extension
        private SortedList<string, string> sourceUnitMap = new SortedList<string, string>();

        private SortedList<string, List<JdwpSourceLine>> sourceLineList = new SortedList<string, List<JdwpSourceLine>>();

        private JdwpDebugger debugger;

        public DebugCache (JdwpDebugger debugger)
        {
            this.debugger = debugger;
        }

        internal void AddClassToSource(long classId, string sourceFile)
        {

            List<string> sources = null ;

            if (classToSource.ContainsKey(classId))
            {
                sources = classToSource[classId];
            }
            else
            {
                sources = new List<string>();
                classToSource.Add(classId, sources);
            }

            sources.Add(sourceFile);
        }

        internal string GetUnitNameBySource(string sourceFile)
        {
            // Null or empty input returns an empty string without querying.
            if (sourceFile == null || sourceFile.Length == 0)
            {
                return string.Empty;
            }

            //use file name as index

            if (!shortNameMap.ContainsKey(sourceFile))
            {
                // The query result is stored per source file.
                shortNameMap.Add(sourceFile, GetJavaShortName(sourceFile));
            }

            return shortNameMap[sourceFile];
        }

        internal string GetSourceByUnitName(string unitName)
        {
            if (unitName == null || unitName.Length == 0)
            {
                return string.Empty;
            }

            if (!sourceUnitMap.ContainsKey(unitName))
            {
                sourceUnitMap.Add(unitName, GetJavaLongName(unitName));
            }
            return sourceUnitMap[unitName];

        }

        /// <summary>
        /// Queries the name for each unit name; the caller's map keeps the answer per name.
        /// </summary>
        private string GetJavaLongName (string unitName)
        {
            return debugger.QueryJavaLongName(unitName);
        }

        private string GetJavaShortName(string sourceFile)
        {
            return debugger.QueryJavaShortName(sourceFile);
        }

        /// <summary>
        /// After Clear the cache is unusable: the maps and the debugger are null, so any later call
        /// throws.
        /// </summary>
        internal void Clear()
        {
            classToSource.Clear();
			classToSource = null;
            debugger = null;

            shortNameMap.Clear();
            shortNameMap = null;
        }
    }
}
