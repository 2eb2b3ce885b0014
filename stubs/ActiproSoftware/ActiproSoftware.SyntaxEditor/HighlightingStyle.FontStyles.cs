// Stand-in for ActiproSoftware SyntaxEditor (not served): the font and lines of a highlighting style.
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class HighlightingStyle
    {
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public HighlightingStyleLineStyle StrikeOutStyle { get; set; }
        public HighlightingStyleLineStyle UnderlineStyle { get; set; }
    }
}
