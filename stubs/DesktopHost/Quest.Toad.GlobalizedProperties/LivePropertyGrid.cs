// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>
    /// The host's property grid (a WinForms PropertyGrid). Each time it takes or refreshes its objects it asks a filtered
    /// object's PropertyFilter about each property, as the host's grid does (the WinForms grid still lists them all).
    /// </summary>
    public partial class LivePropertyGrid : PropertyGrid
    {
        protected override void OnSelectedObjectsChanged(EventArgs e) { base.OnSelectedObjectsChanged(e); AskFilters(); }
        public override void Refresh() { base.Refresh(); AskFilters(); }

        private void AskFilters()
        {
            foreach (var o in (SelectedObjects ?? new object[0]).OfType<FilteredObject>())
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(o, new Attribute[] { BrowsableAttribute.Yes })) o.Shows(p);
        }
    }
}
