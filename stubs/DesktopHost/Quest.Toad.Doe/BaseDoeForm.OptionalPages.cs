// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>
        /// Shows or hides an optional page (made when first shown); keeps the new setting in the
        /// field given and returns the earlier one.
        /// </summary>
        protected bool? ShowOrHidePage<T>(bool? value, string title, object tag, ref bool? showField, ref T page) where T : DoePageControl, new()
        {
            bool? original = showField;
            showField = value;
            if (value == true)
            {
                if (page == null)
                {
                    page = new T();
                    if (!string.IsNullOrEmpty(title)) page.Text = title;
                }
                if (!Pages.Contains(page)) Pages.Add(page);
            }
            else if (page != null && Pages.Contains(page))
            {
                Pages.Remove(page);
            }
            return original;
        }
    }
}
