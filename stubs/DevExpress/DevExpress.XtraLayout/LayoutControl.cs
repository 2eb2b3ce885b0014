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
                List<LayoutControlItem> items = new List<LayoutControlItem>();
                Collect(root, items);
                int y = 4;
                if (items.Exists(i => !i.Size.IsEmpty))
                    Arrange(root, 0, 0, System.Math.Max(0, ClientSize.Width - 2 - Right(root)), true, true);
                else
                    foreach (LayoutControlItem ci in items)
                        Place(ci, 4, y, ClientSize.Width - 8, ci.Control.Height > 0 ? ci.Control.Height : 22, ref y);
            }
            finally
            {
                placing = false;
            }
        }

        private readonly Dictionary<LayoutGroup, GroupBox> boxes = new Dictionary<LayoutGroup, GroupBox>();

        /// <summary>
        /// Places a designed group's items where the designer put them, relative to the group (an inner group with
        /// borders is a captioned box, its items inside). The rows only hidden items hold are left out, so what lies
        /// below moves up; the items reaching the group's right edge grow by extra. Returns the height of the rows shown.
        /// </summary>
        private int Arrange(LayoutGroup group, int left, int top, int extra, bool shown, bool apply)
        {
            int right = Right(group), bottom = 0;
            foreach (BaseLayoutItem item in group.Items)
                bottom = System.Math.Max(bottom, item.Location.Y + item.Size.Height);
            bool[] held = new bool[bottom];
            Dictionary<BaseLayoutItem, int> heights = new Dictionary<BaseLayoutItem, int>();
            foreach (BaseLayoutItem item in group.Items)
            {
                LayoutGroup inner = item as LayoutGroup;
                int height = !shown || !item.Visible ? 0 : inner == null ? item.Size.Height : Arrange(inner, 0, 0, 0, true, false) + Inset(inner).Vertical;
                heights[item] = height;
                for (int r = item.Location.Y; r < item.Location.Y + height && r < bottom; r++)
                    held[r] = true;
            }
            if (apply)
                foreach (BaseLayoutItem item in group.Items)
                {
                    bool visible = shown && item.Visible;
                    int x = left + item.Location.X, y = top, grow = item.Location.X + item.Size.Width >= right ? extra : 0;
                    for (int r = 0; r < item.Location.Y && r < bottom; r++)
                        if (held[r]) y++;
                    LayoutGroup inner = item as LayoutGroup;
                    LayoutControlItem ci = item as LayoutControlItem;
                    if (inner != null)
                    {
                        Padding inset = Inset(inner);
                        GroupBox box;
                        if (!boxes.TryGetValue(inner, out box) && inset.Vertical > 0)
                        {
                            boxes[inner] = box = new GroupBox();
                            Controls.Add(box);
                        }
                        if (box != null)
                        {
                            box.Text = inner.TextVisible ? inner.Text : string.Empty;
                            box.Visible = visible;
                            box.SetBounds(x + 2, y + 2, item.Size.Width + grow - 4, heights[item] - 4);
                        }
                        Arrange(inner, x + inset.Left, y + inset.Top, grow, visible, true);
                        box?.SendToBack(); // behind its items, also those added since
                    }
                    else if (ci != null && ci.Control != null)
                        Place(ci, x + 2, y + 2, item.Size.Width + grow - 4, item.Size.Height > 4 ? item.Size.Height - 4 : (ci.Control.Height > 0 ? ci.Control.Height : 22), ref y, visible);
                }
            return System.Array.FindAll(held, h => h).Length;
        }

        /// <summary>Where an inner group's items start within it: below its caption, inside its border (none without borders).</summary>
        private Padding Inset(LayoutGroup group)
        {
            return group != root && group.GroupBordersVisible ? new Padding(12, 31, 12, 11) : Padding.Empty;
        }

        private static int Right(LayoutGroup group)
        {
            int right = 0;
            foreach (BaseLayoutItem item in group.Items)
                right = System.Math.Max(right, item.Location.X + item.Size.Width);
            return right;
        }

        /// <summary>Places an item's control (and its caption on the left, when shown), or hides them.</summary>
        private void Place(LayoutControlItem ci, int x, int top, int width, int height, ref int y, bool visible = true)
        {
            Label caption;
            captions.TryGetValue(ci, out caption);
            if (!visible || !ci.Visible)
            {
                ci.Control.Visible = false;
                if (caption != null) caption.Visible = false;
                return;
            }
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
            ci.Control.BringToFront(); // above the group boxes, also when its group is shown again
            y = System.Math.Max(y, top + height + 4);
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
