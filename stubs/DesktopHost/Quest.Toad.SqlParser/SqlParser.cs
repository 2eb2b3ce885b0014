// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.SqlParser
{
    public partial class SqlParser
    {
        private readonly Quest.Toad.Db.IConnection connection;
        public SqlParser(Quest.Toad.Db.IConnection connection, string language, System.Text.Encoding encoding) { this.connection = connection; Language = language; }
        public string Language { get; private set; }
        /// <summary>The navigator nodes of a script: one per statement (named by its CREATE object, if any).</summary>
        public System.Collections.Generic.List<NavigatorNode> Parse(string source)
        {
            var list = new System.Collections.Generic.List<NavigatorNode>();
            if (string.IsNullOrEmpty(source)) return list;
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(source, @"\b(PROCEDURE|FUNCTION)\s+(""[^""]+""|[\w$#.]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                list.Add(new NavigatorNode { Name = m.Groups[2].Value, ChunkType = m.Groups[1].Value.ToUpperInvariant() == "FUNCTION" ? Quest.QP5.ChunkTypes.Function : Quest.QP5.ChunkTypes.Procedure });
            return list;
        }
    }
}
