// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.CodeInsight
{
    public partial class IncludeInsight
    {
        /// <summary>An include of the objects of a type, with how it is looked up and joined to the others.</summary>
        public IncludeInsight(string name, IncludeTypeEnum type, bool quoted, bool systemObjects, bool publicObjects, bool recursive,
            IncludeCombine combine, bool distinct, string condition)
        {
            Name = name;
            Type = type;
            Quoted = quoted;
            SystemObjects = systemObjects;
            PublicObjects = publicObjects;
            Recursive = recursive;
            Combine = combine;
            Distinct = distinct;
            Condition = condition;
        }

        public bool Quoted { get; set; }
        public bool SystemObjects { get; set; }
        public bool PublicObjects { get; set; }
        public bool Recursive { get; set; }
        public IncludeCombine Combine { get; set; }
        public bool Distinct { get; set; }
        public string Condition { get; set; }
    }
}
