// Stand-in for the desktop host's precompiled profiling-domain regexes: each is a Regex for its domain.
using System.Text.RegularExpressions;

namespace Quest.Toad.Profiling.Domains.PreCompiledRegex
{
    public class USCompanyName : Regex
    {
        public USCompanyName() : base(@"^.+\s(Inc|Incorporated|Corp|Corporation|LLC|Ltd|Limited|Co|Company|LP|LLP)\.?$", RegexOptions.Compiled | RegexOptions.IgnoreCase) { }
    }
}
