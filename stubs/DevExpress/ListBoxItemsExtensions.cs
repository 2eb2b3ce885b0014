// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
// (In the global namespace, so every part that lists items sees it, as the real collection's own method.)
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

/// <summary>Adding an item with an image index to a list box (the WinForms list shows the text only).</summary>
public static class ListBoxItemsExtensions
{
    public static int Add(this ListBox.ObjectCollection items, object value, int imageIndex)
    {
        return items.Add(new ListBoxItem(value));
    }
}
