// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>Which dependencies a map loads: objects depending on the dropped ones, those they reference, and how deep.</summary>
    public class ReferenceFilter
    {
        public bool IncludeDependent { get; set; } = true;
        public bool IncludeReferenced { get; set; } = true;
        public bool MultipleLevels { get; set; }
    }
}
