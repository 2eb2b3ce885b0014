using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.Parameters;
using Quest.Toad.SqlServer.Doe.Common.QP5Parser;

namespace Quest.Toad.SqlServer.Doe.StoredProcs
{
    /// <summary>
    /// A stored procedure as the editor holds it: its parameters, the parsed text it was read from,
    /// and the options and platform its script is written for.
    /// </summary>
    public class SPProperties
    {
        public SPProperties()
        {
            Parameters = new ParametersCollection();
            ScriptOptions = new ScriptOptions();
            ScriptDocumentToParse = new QP5ParserDocument();
        }

        public string Name { get; set; }
        public string Owner { get; set; }
        public string DatabaseName { get; set; }
        public ParametersCollection Parameters { get; private set; }
        /// <summary>The procedure's text and its parsed forms.</summary>
        public QP5ParserDocument ScriptDocumentToParse { get; set; }
        public ScriptOptions ScriptOptions { get; set; }
        public SSSqlPlatforms SSPlatforms { get; set; }
    }
}
