// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    public partial class BasePropertyViewControl
    {
        /// <summary>The place whose actions the view takes (and whose layouts it keeps); none unless set.</summary>
        public string InvocationPoint { get; set; }

        /// <summary>What the view shows for the node (its data by default).</summary>
        protected virtual object GetDataObject(ITrl trl) { return trl is BaseTrl ? ((BaseTrl)trl).Data : null; }

        /// <summary>A new, empty layout for the view.</summary>
        protected virtual PropertyUserDovCustomization CreateUserDovObject() { return new PropertyUserDovCustomization(); }

        /// <summary>Keeps the view's current row layout in the object given.</summary>
        protected virtual void SaveUserDovCustomization(PropertyUserDovCustomization customization) { }
    }
}
