// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public sealed partial class Chunk
    {
        /// <summary>The text that ends the statement in a script (";" here).</summary>
        public string Terminator { get { return ";"; } }
    }
}
