// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    /// <summary>A row condition in DataColumn expression syntax (e.g. "OWNER = 'SCOTT' AND NAME LIKE 'A%'").</summary>
    public partial class FastViewExpression
    {
        public FastViewExpression(string expression) { Expression = expression; }

        public string Expression { get; }
    }
}
