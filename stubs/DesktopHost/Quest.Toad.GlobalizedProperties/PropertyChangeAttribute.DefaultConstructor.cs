// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class PropertyChangeAttribute
    {
        /// <summary>Marks a property whose change refreshes the grid.</summary>
        public PropertyChangeAttribute() : this(true) { }
    }
}
