// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Dov
{
    public partial class PropertyFieldCollection
    {
        /// <summary>Adds a field under a heading; the other names its value may come under are not kept here.</summary>
        public void Add(string fieldName, PropertyCategory category, string[] alternativeNames) { Add(fieldName, category); }
    }
}
