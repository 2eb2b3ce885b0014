// Stand-in for the desktop host's precompiled profiling-domain regexes: each is a Regex for its domain.
using System.Text.RegularExpressions;

namespace Quest.Toad.Profiling.Domains.PreCompiledRegex
{
    public class IPAddress : Regex
    {
        public IPAddress() : base(@"^((25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(25[0-5]|2[0-4]\d|1?\d?\d)$", RegexOptions.Compiled) { }
    }
}
