// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        private ListBoxDrawItemEventHandler drawItem;

        /// <summary>Owner drawing of the list items; a handler that sets Handled paints the item itself.</summary>
        public new event ListBoxDrawItemEventHandler DrawItem
        {
            add
            {
                drawItem += value;
                DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            }
            remove { drawItem -= value; }
        }

        /// <summary>Lets a handler change the text shown for an item.</summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (drawItem != null && e.Index >= 0)
            {
                ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(e, Items[e.Index], Font);
                drawItem(this, args);
                if (args.Handled)
                    return;
            }
            base.OnDrawItem(e);
            if (e.Index >= 0)
            {
                e.DrawBackground();
                TextRenderer.DrawText(e.Graphics, GetDisplayText(Items[e.Index]), Font, e.Bounds, e.ForeColor, TextFormatFlags.Left);
            }
        }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            base.OnFormat(e);
            if (CustomDisplayText != null)
                e.Value = GetDisplayText(e.ListItem);
        }

        private string GetDisplayText(object item)
        {
            CustomDisplayTextEventArgs args = new CustomDisplayTextEventArgs(item, Convert.ToString(item));
            CustomDisplayText?.Invoke(this, args);
            return args.DisplayText;
        }
    }
}
