// Stand-in for the desktop host's precompiled profiling-domain regexes: each is a Regex for its domain.
using System.Text.RegularExpressions;

namespace Quest.Toad.Profiling.Domains.PreCompiledRegex
{
    public class URL : Regex
    {
        public URL() : base(@"^(https?|ftp)://[^\s/$.?#].[^\s]*$", RegexOptions.Compiled | RegexOptions.IgnoreCase) { }
    }
}
