// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class DropEditForm
    {
        /// <summary>Adds an object to the list of the dialog and returns its entry (its options shown when selected).</summary>
        protected DropListItem CreateDropListItem(ITrl trl)
        {
            var item = new DropListItem(trl);
            if (trl != null && !Objects.Contains(trl)) Objects.Add(trl);
            imageListBoxControl.Items.Add(item);
            return item;
        }
    }
}
