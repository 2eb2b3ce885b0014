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
            foreach (BaseLayoutItem item in group.Items)
            {
                LayoutGroup inner = item as LayoutGroup;
                if (inner != null)
                {
                    inner.Owner = this;
                    if (inner.Visible)
                        Place(inner, ref y);
                    continue;
                }
                LayoutControlItem ci = item as LayoutControlItem;
                if (ci == null || ci.Control == null)
                    continue;
                Label caption;
                captions.TryGetValue(ci, out caption);
                if (!ci.Visible)
                {
                    ci.Control.Visible = false;
                    if (caption != null) caption.Visible = false;
                    continue;
                }
                int left = 4;
                if (ci.TextVisible && !string.IsNullOrEmpty(ci.Text))
                {
                    if (caption == null)
                    {
                        caption = new Label { AutoSize = false };
                        captions[ci] = caption;
                        Controls.Add(caption);
                    }
                    caption.Text = ci.Text;
                    caption.Visible = true;
                    caption.SetBounds(4, y + 3, 120, 18);
                    left = 128;
                }
                if (ci.Control.Parent != this)
                    Controls.Add(ci.Control);
                int height = ci.Control.Height > 0 ? ci.Control.Height : 22;
                ci.Control.SetBounds(left, y, System.Math.Max(40, ClientSize.Width - left - 8), height);
                y += height + 4;
            }
        }
    }
}
