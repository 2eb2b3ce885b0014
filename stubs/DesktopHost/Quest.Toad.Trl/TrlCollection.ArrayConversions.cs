// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlCollection
    {
        /// <summary>A collection read as an array of its nodes, and an array taken as a collection.</summary>
        public static implicit operator ITrl[](TrlCollection c) { return c == null ? null : c.ToArray(); }
        public static implicit operator TrlCollection(ITrl[] a) { return a == null ? null : new TrlCollection((System.Collections.Generic.IEnumerable<ITrl>)a); }
    }
}
