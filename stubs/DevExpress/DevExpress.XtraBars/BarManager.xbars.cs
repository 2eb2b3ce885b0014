// Stand-in for DevExpress XtraBars (not served): the manager draws its bars on their dock controls, as tool strips.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        private readonly Dictionary<Bar, BarToolStrip> barStrips = new Dictionary<Bar, BarToolStrip>();
        private bool watchingBars;

        /// <summary>The designer's EndInit: the bars are set up, so they are drawn now and kept in step from then on.</summary>
        void ISupportInitialize.EndInit()
        {
            EndInit();
            WatchBars();
            ShowBars();
        }

        /// <summary>Put in a container (the designer's or the control's components): its bars are drawn once the set-up code has run.</summary>
        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                base.Site = value;
                if (value != null)
                    WatchBars();
            }
        }

        /// <summary>Raises the manager's ItemClick for an item run from a bar.</summary>
        internal void RaiseItemClick(BarItem item)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(item, null));
        }

        private void WatchBars()
        {
            if (watchingBars)
                return;
            watchingBars = true;
            Application.Idle += OnIdleShowBars;
            Disposed += (s, e) => UnwatchBars();
        }

        private void UnwatchBars()
        {
            if (!watchingBars)
                return;
            watchingBars = false;
            Application.Idle -= OnIdleShowBars;
        }

        private void OnIdleShowBars(object sender, EventArgs e)
        {
            if (Form != null && Form.IsDisposed)
            {
                UnwatchBars();
                return;
            }
            try
            {
                ShowBars();
            }
            catch (Exception ex)
            {
                // A bar that can't be drawn must not stop the application's message loop.
                UnwatchBars();
                Trace.WriteLine("BarManager: bars not drawn: " + ex);
            }
        }

        /// <summary>
        /// Draws each bar as a tool strip on the dock control of its side (the bar's stand-alone dock control, or one
        /// made on the form where the designer made none) and brings the strips in step with their items.
        /// </summary>
        internal void ShowBars()
        {
            if (Form != null && Form.InvokeRequired)
                return;
            var docks = new List<BarDockControl>();
            foreach (Bar bar in Bars.ToArray())
            {
                BarDockControl dock = DockControlOf(bar);
                if (dock == null || dock.IsDisposed || dock.InvokeRequired)
                    continue;
                BarToolStrip strip;
                if (!barStrips.TryGetValue(bar, out strip))
                {
                    strip = new BarToolStrip(bar, this);
                    barStrips.Add(bar, strip);
                }
                if (dock.Manager == null)
                    dock.Manager = this;
                if (strip.Parent != dock)
                {
                    var before = strip.Parent as BarDockControl;
                    dock.AddBar(strip);
                    if (before != null && !docks.Contains(before))
                        docks.Add(before);
                }
                strip.Sync();
                if (!docks.Contains(dock))
                    docks.Add(dock);
            }
            foreach (Bar gone in new List<Bar>(barStrips.Keys))
            {
                if (Bars.Contains(gone))
                    continue;
                BarToolStrip strip = barStrips[gone];
                barStrips.Remove(gone);
                var before = strip.Parent as BarDockControl;
                if (before != null && !docks.Contains(before))
                    docks.Add(before);
                strip.Dispose();
            }
            foreach (BarDockControl dock in docks)
                dock.FitToBars();
        }

        /// <summary>The dock control a bar is shown on: its stand-alone one, else the manager's dock control of its side.</summary>
        private BarDockControl DockControlOf(Bar bar)
        {
            if (bar.DockStyle == BarDockStyle.Standalone)
                return bar.StandaloneBarDockControl;
            DockStyle side;
            switch (bar.DockStyle)
            {
                case BarDockStyle.Left: side = DockStyle.Left; break;
                case BarDockStyle.Right: side = DockStyle.Right; break;
                case BarDockStyle.Bottom: side = DockStyle.Bottom; break;
                default: side = DockStyle.Top; break;
            }
            foreach (BarDockControl dock in DockControls)
                if (!(dock is StandaloneBarDockControl) && dock.Dock == side)
                    return dock;
            if (Form == null || Form.IsDisposed)
                return null;
            var made = new BarDockControl { Dock = side, Manager = this };
            DockControls.Add(made);
            Form.Controls.Add(made);
            made.SendToBack();
            return made;
        }
    }
}
