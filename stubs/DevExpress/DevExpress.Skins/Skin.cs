// Stand-in for DevExpress (not served): only the members the parts call - a skin: its named elements.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Skins
{
    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public SkinElement this[string name]
        {
            get
            {
                SkinElement element;
                if (!elements.TryGetValue(name, out element))
                {
                    element = new SkinElement(name);
                    elements[name] = element;
                }
                return element;
            }
        }

        /// <summary>A system colour as the colour it currently stands for.</summary>
        public Color TranslateColor(Color color)
        {
            return color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;
        }
    }
}
