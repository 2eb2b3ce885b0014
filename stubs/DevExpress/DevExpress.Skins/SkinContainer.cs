// Stand-in for DevExpress Skins (not served): a skin that can be chosen, by name.
namespace DevExpress.Skins
{
    public partial class SkinContainer
    {
        public SkinContainer(string skinName) { SkinName = skinName; }
        public string SkinName { get; private set; }
    }
}
