using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Tracks an index type.
    /// </summary>
    public sealed class IndexTypeTrl : ObjectTrl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexTypeTrl"/> class.
        /// </summary>
        /// <param name="trl">The TRL.</param>
        /// <param name="parser">The parser.</param>
        /// <param name="conn">Connection</param>
        public IndexTypeTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // The node's name is the last object segment of the location, so it matches the
            // encoded name that the list classes appended.
            Name = parser.DatabaseObject;
            Description = Global.GetString(@"Index Type {0}", Name);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexTypeTrl"/> class.
        /// </summary>
        /// <param name="trl">The TRL.</param>
        /// <param name="conn">Connection</param>
        public IndexTypeTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        { }

        /// <summary>
        /// Gets the TRLS.
        /// </summary>
        /// <returns>A collection of trl</returns>
        public override TrlCollection GetTrls()
        {
            // An index type has no child nodes.
            return null;
        }
    }
}
