// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ETL
{
    /// <summary>A SELECT the ETL steps are folded into.</summary>
    public partial class ETLSqlStatement
    {
        /// <summary>One column of the select list: its expression and output name.</summary>
        public class SelectItem
        {
            public string Expression { get; set; }
            public string Name { get; set; }
        }
    }
}
