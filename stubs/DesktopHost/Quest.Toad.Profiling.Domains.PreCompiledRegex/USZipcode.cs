// Stand-in for the desktop host's precompiled profiling-domain regexes: each is a Regex for its domain.
using System.Text.RegularExpressions;

namespace Quest.Toad.Profiling.Domains.PreCompiledRegex
{
    public class USZipcode : Regex
    {
        public USZipcode() : base(@"^\d{5}(-\d{4})?$", RegexOptions.Compiled) { }
    }
}
