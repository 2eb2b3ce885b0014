// Stand-in for the desktop application host framework (not in the repository): the parser used when no connection gives one.
using Quest.QP5;

namespace Quest.Toad.Parser
{
    public partial class ParserShell
    {
        public static IParser CreateParser
        {
            get { return new ParserShell(new Shell(Language.SQL)); }
        }
    }
}
