// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlCollection
    {
        /// <summary>Whether a node with that location is in the collection.</summary>
        public bool Contains(string location)
        {
            return this[location] != null;
        }

        /// <summary>The node with that location (null when none is).</summary>
        public ITrl this[string location]
        {
            get { return Find(trl => trl != null && trl.Location == location); }
        }
    }
}
