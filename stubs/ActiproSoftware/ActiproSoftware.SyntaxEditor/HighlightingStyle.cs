// Stand-in for ActiproSoftware SyntaxEditor (not served): colours and lines a span of text is drawn with.
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class HighlightingStyle
    {
        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
        {
            Key = key;
            Name = name;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }
}
