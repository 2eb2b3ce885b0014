// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>Adds an accepted row of three values.</summary>
        public FastRow AddRowAccepted(object value1, object value2, object value3) { return AddRowAccepted(new[] { value1, value2, value3 }); }
    }
}
