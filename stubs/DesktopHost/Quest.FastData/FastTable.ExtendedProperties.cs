// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastTable
    {
        private FastPropertyCollection _extendedProperties;

        /// <summary>Values the reading or importing code keeps about the table (e.g. rows already processed).</summary>
        public FastPropertyCollection ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new FastPropertyCollection()); }
        }
    }
}
