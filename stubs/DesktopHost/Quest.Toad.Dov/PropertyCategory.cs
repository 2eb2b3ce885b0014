// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Dov
{
    /// <summary>A group heading of a property view.</summary>
    public partial class PropertyCategory
    {
        public PropertyCategory(string caption) { Caption = caption; }
        public string Caption { get; private set; }
    }
}
