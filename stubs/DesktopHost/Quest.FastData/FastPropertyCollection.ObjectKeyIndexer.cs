// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastPropertyCollection
    {
        /// <summary>A property by a key given as an object (its text); a missing key reads as null.</summary>
        public object this[object key]
        {
            get
            {
                object value;
                return key != null && TryGetValue(key.ToString(), out value) ? value : null;
            }
            set { base[key.ToString()] = value; }
        }
    }
}
