// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System.Text;

namespace Quest.QP5
{
    public partial class Piece
    {
        /// <summary>The piece's tokens as written, one blank where the source had any space between them.</summary>
        public string Text
        {
            get
            {
                var sb = new StringBuilder();
                Token previous = null;
                foreach (var t in _tokens)
                {
                    if (previous != null && t.Start > previous.End)
                        sb.Append(' ');
                    sb.Append(t.Text);
                    previous = t;
                }
                return sb.ToString();
            }
        }
    }
}
