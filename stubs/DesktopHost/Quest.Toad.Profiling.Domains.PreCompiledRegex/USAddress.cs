// Stand-in for the desktop host's precompiled profiling-domain regexes: each is a Regex for its domain.
using System.Text.RegularExpressions;

namespace Quest.Toad.Profiling.Domains.PreCompiledRegex
{
    public class USAddress : Regex
    {
        public USAddress() : base(@"^\d+\s+[A-Za-z0-9.\s]+\s(St|Street|Ave|Avenue|Rd|Road|Blvd|Boulevard|Dr|Drive|Ln|Lane|Way|Ct|Court|Pl|Place)\.?(\s.*)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase) { }
    }
}
