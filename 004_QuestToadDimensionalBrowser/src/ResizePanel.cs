/*
 * Lets a panel be moved and resized with the mouse by watching the application's message queue
 * instead of relying on the panel's own mouse events. GlobalMouseHandler is registered as an
 * application message filter. For each mouse message it checks that the panel is visible, has a
 * parent and is not behind a modal form, and that the panel is either dragging or is the
 * front-most ResizePanel under the cursor; it then raises events carrying screen coordinates.
 * ResizePanel subscribes to those events: mouse down picks the edge, corner or body under the
 * cursor and starts a drag, each move passes the screen-pixel change to HandleMouseMove, and mouse
 * up ends the drag. The filter is registered only while move, resize or global mouse events are
 * enabled, and Dispose unhooks it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// Turns the thread's raw mouse messages into events for one panel, so the panel still sees
    /// moves and button releases while the cursor is over its child windows or has left its bounds
    /// during a drag.
    /// </summary>
    public class GlobalMouseHandler : IMessageFilter
    {
        protected const int WM_MOUSEMOVE = 0x0200;
        protected const int WM_MOUSELEAVE = 0x2A3;
        protected const int WM_MOUSELDOWN = 0x0201;
        protected const int WM_MOUSELUP = 0x0202;
        protected const int WM_MOUSEHOVER = 0x2A1;

        public event MouseEvent OnMouseMoved;
        public event MouseLeaveEvent OnMouseLeave;
        public event MouseEvent OnMouseDown;
        public event MouseEvent OnMouseUp;
        public event MouseEvent OnMouseHover;
        /// <summary>
        /// Last screen position reported through OnMouseMoved, so a WM_MOUSEMOVE at an unchanged
        /// position raises no event.
        /// </summary>
        protected Point mLastLoc;
        /// <summary>
        /// Set on a left-button down that passed the filter and cleared on up, so a release that
        /// never reached the filter can be detected from the live button state.
        /// </summary>
        protected bool isMouseLDown;
        /// <summary>
        /// Guards StartListen so the filter is added to the application only once, however many
        /// property setters ask for it.
        /// </summary>
        protected bool isListening;
        /// <summary>
        /// The panel whose visibility, parent and z-order decide whether a message is forwarded; it
        /// is set to null on disposal.
        /// </summary>
        public Control parentControl;

        public GlobalMouseHandler(Control cntrl)
        {
            parentControl = cntrl;
            isListening = false;
        }

        public void StartListen()
        {
            if (!isListening)
            {
                // From here on PreFilterMessage sees every message dispatched on the application's
                // UI thread, not just those for this panel.
                Application.AddMessageFilter(this);
                isListening = true;
            }
        }
        public void StopListen()
        {
        
            // Called on every setter change that turns all listening flags off, and again from
            // disposal.
            Application.RemoveMessageFilter(this); 
            isListening = false;
        }
        /// <summary>
        // Is a different form modal and on top?
        /// </summary>
        /// <param name="cntrl"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool OtherFormOnTop(Control cntrl, Point pos)
        {
            // Any open form other than the one hosting the control that is shown modally counts,
            // so mouse handling pauses while a dialog is up.
            var otherFormOnTop = false;
            foreach (Form frm in Application.OpenForms)
                if (frm != cntrl.TopLevelControl && frm.Modal)
                    otherFormOnTop = true;
            return otherFormOnTop;
        }
        /// <summary>
        // Find control near that the mouses position that has highest Control Index (The control that will appear on top)
        // Recursive - goes threw all children calling this function.
        /// </summary>
        /// <param name="cntrl"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public Control GetTopControlAtPosition(Control cntrl, Point pos)
        {
            // Keyed by the child's z-order index, so the first entry is the front-most candidate:
            // WinForms gives index 0 to the child drawn on top. Keys cannot collide because each
            // child has its own index.
            var controlsWithMousePos = new SortedDictionary<int, Control>();

            if (cntrl == null)
                return null;
            //Find all children with point contained
            foreach (Control ctrl in cntrl.Controls)
            {
                // Only ResizePanel children are candidates; other controls under the cursor are
                // ignored and do not block a panel behind them.
                if (ctrl is ResizePanel)
                {
                    var rctrl = (ResizePanel)ctrl;
                    // The screen point is converted into the child's own client coordinates before
                    // the hit test.
                    if (rctrl.ClientRectangle.Contains(rctrl.PointToClient(pos)))
                        controlsWithMousePos.Add(cntrl.Controls.GetChildIndex(rctrl),rctrl);
                }
            }
            //recurse into those children
            if (controlsWithMousePos.Count > 0)
            {
                // Descends into the front-most hit and returns the deepest ResizePanel under the
                // cursor. For example, if panels A (index 0) and B (index 1) both contain the
                // cursor and A has no hit children, A is returned.
                var topCtrl = GetTopControlAtPosition(controlsWithMousePos.First().Value, pos);
                if (topCtrl == null)
                    return controlsWithMousePos.First().Value;
                return topCtrl;
            }
            // Null means no ResizePanel child of this control contains the point.
            return null;
        }
        public bool PreFilterMessage(ref Message m)
        {
            var cntrl = this.parentControl;
            // Messages are ignored while the panel is hidden, has no parent to search in, or a
            // modal form is open.
            if (cntrl.Visible && !OtherFormOnTop(cntrl,Cursor.Position) && this.parentControl.Parent != null)
            {
                // If the left button is no longer down but a down was recorded, a synthetic up is
                // raised first so the panel ends its drag.
                if (this.isMouseLDown && Control.MouseButtons != MouseButtons.Left)
                {
                    //In case we missed a mouse up event for some reason - acts as a corrective
                    isMouseLDown = false;
                    if (OnMouseUp != null)
                    {
                        var e = new MouseEventArgs(Control.MouseButtons, 1, Cursor.Position.X, Cursor.Position.Y, 0);
                        OnMouseUp(e);
                    }
                }
                // The search starts at the panel's parent, so the panel is compared against its
                // siblings and their nested ResizePanels.
                var topCtrl = GetTopControlAtPosition(parentControl.Parent, Cursor.Position);
                // A panel that is dragging gets every message even when the cursor is outside it
                // or over another panel. Otherwise the panel must be the front-most hit and the
                // cursor must be inside its client area. The cast requires parentControl to be a
                // ResizePanel.
                if (((ResizePanel)parentControl).IsDragging || (topCtrl == parentControl && topCtrl.ClientRectangle.Contains(topCtrl.PointToClient(Cursor.Position))))
                {
                    if (m.Msg == WM_MOUSEMOVE)
                    {
                        // Several WM_MOUSEMOVE messages can arrive for one position, for example
                        // from different windows under the cursor; only a real position change is
                        // forwarded.
                        if (mLastLoc != Cursor.Position)
                        {
                            mLastLoc = Cursor.Position;
                            if (OnMouseMoved != null)
                            {
                                // Coordinates are screen coordinates from Cursor.Position, not
                                // client coordinates, and the button comes from the live button
                                // state. ResizePanel computes its drag deltas in screen pixels.
                                var e = new MouseEventArgs(Control.MouseButtons, 1, Cursor.Position.X, Cursor.Position.Y, 0);
                                OnMouseMoved(e);
                            }
                        }
                    }
                    else if (m.Msg == WM_MOUSELDOWN)
                    {
                        // Recorded so a release that this filter never sees can still be corrected
                        // at the top of this method.
                        isMouseLDown = true;
                        if (OnMouseDown != null)
                        {
                            var e = new MouseEventArgs(Control.MouseButtons, 1, Cursor.Position.X, Cursor.Position.Y, 0);
                            OnMouseDown(e);
                        }
                    }
                    else if (m.Msg == WM_MOUSELUP)
                    {
                        isMouseLDown = false;
                        if (OnMouseUp != null)
                        {
                            var e = new MouseEventArgs(Control.MouseButtons, 1, Cursor.Position.X, Cursor.Position.Y, 0);
                            OnMouseUp(e);
                        }
                    }
                    else if (m.Msg == WM_MOUSEHOVER)
                    {
                        if (OnMouseHover != null)
                        {
                            var e = new MouseEventArgs(Control.MouseButtons, 1, Cursor.Position.X, Cursor.Position.Y, 0);
                            OnMouseHover(e);
                        }
                    }
                }
                else if (m.Msg == WM_MOUSELEAVE)
                {
                    if (OnMouseLeave != null)
                    {
                        OnMouseLeave(new EventArgs());
                    }
                }
            }
            // Returning false never consumes the message, so normal dispatch to the target window
            // still happens.
            return false;
        }
    }

    /// <summary>
    /// A panel that can be dragged by its body and resized from chosen edges and corners, with
    /// selection and hover states that switch its background colour.
    /// </summary>
    public class ResizePanel : Panel
    {
        #region Private Methods

        /// <summary>
        /// Windows message that turns a window's repainting off (wParam 0) or back on (wParam 1).
        /// </summary>
        private const int WM_SETREDRAW = 0x0B;
        private bool _doubledBuffer;
        #endregion


        //Windows API Stuff

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
    
        /// <summary>
        /// Stops the parent from repainting while a panel moves, so the several Left, Top and Size
        /// changes of one step do not each cause a redraw.
        /// </summary>
        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, new IntPtr(0), IntPtr.Zero);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW,new IntPtr(1), IntPtr.Zero);
            // Repainting is only re-enabled by the message; Refresh forces the pending repaint of
            // the parent and its children.
            parent.Refresh();
        }

        public bool DoubledBuffer
        {
            get => _doubledBuffer;
            set
            {
                _doubledBuffer = value;
                // Applies the style at once, so the flag and the control style stay in step.
                SetStyle(ControlStyles.DoubleBuffer, _doubledBuffer);
            }
        }   

        #region Constants
        // Control Area to look for resize cursor
        protected const int cBorder = 6;
        #endregion

        #region Private Variables

        //Drag
        protected bool mDragging = false;
        /// <summary>
        /// Screen position of the last handled drag point; each move step is measured from it and
        /// it is then moved to the new position.
        /// </summary>
        protected Point mDragPos;
        protected Point mMousePos;
        /// <summary>
        /// Which edge, corner or the body was grabbed on mouse down; it stays fixed for the whole
        /// drag.
        /// </summary>
        protected DragType mDragLocation;

        //Listening Classes
        protected GlobalMouseHandler msgFilter;

        //Resize and Move
        protected bool mAllowResize = false;
        protected bool mAllowMove = false;
        /// <summary>
        /// Passed to Rectangle.Inflate, which grows each side by the amount. The default of 10 lets
        /// the top-left corner go 10 pixels beyond the parent's left and right sides.
        /// </summary>
        protected int mParentRecInflateX = 10;
        /// <summary>
        /// The default of -10 shrinks the allowed area by 10 pixels at the top and the bottom, so a
        /// moved panel's top stays at least 10 pixels below the parent's top.
        /// </summary>
        protected int mParentRecInflateY = -10;
        protected int mParentRecPadding = -1;

        protected bool mEnableGlobalMouseEvents = false;

        //Colors
        protected System.Drawing.Color mBackGroundColorSelected = Color.LightGray;
        protected System.Drawing.Color mBackGroundColorDefault = Color.Transparent;
        protected System.Drawing.Color mBackGroundColorHover = Color.LightGray;

        //Selected/Hover Vars
        private bool mSelected = false;
        private bool mHover = false;

        protected bool mAllowResizeTop = false;
        protected bool mAllowResizeLeft = false;
        protected bool mAllowResizeRight = false;
        protected bool mAllowResizeBottom = false;
        /// <summary>
        /// The bottom-right corner has its own flag and does not need the bottom and right edge
        /// flags, unlike the other three corners.
        /// </summary>
        protected bool mAllowResizeBottmRH = false;



        #endregion

        #region Initialise

        public ResizePanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The handler is created here but starts listening only once a move, resize or global
            // mouse flag is set.
            msgFilter = new GlobalMouseHandler(this);
            msgFilter.OnMouseMoved += new MouseEvent(this.OnGlobalMouseMove);
            msgFilter.OnMouseDown += new MouseEvent(this.OnGlobalMouseDown);
            msgFilter.OnMouseUp += new MouseEvent(this.OnGlobalMouseUp);
            msgFilter.OnMouseLeave += new MouseLeaveEvent(this.OnGlobalMouseLeave);
            msgFilter.OnMouseHover += new MouseEvent(this.OnGlobalMouseHover);
            OnDebugLogEvent = null;
        
            // HandleMouseMove stops shrinking once the size reaches this minimum, so a panel
            // cannot be dragged down to nothing.
            this.MinimumSize = new Size(10, 10);
            OnSelectedChanged = null;
            OnHoverChanged = null;
        }

        #endregion

        #region Clean up any resources being used.
        private void UnsubscribeEvents()
        {
            try
            {
                // Removing a new delegate works because delegates compare equal when their target
                // and method match.
                msgFilter.OnMouseMoved -= new MouseEvent(this.OnGlobalMouseMove);
                msgFilter.OnMouseDown -= new MouseEvent(this.OnGlobalMouseDown);
                msgFilter.OnMouseUp -= new MouseEvent(this.OnGlobalMouseUp);
                msgFilter.OnMouseLeave -= new MouseLeaveEvent(this.OnGlobalMouseLeave);
                msgFilter.OnMouseHover -= new MouseEvent(this.OnGlobalMouseHover);
                msgFilter.StopListen();
                // After this, a later call hits the null msgFilter and the exception is swallowed
                // by the empty catch, so calling this twice has no visible effect.
                msgFilter.parentControl = null;
                msgFilter = null;
            }
            catch (Exception) { }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the message filter, which the application would otherwise go on calling
                // after the panel is gone.
                UnsubscribeEvents();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            
        }
        #endregion

        #region Delegates For Control Events
        //Used to fire events on the Hosting Control
        public EVOnSelectedChange OnSelectedChanged { get; set; }
        public EVOnHoverChange OnHoverChanged { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// The colour that the Selected and Hovered setters write to; a subclass can override it to
        /// colour something other than BackColor.
        /// </summary>
        protected virtual Color ControlBackColor { get => this.BackColor; set => this.BackColor = value; }

        public virtual Color BackGroundColorDefault
        {
            get
            {
                // Color.Empty means no colour was chosen, so the getter falls back to the current
                // back colour.
                if (mBackGroundColorDefault == Color.Empty)
                    return ControlBackColor;

                return mBackGroundColorDefault;
            }
            set
            {
                mBackGroundColorDefault = value;
            }
        }
        public virtual Color BackGroundColorSelected
        {
            get
            {
                if (mBackGroundColorSelected == Color.Empty)
                    return ControlBackColor;

                return mBackGroundColorSelected;
            }
            set
            {
                mBackGroundColorSelected = value;
            }
        }
        public virtual Color BackGroundColorHover
        {
            get
            {
                if (mBackGroundColorHover == Color.Empty)
                    return ControlBackColor;

                return mBackGroundColorHover;
            }
            set
            {
                mBackGroundColorHover = value;
            }
        }
        public bool Selected
        {
            get
            {
                return mSelected;
            }
            set
            {
                // Setting the same value again does nothing and raises no event.
                if (value != mSelected)
                {
                    mSelected = value;
                    if (value)
                    {
                        // The setters read the backing fields directly, not the getters with the
                        // Color.Empty fallback. Selection takes precedence, and on deselect the
                        // hover colour is restored if the cursor is still over the panel.
                        ControlBackColor = mBackGroundColorSelected;
                    }
                    else
                    {
                        if (this.Hovered)
                            ControlBackColor = mBackGroundColorHover;
                        else
                            ControlBackColor = mBackGroundColorDefault;
                    }

                    if (OnSelectedChanged != null)
                        OnSelectedChanged(this, value);
                    this.Invalidate();
                }
            }
        }
        public bool Hovered
        {
            get
            {
                return mHover;
            }
            set
            {
                if (value != mHover)
                {
                    mHover = value;
                    // A selected panel keeps its selected colour while hover changes; the hover
                    // event is still raised.
                    if (this.Selected)
                        ControlBackColor = mBackGroundColorSelected;
                    else
                    {
                        if (value)
                            ControlBackColor = mBackGroundColorHover;
                        else
                            ControlBackColor = mBackGroundColorDefault;
                    }
                    if (OnHoverChanged != null)
                        OnHoverChanged(this, value);
                    this.Invalidate();
                }
            }
        }
        #region Mouse Over Edge Properties
        /// <summary>
        /// Read by GlobalMouseHandler so that a dragged panel keeps receiving messages after the
        /// cursor leaves it.
        /// </summary>
        public bool IsDragging
        {
            get
            {
                return mDragging;
            }
        }
        /// <summary>
        /// Cursor to display - this will only get necessary values.
        /// </summary>
        protected Cursor GetCursor
        {
            get
            {
                // The cursor only changes when no button or just the left one is down. Corners are
                // tested before edges, so on a corner both edge tests may hold but the diagonal
                // cursor wins.
                Cursor c = System.Windows.Forms.Cursors.Default;
                if (MouseButtons == MouseButtons.None || MouseButtons == MouseButtons.Left)
                {
                    if (IsOverBottomRHCorner || IsOverTopLHCorner)
                        c = System.Windows.Forms.Cursors.SizeNWSE;
                    else if (IsOverTopRHCorner || IsOverBottomLHCorner)
                        c = System.Windows.Forms.Cursors.SizeNESW;
                    else if (IsOverTopEdge || IsOverBottomEdge)
                        c = System.Windows.Forms.Cursors.SizeNS;
                    else if (IsOverLeftEdge || IsOverRightEdge)
                        c = System.Windows.Forms.Cursors.SizeWE;
                }
                return c;
            }
        }
        #endregion

        private void UpdateMouseMessageListener()
        {
            // The message filter runs while any of the three features is on and is removed when
            // all are off. The AllowMove and EnableGlobalMouseEvents setters repeat this test
            // inline.
            if (this.AllowResize || this.AllowMove || this.EnableGlobalMouseEvents)
                msgFilter.StartListen();
            else
                msgFilter.StopListen();
        }

        public bool AllowResizeBottomRH { get => mAllowResizeBottmRH; set { mAllowResizeBottmRH = value; UpdateMouseMessageListener(); } }
        public bool AllowResizeBottom { get => mAllowResizeBottom; set { mAllowResizeBottom = value; UpdateMouseMessageListener(); } }
        public bool AllowResizeRight { get => mAllowResizeRight; set { mAllowResizeRight = value; UpdateMouseMessageListener(); } }
        public bool AllowResizeTop { get => mAllowResizeTop; set { mAllowResizeTop = value; UpdateMouseMessageListener(); } }
        public bool AllowResizeLeft { get => mAllowResizeLeft; set { mAllowResizeLeft = value; UpdateMouseMessageListener(); } }

        /// <summary>
        /// True when any single edge or corner flag is set, including the bottom-right corner flag
        /// alone.
        /// </summary>
        public bool AllowResize { get => AllowResizeBottomRH || mAllowResizeTop || mAllowResizeLeft || mAllowResizeRight || mAllowResizeBottom; }

        /// <summary>
        /// This value will determine how far out of the parent you can drag and or resize.
        /// Offsets will align with other edges.
        /// Eg. -ive move to top/left +ive move to bottom/right
        /// </summary>
        public int ParentRecPadding { get => mParentRecPadding; set => mParentRecPadding = value; }

        /// <summary>
        /// This value will determine how far out of the parent along the x axis you can resize.
        /// Offsets will align with other edges.
        /// Eg. -ive move to top/left +ive move to bottom/right
        /// </summary>
        public int ParentRecInflateX { get => mParentRecInflateX; set => mParentRecInflateX = value; }

        /// <summary>
        /// This value will determine how far out of the parent along the Y axis you can resize.
        /// Offsets will align with other edges.
        /// Eg. -ive move to top/left +ive move to bottom/right
        /// </summary>
        public int ParentRecInflateY { get => mParentRecInflateY; set => mParentRecInflateY = value; }

        public bool EnableGlobalMouseEvents
        {
            get { return mEnableGlobalMouseEvents; }
            set
            {
                mEnableGlobalMouseEvents = value;
                // Mouse events are forwarded while this is set even when neither moving nor
                // resizing is allowed.
                if (value || AllowResize || AllowMove)
                    msgFilter.StartListen();
                else
                    msgFilter.StopListen();
            }
        }

        public bool AllowMove { get => mAllowMove; set { mAllowMove = value; if (value || AllowResize || EnableGlobalMouseEvents) msgFilter.StartListen(); else msgFilter.StopListen(); } }
        #endregion

        //Logging
        public LogEvent OnDebugLogEvent { get; set; }

        #region Virtual Properties To enable Descendants to redfine
        /// <summary>
        /// The area used for edge tests and for a child's bounds checks; subclasses can narrow it,
        /// for example to exclude a border.
        /// </summary>
        protected virtual System.Drawing.Rectangle GetControlRectangle => this.ClientRectangle;
        /// <summary>
        /// The edge tests use client coordinates and a band of cBorder (6) pixels. For example, on
        /// a 200-wide panel with right resizing on, a cursor at client X 195 gives 200 - 195 = 5,
        /// which is within the band.
        /// </summary>
        protected virtual bool IsOverTopEdge => (PointToClient(Cursor.Position).Y <= cBorder) && mAllowResizeTop;
        protected virtual bool IsOverLeftEdge => (PointToClient(Cursor.Position).X <= cBorder) && mAllowResizeLeft;
        protected virtual bool IsOverBottomEdge { get { var pos = PointToClient(Cursor.Position); return ((GetControlRectangle.Height - pos.Y) <= cBorder) && mAllowResizeBottom; } }
        protected virtual bool IsOverRightEdge { get { Point pos = PointToClient(Cursor.Position); return ((GetControlRectangle.Width - pos.X) <= cBorder) && mAllowResizeRight; } }
        /// <summary>
        /// Of the corners, only the bottom-right one is included here; the other corners are
        /// covered by the edge tests they overlap.
        /// </summary>
        protected virtual bool IsCursorOverEdge { get => IsOverRightEdge || IsOverBottomEdge || IsOverTopEdge || IsOverLeftEdge || IsOverBottomRHCorner; }
        /// <summary>
        /// A corner needs both of its edge flags, so for example the top-right corner resizes only
        /// when both top and right resizing are allowed.
        /// </summary>
        protected virtual bool IsOverTopRHCorner { get { Point pos = PointToClient(Cursor.Position); return (pos.X >= GetControlRectangle.Width - cBorder) && (pos.Y <= cBorder) && mAllowResizeRight && mAllowResizeTop; } }
        protected virtual bool IsOverBottomLHCorner { get { Point pos = PointToClient(Cursor.Position); return (pos.X <= cBorder) && (pos.Y >= GetControlRectangle.Height - cBorder) && mAllowResizeBottom && mAllowResizeLeft; } }
        protected virtual bool IsOverTopLHCorner { get { Point pos = PointToClient(Cursor.Position); return (pos.X <= cBorder) && (pos.Y <= cBorder) && mAllowResizeTop && mAllowResizeLeft; } }
        protected virtual bool IsOverBottomRHCorner { get { Point pos = PointToClient(Cursor.Position); return (pos.X >= GetControlRectangle.Width - cBorder) && (pos.Y >= GetControlRectangle.Height - cBorder) && this.AllowResizeBottomRH; } }
        #endregion

        protected void LogIt(string s)
        {
            if (OnDebugLogEvent != null)
                OnDebugLogEvent(s);
        }

        #region Keep X/Y in scope while dragging and resizing so the controls can't escape in the left top region
        /* 
        *  This region contains functions that should keep x/y in scope while dragging and resizing.
        *  They should work, im not mathematically sure this is 100%  accurate.
        *  Certain values can escape.
        */

        /// <summary>
        /// Returns True if the X/Y and W/H are in bounds of parent (Move)
        /// </summary>
        /// <param name="xD"></param>
        /// <param name="yD"></param>
        /// <returns></returns>
        protected bool IsTopCornerInBoundsOfParent(int xD, int yD)
        {
            // Docked panels are positioned by their parent's layout, so any move is accepted.
            if (this.Dock == DockStyle.None)
            {
                // As a side effect, a panel sitting at Top 0 is pushed down by the vertical inset
                // (10 with the defaults) before the test, since it would otherwise lie outside the
                // shrunk area and could never move.
                if (Top == 0)
                    Top += Math.Abs(mParentRecInflateY);

                // Only the new top-left corner is tested. With a 400x300 parent and the default
                // insets the allowed area runs from X -10 up to (not including) 410 and from Y 10
                // up to 290.
                Point p = new Point(this.Left + xD, this.Top + yD);
                Rectangle r = this.Parent.ClientRectangle;
                if (this.Parent is ResizePanel)
                    r = ((ResizePanel)this.Parent).GetControlRectangle;

                r.Inflate(mParentRecInflateX, mParentRecInflateY);
                return r.Contains(p);
            }
            else
                return true;
        }

        /// <summary>
        /// Returns True if the X/Y and W/H are in bounds of parent (Move)
        /// </summary>
        /// <returns></returns>
        protected bool IsRightAndBottomCornerInBoundsOfParent()
        {

            // The test point lies 20 pixels in from this panel's bottom-right corner and is
            // checked against the parent's client area.
            Point p = new Point(this.Right - 20, this.Bottom - 20);
            Rectangle r = this.Parent.ClientRectangle;
            return r.Contains(p);

        }
        /// <summary>
        /// Checks Position Of Top Corner When Resizing.
        /// </summary>
        /// <param name="xD"></param>
        /// <param name="yD"></param>
        /// <returns></returns>
        protected bool IsTopCornerInBoundsOfParentWhenResize(int xD, int yD, DragType dt)
        {
            // The same Top 0 push as in the move check, so resizing at the top edge can start from
            // a panel placed at the parent's top.
            if (Top == 0)
                Top += Math.Abs(mParentRecInflateY);

            Point p = new Point(this.Left + xD, this.Top + yD);
            Rectangle r = this.Parent.ClientRectangle;
            if (this.Parent is ResizePanel)
                r = ((ResizePanel)this.Parent).GetControlRectangle;

            // Horizontally the allowed area grows by the system vertical scroll-bar width on each
            // side instead of ParentRecInflateX.
            r.Inflate(SystemInformation.VerticalScrollBarWidth, mParentRecInflateY);
            if (r.Contains(p))
                return true;
            // Steps that shrink the panel are still accepted when the corner is out of bounds: a
            // positive change on the left edge, a negative one on the right edge and a negative
            // one on the bottom edge. This lets a panel that has strayed outside be made smaller.
            if ((dt == DragType.left && ClientRectangle.Width + xD > ClientRectangle.Width)
                || (dt == DragType.right && ClientRectangle.Width + xD < ClientRectangle.Width)
                || (dt == DragType.bottom && ClientRectangle.Height + yD < ClientRectangle.Height))
                return true;

            return false;
        }
        #endregion

        /// <summary>
        /// Overridable floor for resizing; by default the MinimumSize of 10x10 set in the
        /// constructor.
        /// </summary>
        protected virtual Size MininumDisplaySize => this.MinimumSize;
        
        /// <summary>
        /// Handles Drag and Resize
        /// </summary>
        protected virtual void HandleMouseMove(DragType dt, int xChange, int yChange)
        {
            // The try/finally makes sure redraw of the parent is turned back on even if resizing
            // throws.
            SuspendDrawing(this.Parent);
            try
            {
                Rectangle rr = this.ClientRectangle;
                Rectangle r = this.RectangleToScreen(rr);

                // Screen rectangles 20 pixels inside and 20 pixels outside the panel. Since the
                // panel lies within the outer one, resizing goes on while the last drag point is
                // inside the panel or within 20 pixels outside it.
                Rectangle ir = new Rectangle(this.ClientRectangle.X + 20, this.ClientRectangle.Y + 20, this.ClientRectangle.Width - 40, this.ClientRectangle.Height - 40);
                ir = this.RectangleToScreen(ir);
                Rectangle or = new Rectangle(this.ClientRectangle.X - 20, this.ClientRectangle.Y - 20, this.ClientRectangle.Width + 40, this.ClientRectangle.Height + 40);
                or = this.RectangleToScreen(or);
                //Dont Resize too small - stay in the before the mouse exceeds control rectangle.
                if (dt == DragType.body)
                {
                    rr.Inflate(ParentRecInflateX, ParentRecInflateY);
                    // A move needs the last drag point to be inside the panel and the new top-left
                    // corner to stay within the parent's inset area; otherwise this step is
                    // dropped. For example, a down at (100,200) then a move to (105,198) moves the
                    // panel by +5 and -2.
                    if (AllowMove && r.Contains(mDragPos) && IsTopCornerInBoundsOfParent(xChange, yChange))
                    {
                        //Drag - Dont allow to exceed parent control.
                        this.Left += xChange;
                        this.Top += yChange;
                    }
                }
                else if (AllowResize)
                {
                    if ((!ir.Contains(mDragPos) && or.Contains(mDragPos)) ||
                        r.Contains(mDragPos))
                    {
                        int yD = yChange;
                        // At or below the minimum height, steps that would shrink further are
                        // zeroed: downward on the top edge and upward on the bottom edge. Steps
                        // that grow the panel still pass.
                        if (GetControlRectangle.Height <= MininumDisplaySize.Height)
                        {
                            if (dt == DragType.top)
                            {
                                if (yD > 0)
                                    yD = 0;
                                else
                                    yD = yChange;
                            }
                            else if (dt == DragType.bottom)
                            {
                                if (yD < 0)
                                    yD = 0;
                                else
                                    yD = yChange;
                            }

                        }

                        int xD = xChange;
                        // The same rule for width: at or below the minimum, a rightward step on
                        // the left edge and a leftward step on the right edge are zeroed.
                        if (GetControlRectangle.Width <= MininumDisplaySize.Width)
                        {
                            if (dt == DragType.left)
                            {
                                if (xD > 0)
                                    xD = 0;
                                else
                                    xD = xChange;
                            }
                            else if (dt == DragType.right)
                            {
                                if (xD < 0)
                                    xD = 0;
                                else
                                    xD = xChange;
                            }

                        }
                        else
                        {
                            xD = xChange;
                        }

                        // Each axis is checked on its own, so a corner drag that leaves the parent
                        // only horizontally still resizes vertically.
                        if (!IsTopCornerInBoundsOfParentWhenResize(xD, 0, dt))
                            xD = 0;

                        if (!IsTopCornerInBoundsOfParentWhenResize(0, yD, dt))
                            yD = 0;

                        if (dt == DragType.right)
                        {
                            this.Size = new Size(this.Width + xD, this.Height);
                        }
                        else if (dt == DragType.left)
                        {
                            // Moving the left edge changes both width and position, so the right
                            // edge stays put. For example, dragging the left edge 5 pixels left
                            // gives xD -5, so the width grows by 5 and Left falls by 5.
                            this.Size = new Size(this.Width - xD, this.Height);
                            this.Left += xD;
                        }
                        else if (dt == DragType.bottom)
                        {
                            this.Size = new Size(this.Width, this.Height + yD);
                        }
                        else if (dt == DragType.top)
                        {
                            this.Size = new Size(this.Width, this.Height - yD);
                            this.Top += yD;
                        }
                        else if (dt == DragType.SE)
                        {
                            this.Size = new Size(this.Width + xD, this.Height + yD);
                        }
                        else if (dt == DragType.SW)
                        {
                            // For the corners on the left or top side, the position moves by how
                            // much the size actually changed after MinimumSize clamping, not by
                            // the raw change, so the opposite edge stays fixed. For example, width
                            // 100 with xD -5 becomes 105, and Left moves by 100 - 105 = -5.
                            int oldWidth = this.Width;
                            this.Size = new Size(this.Width - xD, this.Height + yD);
                            this.Left += oldWidth - this.Width;
                        }
                        else if (dt == DragType.NE)
                        {
                            int oldHeight = this.Height;
                            this.Size = new Size(this.Width + xD, this.Height - yD);
                            this.Top += oldHeight - this.Height;
                        }
                        else if (dt == DragType.NW)
                        {
                            int oldWidth = this.Width;
                            int oldHeight = this.Height;
                            this.Size = new Size(this.Width - xD, this.Height - yD);
                            this.Left += oldWidth - this.Width;
                            this.Top += oldHeight - this.Height;
                        }
                    }
                }
            }
            finally
            {
                ResumeDrawing(this.Parent);
            }
        }        
        #region Private Event Handling
        protected virtual void OnGlobalMouseDown(MouseEventArgs e)
        {
            // Bringing the panel to the front makes it the first match in GetTopControlAtPosition
            // for the following messages.
            this.BringToFront();
            // Corners are tested before edges because a corner point also satisfies the edge
            // tests; a point on no enabled border drags the body.
            if (IsOverBottomLHCorner)
                mDragLocation = DragType.SW;
            else if (IsOverBottomRHCorner)
                mDragLocation = DragType.SE;
            else if (IsOverTopRHCorner)
                mDragLocation = DragType.NE;
            else if (IsOverTopLHCorner)
                mDragLocation = DragType.NW;
            else if (IsOverRightEdge)
                mDragLocation = DragType.right;
            else if (IsOverLeftEdge)
                mDragLocation = DragType.left;
            else if (IsOverBottomEdge)
                mDragLocation = DragType.bottom;
            else if (IsOverTopEdge)
                mDragLocation = DragType.top;
            else
                mDragLocation = DragType.body;

            // A drag starts only with the left button alone and when moving or resizing is
            // allowed; any other press sets the location but no drag.
            mDragging = MouseButtons == MouseButtons.Left && (AllowMove || AllowResize);
            // The starting point is in screen coordinates, like every later position this panel
            // compares it with.
            mDragPos = e.Location;

        }

        protected virtual void OnGlobalMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Clearing the position and the flag ends the drag; the next press records a new
            // start.
            mDragPos = Point.Empty;
            mDragging = false;
        }

        protected virtual void OnGlobalMouseLeave(EventArgs e)
        {
            this.Hovered = false;
        }
        protected virtual void OnGlobalMouseHover(MouseEventArgs e)
        {
            this.Hovered = true;
        }

        protected virtual void OnGlobalMouseMove(MouseEventArgs e)
        {

            // The live cursor position in screen coordinates becomes the new reference point after
            // each handled step.
            mMousePos = Control.MousePosition;
            this.Hovered = true;


            if (mDragging)
            {
                if (mMousePos != mDragPos)
                {
                    if (AllowMove || AllowResize)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            // The change is the distance from the previous step, not from the
                            // original press, so each call applies only the latest movement.
                            HandleMouseMove(mDragLocation, e.X - mDragPos.X, e.Y - mDragPos.Y);
                        }
                    }
                    mDragPos = mMousePos;
                }
            }
            else
            {
                // When no drag is in progress, the cursor shows a resize arrow over an enabled
                // border and reverts to the default elsewhere.
                if (IsCursorOverEdge && AllowResize)
                    this.Cursor = GetCursor;
                else
                {
                    // Raises the control's own MouseLeave event with null event data, so handlers
                    // of that event must not rely on the argument.
                    this.OnMouseLeave(null);
                    this.Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Owns components created for the panel and is disposed together with it in Dispose.
        /// </summary>
        protected IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            components = new Container();
        }


        #endregion
    }
}
