// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Dov
{
    public partial class BasePropertyViewControl
    {
        /// <summary>The heading fields are shown under when they have none of their own.</summary>
        public PropertyCategory DefaultCategory { get; set; }
    }
}
