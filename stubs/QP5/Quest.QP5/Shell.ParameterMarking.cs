// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public partial class Shell
    {
        /// <summary>How bind parameters are marked in the text parsed (after the name, and the escape).</summary>
        public string ParameterSuffix { get; set; }
        public string ParameterEscape { get; set; }
    }
}
