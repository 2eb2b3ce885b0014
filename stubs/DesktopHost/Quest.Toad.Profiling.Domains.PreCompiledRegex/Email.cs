// Stand-in for the desktop host's precompiled profiling-domain regexes: each is a Regex for its domain.
using System.Text.RegularExpressions;

namespace Quest.Toad.Profiling.Domains.PreCompiledRegex
{
    public class Email : Regex
    {
        public Email() : base(@"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}$", RegexOptions.Compiled) { }
    }
}
