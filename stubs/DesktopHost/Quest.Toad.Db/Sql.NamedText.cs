// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class Sql
    {
        /// <summary>The text registered under the name (no owner type); a new, empty one when none is.</summary>
        public Sql(string name)
        {
            Name = name;
            Sql existing = Get(name);
            if (existing != null)
                _versions.AddRange(existing.Versions);
            else
                lock (_all) _all[FullName] = this;
        }

        /// <summary>
        /// The statement that runs a command through this text: its first version with the command,
        /// as a string literal, in place of its parameter marker (the text itself when it has none).
        /// </summary>
        public string SqlText(string command)
        {
            string text;
            lock (_versions) text = _versions.Count == 0 ? null : _versions[0].Sql;
            if (text == null)
                return null;
            int marker = text.IndexOf('?');
            if (marker < 0)
                return text;
            string literal = "'" + (command ?? string.Empty).Replace("'", "''") + "'";
            return text.Substring(0, marker) + literal + text.Substring(marker + 1);
        }

        public partial class SqlVersion
        {
            /// <summary>The lowest server version the text is for.</summary>
            public DatabaseVersion Version { get { return MinVersion; } }
        }
    }
}
