/*
 * Collapsible splitter that tracks the two controls it divides and their host, and can lock
 * collapsing off. With collapsing disabled, it assigns ControlToHide once and expands again right
 * after any toggle that leaves it collapsed. When the host resizes, it adjusts the control that
 * isn't treated as the Fill side, so the Fill side keeps MinExtra and the other side keeps MinSize
 * where the host is big enough. Every property setter reruns the collapse test, so the properties
 * can be set in any order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.Base.Control
{
    public sealed class BaseSplitterControl : NJFLib.Controls.CollapsibleSplitter
    {
        #region private variable

        /// <summary>
        /// Control1 and Control2 are the two split sides; _controlHost contains the splitter and
        /// both sides. Its SizeChanged event drives the resize rules.
        /// </summary>
        System.Windows.Forms.Control _control1 = null;
        System.Windows.Forms.Control _control2 = null;
        System.Windows.Forms.Control _controlHost = null;
        bool _collapseEnabled = true;

        #endregion

        #region Constructors - public

        public BaseSplitterControl()
        {
            // The toggle handler enforces CollapseEnabled after each collapse or expand.
            this.SplitterStateToggled += new EventHandler(BaseSplitterControl_SplitterStateToggled);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Split control 1 
        /// </summary>
        [
            Bindable(true),
            Category("Collapsing Options"),
            DefaultValue(""),
            Description("Split control 1")
        ]
        public System.Windows.Forms.Control Control1
        {
            get { return _control1; }
            set
            {
                _control1 = value;
                testForCollapse();
            }
        }
        /// <summary>
        /// Split control 2 
        /// </summary>
        [
            Bindable(true),
            Category("Collapsing Options"),
            DefaultValue(""),
            Description("Split control 2")
        ]
        public System.Windows.Forms.Control Control2
        {
            get { return _control2; }
            set
            {
                _control2 = value;
                testForCollapse();
            }
        }
        /// <summary>
        /// Host control. It contain splitter, control1, control2.
        /// </summary>
        [
            Bindable(true),
            Category("Collapsing Options"),
            DefaultValue(""),
            Description("Host control. It contain splitter, control1, control2.")
        ]
        public System.Windows.Forms.Control ControlHost
        {
            get
            {
                return _controlHost;
            }
            set
            {
                System.Windows.Forms.Control parentControl = value;
                // Reassigning the same host doesn't add a second SizeChanged subscription; the
                // collapse test runs either way.
                if (parentControl != _controlHost)
                {
                    _controlHost = parentControl;
                    if (_controlHost != null)
                    {
                        _controlHost.SizeChanged += new EventHandler(_controlHost_SizeChanged);
                    }
                }
                testForCollapse();
            }
        }

        /// <summary>
        /// Enabled/Disabled collapse functionality 
        /// </summary>
        [
            Bindable(true),
            Category("Collapsing Options"),
            Description("Enabled/Disabled collapse functionality")
        ]
        public bool CollapseEnabled
        {
            get
            {
                return _collapseEnabled;
            }
            set
            {
                _collapseEnabled = value;
                testForCollapse();
            }
        }

        #endregion

        #region "Event after"
        /// <summary>
        /// Runs only once Control1, Control2 and the host are all set. The room available is the
        /// host size minus the splitter's own thickness. Horizontal docking (Top/Bottom) works on
        /// heights and vertical docking (Left/Right) on widths; any other Dock value changes
        /// nothing.
        /// </summary>
        void _controlHost_SizeChanged(object sender, EventArgs e)
        {
            if ((Control1 == null) || (ControlHost == null) || (Control2 == null))
            {
                return;
            }
            System.Windows.Forms.Control bottomControl = null;
            System.Windows.Forms.Control topControl = null;
            // Control1 counts as the Fill side only when it docks Fill; otherwise Control2 is
            // treated as the Fill side, whatever its own Dock.
            if (Control1.Dock == DockStyle.Fill)
            {
                topControl = Control1;
                bottomControl = Control2;
            }
            else
            {
                topControl = Control2;
                bottomControl = Control1;
            }
            if (this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
            {
                // The Fill side has shrunk below MinExtra. If the room is smaller than
                // MinSize+MinExtra, the room is split in proportion. For example, a host 300 high
                // with a 6-pixel splitter, MinSize 100 and MinExtra 200 gives 294 < 300, so the
                // other side becomes 294*100/300 = 98, using integer division. Otherwise, the
                // other side is capped at the room minus MinExtra.
                if (topControl.Height < MinExtra)
                {
                    if ((ControlHost.Height - Height) < (MinSize + MinExtra))
                    {
                        bottomControl.Height = ((ControlHost.Height - Height) * MinSize) / (MinSize + MinExtra);
                    }
                    else if (bottomControl.Height > (ControlHost.Height - Height - MinExtra))
                    {
                        bottomControl.Height = (ControlHost.Height - Height - MinExtra);
                    }
                }
                else
                {
                    // The Fill side has enough space; the other side is raised to MinSize only if
                    // the host can hold the splitter, MinSize and MinExtra together.
                    if ((ControlHost.Height >= (Height + MinSize + MinExtra)) && (bottomControl.Height < MinSize))
                    {
                        bottomControl.Height = (MinSize);
                    }
                }
            }
            else if (this.Dock == DockStyle.Right || this.Dock == DockStyle.Left)
            {
                // Same rules as the height branch, applied to widths for a vertical splitter.
                if (topControl.Width < MinExtra)
                {
                    if ((ControlHost.Width - Width) < (MinSize + MinExtra))
                    {
                        bottomControl.Width = ((ControlHost.Width - Width) * MinSize) / (MinSize + MinExtra);
                    }
                    else if (bottomControl.Width > (ControlHost.Width - Width - MinExtra))
                    {
                        bottomControl.Width = (ControlHost.Width - Width - MinExtra);
                    }
                }
                else
                {
                    if ((ControlHost.Width >= (Width + MinSize + MinExtra)) && (bottomControl.Width < MinSize))
                    {
                        bottomControl.Width = MinSize;
                    }
                }
            }
        }

        /// <summary>
        /// With collapsing disabled, a toggle into the collapsed state is undone at once.
        /// Animations are turned off before Expand and stay off afterwards.
        /// </summary>
        private void BaseSplitterControl_SplitterStateToggled(object sender, EventArgs e)
        {
            if (!CollapseEnabled && IsCollapsed)
            {
                if (UseAnimations)
                {
                    UseAnimations = false;
                }

                Expand();
            }
        }
        #endregion
        #region "Private Methods"

        private void testForCollapse()
        {
            // Runs only when collapsing is disabled, no ControlToHide is set yet and both sides
            // are known, so an existing ControlToHide is never replaced. It picks Control1 if
            // Control1 docks Fill; otherwise it picks Control2.
            if (!CollapseEnabled && (ControlToHide == null) && (Control1 != null) && (Control2 != null))
            {
                System.Windows.Forms.Control topControl = null;
                System.Windows.Forms.Control bottomControl = null;
                if (Control1.Dock == DockStyle.Fill)
                {
                    bottomControl = Control1;
                    topControl = Control2;
                }
                else
                {
                    bottomControl = Control2;
                    topControl = Control1;
                }
                ControlToHide = bottomControl;
            }
        }
        #endregion
    }
}
