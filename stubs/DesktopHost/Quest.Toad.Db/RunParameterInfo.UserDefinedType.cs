// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class RunParameterInfo
    {
        /// <summary>The schema-qualified name of the parameter's user-defined type (empty for a built-in type).</summary>
        public string UserDefinedTypeName { get; set; }
    }
}
