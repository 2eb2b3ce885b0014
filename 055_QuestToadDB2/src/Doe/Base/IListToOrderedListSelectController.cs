/*
 * Exposes the available and selected binding lists of a pick-and-order selector, both get-only.
 */
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.Base
{
    internal interface IListToOrderedListSelectController
    {
        IBindingList AvailableList { get; }
        IBindingList SelectedList { get; }
    }
}
