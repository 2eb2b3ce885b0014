// Stand-in for DevExpress (not served): only the members the parts call - one element of a skin and its colours.
namespace DevExpress.Skins
{
    public class SkinElement
    {
        public SkinElement(string name)
        {
            ElementName = name;
            Color = new SkinColor();
        }

        public string ElementName { get; private set; }

        public SkinColor Color { get; private set; }
    }
}
