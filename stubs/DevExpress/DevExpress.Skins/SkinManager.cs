// Stand-in for DevExpress Skins (not served): the skins there are (the WinForms look only).
using System.Collections.Generic;

namespace DevExpress.Skins
{
    public partial class SkinManager
    {
        private static readonly SkinManager s_default = new SkinManager();

        public static SkinManager Default { get { return s_default; } }

        public IList<SkinContainer> Skins { get; } = new List<SkinContainer> { new SkinContainer("Default") };
    }
}
