// Replacement for the SQL parser library QP5 (not served): queries over a statement's parse tree.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Quest.QP5
{
    public partial class Chunk
    {
        internal List<Token> Tokens { get; set; }

        /// <summary>The statement's tokens (one piece per statement).</summary>
        public IList<Piece> Pieces
        {
            get { return Tokens == null || Tokens.Count == 0 ? new List<Piece>() : new List<Piece> { new Piece(Tokens) }; }
        }

        public PiItemList SelectItems(string xpath)
        {
            return _root.SelectItems(xpath.StartsWith("/PARSEINFO") ? "." + xpath : xpath);
        }

        /// <summary>The parse tree as XML text.</summary>
        public string ParseInfoAsString(ParseInfoFlag flags)
        {
            var e = _root.Element;
            var tree = e == null ? null : e.Elements().FirstOrDefault();
            return tree == null ? "<PARSEINFO/>" : tree.ToString();
        }
    }
}
