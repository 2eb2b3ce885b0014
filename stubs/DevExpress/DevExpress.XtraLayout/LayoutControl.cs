// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// A panel that places its items' controls one row each, top to bottom: the caption on the left
    /// (when shown) and the control filling the rest of the row.
    /// </summary>
    public partial class LayoutControl : Panel, ISupportInitialize, DevExpress.XtraEditors.IStyleController
    {
        private LayoutControlGroup root;

        public LayoutControl()
        {
            AutoScroll = true;
            Root = new LayoutControlGroup();
        }

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                root = value;
                if (root != null)
                    root.Owner = this;
            }
        }

        /// <summary>The child control that has the focus.</summary>
        public Control ActiveControl
        {
            get { return FindForm()?.ActiveControl; }
            set { value?.Focus(); }
        }

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public void BeginInit() { }

        public void EndInit() { PerformLayout(); }

        public void BeginUpdate() { SuspendLayout(); }

        public void EndUpdate() { ResumeLayout(true); }

        private bool placing;

        private readonly Dictionary<LayoutControlItem, Label> captions = new Dictionary<LayoutControlItem, Label>();

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (root == null || placing)
                return;
            placing = true;
            try
            {
                int y = 4;
                Place(root, ref y);
            }
            finally
            {
                placing = false;
            }
        }

        private void Place(LayoutGroup group, ref int y)
        {
            List<LayoutControlItem> items = new List<LayoutControlItem>();
            Collect(group, items);
            bool designed = items.Exists(i => !i.Size.IsEmpty);
            int maxRight = 0;
            foreach (LayoutControlItem i in items)
                maxRight = System.Math.Max(maxRight, i.Location.X + i.Size.Width);
            foreach (LayoutControlItem ci in items)
            {
                Label caption;
                captions.TryGetValue(ci, out caption);
                if (!ci.Visible)
                {
                    ci.Control.Visible = false;
                    if (caption != null) caption.Visible = false;
                    continue;
                }
                // Designed items keep their place; the ones reaching the right edge stretch with the control.
                int x = designed ? ci.Location.X + 2 : 4;
                int top = designed ? ci.Location.Y + 2 : y;
                int width = designed ? ci.Size.Width - 4 : ClientSize.Width - 8;
                if (designed && ci.Location.X + ci.Size.Width >= maxRight)
                    width = System.Math.Max(width, ClientSize.Width - x - 4);
                int height = designed && ci.Size.Height > 4 ? ci.Size.Height - 4 : (ci.Control.Height > 0 ? ci.Control.Height : 22);
                if (ci.TextVisible && !string.IsNullOrEmpty(ci.Text))
                {
                    if (caption == null)
                    {
                        caption = new Label { AutoSize = false };
                        captions[ci] = caption;
                        Controls.Add(caption);
                    }
                    int textWidth = ci.TextSize.Width > 0 ? ci.TextSize.Width : 116;
                    caption.Text = ci.Text;
                    caption.Visible = true;
                    caption.SetBounds(x, top + 3, textWidth, 18);
                    x += textWidth + 4;
                    width -= textWidth + 4;
                }
                if (ci.Control.Parent != this)
                    Controls.Add(ci.Control);
                ci.Control.Visible = true;
                ci.Control.SetBounds(x, top, System.Math.Max(40, width), height);
                y = System.Math.Max(y, top + height + 4);
            }
        }

        private static void Collect(LayoutGroup group, List<LayoutControlItem> items)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                LayoutGroup inner = item as LayoutGroup;
                if (inner != null)
                {
                    if (inner.Visible)
                        Collect(inner, items);
                    continue;
                }
                LayoutControlItem ci = item as LayoutControlItem;
                if (ci != null && ci.Control != null)
                    items.Add(ci);
            }
        }
    }
}
