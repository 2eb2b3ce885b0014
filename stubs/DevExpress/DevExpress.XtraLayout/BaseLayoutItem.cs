// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>An item of a layout: a caption, a place, and whether it shows.</summary>
    public abstract partial class BaseLayoutItem : Component, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Utils.Padding Padding { get; set; }
        public bool AllowHotTrack { get; set; }
        public string CustomizationFormText { get; set; }
        public LayoutGroup Parent { get; internal set; }

        private LayoutVisibility visibility = LayoutVisibility.Always;

        public LayoutVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                OnVisibilityChanged();
            }
        }

        public bool Visible => visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime;

        protected virtual void OnVisibilityChanged()
        {
            Parent?.Owner?.PerformLayout();
        }
    }
}
