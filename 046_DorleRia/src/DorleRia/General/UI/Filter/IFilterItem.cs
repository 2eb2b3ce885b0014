/*
 * Contract for one filter-list entry: image, name, checked and visible flags, and its SQLObject.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System.Drawing;

namespace DorleRia.General.UI.Filter
{
    public interface IFilterItem
    {
        Image FilterImage { get; set; }
        string FilterName { get; set; }
        bool IsItemChecked { get; set; }
        bool IsItemVisible { get; set; }
        SQLObject ObjectType { get; set; }
    }
}
