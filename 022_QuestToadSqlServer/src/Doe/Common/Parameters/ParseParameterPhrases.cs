using System.Drawing;

namespace Quest.Toad.SqlServer.Doe.Common.Parameters
{
    /// <summary>
    /// Where a parameter stands in the parsed text of a routine: its whole definition, its type and
    /// its "= default" part; each Offset is (start, length).
    /// </summary>
    public sealed class ParseParameterPhrases
    {
        public ParseParameterPhrases(Phrase definition, Phrase typeDefinition, Phrase defaultAssigning)
        {
            Definition = definition;
            TypeDefinition = typeDefinition;
            DefaultAssigning = defaultAssigning;
        }

        public Phrase Definition { get; private set; }
        public Phrase TypeDefinition { get; private set; }
        /// <summary>null when the parameter has no default.</summary>
        public Phrase DefaultAssigning { get; private set; }

        /// <summary>A piece of the text: X is its start, Y its length.</summary>
        public sealed class Phrase
        {
            public Phrase(int start, int length)
            {
                Offset = new Point(start, length);
            }

            public Point Offset { get; private set; }
        }
    }
}
