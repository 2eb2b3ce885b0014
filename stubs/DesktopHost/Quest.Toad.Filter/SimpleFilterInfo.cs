// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Filter
{
    public partial class SimpleFilterInfo : FilterInfo
    {
        public string Pattern { get; set; }
        public override bool Unfiltered { get { return string.IsNullOrEmpty(Pattern) && base.Unfiltered; } }
        public override bool IncludeTrl(Quest.Toad.Trl.ITrl trl) { return trl == null || Match(trl.Name); }
        public virtual bool Match(string name)
        {
            if (string.IsNullOrEmpty(Pattern)) return true;
            return System.Text.RegularExpressions.Regex.IsMatch(name ?? string.Empty, "^" + System.Text.RegularExpressions.Regex.Escape(Pattern).Replace("%", ".*").Replace("\\*", ".*") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
