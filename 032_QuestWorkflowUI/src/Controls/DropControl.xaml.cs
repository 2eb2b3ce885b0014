/*
 * Acts as a drop target that appears between items while one of them is dragged. Every instance
 * joins a static set, which lets any instance hide the others. On Loaded it hooks mouse handlers
 * onto the drag handle and onto its parent: a press records the start point, a move beyond a small
 * squared-distance threshold starts the drag through MouseDragHelper, moves over the parent show
 * this target and hide same-type ones, and a release hides all targets. A mouse-up on the empty
 * space runs DropCommand. When it becomes visible, the target places itself in the FirstRow or
 * LastRow grid row depending on where it sits relative to the dragged element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Quest.Toad.Interfaces;
using Quest.WorkflowUI.Common;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for DropControl.xaml
    /// </summary>
    public partial class DropControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Compared with a squared distance, so the pointer must move about 3.9 pixels: 3 right and
        /// 3 down gives 9 + 9 = 18 and starts a drag, while 2 and 3 gives 13 and is ignored.
        /// </summary>
        private const int DRAG_THRESHOLD = 15;

        private Point? dragStartLocation = null;


        /// <summary>
        /// Shared by every instance in the process; the mouse-up and parent-move handlers walk it
        /// to hide other drop targets.
        /// </summary>
        private static HashSet<DropControl> dcList = new HashSet<DropControl>();

        public static readonly DependencyProperty DropCommandProperty = DependencyProperty.Register("DropCommand", typeof(ICommand), typeof(DropControl), new UIPropertyMetadata(null));
        /// <summary>
        /// FirstRow and LastRow are the two grid rows this control moves between when it becomes
        /// visible, chosen by its position against the dragged element.
        /// </summary>
        public static readonly DependencyProperty FirstRowProperty = DependencyProperty.Register("FirstRow", typeof(int), typeof(DropControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty LastRowProperty = DependencyProperty.Register("LastRow", typeof(int), typeof(DropControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty DraggedControlProperty = DependencyProperty.Register("DraggedControl", typeof(UIElement), typeof(DropControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty DraggableControlProperty = DependencyProperty.Register("DraggableControl", typeof(UIElement), typeof(DropControl), new UIPropertyMetadata(null));
        /// <summary>
        /// Default margin of 6 on every side of tbDrop, applied each time the control becomes
        /// visible.
        /// </summary>
        public static readonly DependencyProperty DropHeightProperty = DependencyProperty.Register("DropHeight", typeof(int), typeof(DropControl), new UIPropertyMetadata(6));


        #endregion Fields

        #region Properties

        public ICommand DropCommand
        {
            get { return (ICommand)GetValue(DropCommandProperty); }
            set { SetValue(DropCommandProperty, value); }
        }

        public int FirstRow
        {
            get { return (int)GetValue(FirstRowProperty); }
            set { SetValue(FirstRowProperty, value); }
        }

        public int LastRow
        {
            get { return (int)GetValue(LastRowProperty); }
            set { SetValue(LastRowProperty, value); }
        }

        public UIElement DraggedControl
        {
            get { return (UIElement)GetValue(DraggedControlProperty); }
            set { SetValue(DraggedControlProperty, value); }
        }

        public UIElement DraggableControl
        {
            get { return (UIElement)GetValue(DraggableControlProperty); }
            set { SetValue(DraggableControlProperty, value); }
        }

        public int DropHeight
        {
            get { return (int)GetValue(DropHeightProperty); }
            set { SetValue(DropHeightProperty, value); }
        }

        #endregion Properties

        public DropControl()
        {
            // Added to the shared set before the XAML is loaded, so the instance can be hidden by
            // others from construction on.
            dcList.Add(this);
            InitializeComponent();
        }

        #region Routed events

        private void EmptySpace_MouseEnter(object sender, MouseEventArgs e)
        {
            // Highlights the drop area while the pointer is over it; MouseLeave clears the brush
            // again.
            border.Background = new SolidColorBrush(Color.FromRgb(228, 234, 245));
        }

        private void EmptySpace_MouseLeave(object sender, MouseEventArgs e)
        {
            border.Background = null;
        }

        private void EmptySpace_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A drop runs only while MouseDragHelper reports an active drag and the command allows
            // execution; the command always receives a null parameter.
            if (MouseDragHelper.IsDragging && DropCommand.CanExecute(null))
            {
                DropCommand.Execute(null);
            }
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (this.Visibility == Visibility.Visible)
                {
                    // Margin is reapplied on each show, so a DropHeight change takes effect the
                    // next time the control appears.
                    tbDrop.Margin = new Thickness(DropHeight);

                    if (MouseDragHelper.DraggedObject != null)
                    {
                        // Screen coordinates make the two tops comparable across containers: if
                        // this control's top is at 300 and the dragged element's at 200, the
                        // target lies below and moves to LastRow, otherwise to FirstRow.
                        double thisRowTop = this.PointToScreen(new Point(0, 0)).Y;
                        double dragRowTop = MouseDragHelper.DraggedObject.PointToScreen(new Point(0, 0)).Y;

                        if (thisRowTop > dragRowTop)
                        {
                            SetValue(Grid.RowProperty, LastRow);
                        }
                        else
                        {
                            SetValue(Grid.RowProperty, FirstRow);
                        }
                    }
                }

            }
            catch { }
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DraggableControl, when set, is the handle that receives the mouse hooks, while
            // DraggedControl is always what MouseDragHelper.Drag receives as the dragged element.
            UIElement draggedCtrl = DraggableControl != null ? DraggableControl : DraggedControl;
            if (draggedCtrl != null)
            {
                #region Dragging Events

                draggedCtrl.MouseDown += DraggedControl_MouseDown;
                draggedCtrl.MouseUp += DraggedControl_MouseUp;
                draggedCtrl.MouseMove += DraggedControl_MouseMove;

                // Moves over the parent container let this target react while the pointer passes
                // over neighbouring items during a drag.
                UIElement par = this.Parent as UIElement;

                if (par != null)
                {
                    par.MouseMove += Parent_MouseMove;
                    par.MouseLeave += Parent_MouseLeave;
                }

                #endregion
            }
        }

        private void DraggedControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded relative to this control so it matches the frame of e.GetPosition(this) in
            // the move handler.
            dragStartLocation = e.GetPosition(this);
        }

        private void DraggedControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button cancels any pending gesture and hides every visible drop target
            // in all instances.
            dragStartLocation = null;
            foreach (var dc in dcList)
            {
                if (dc.Visibility == Visibility.Visible)
                {
                    dc.Visibility = Visibility.Hidden;
                }
            }
        }

        private void DraggedControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragStartLocation == null)
            {
                return;
            }

            Point dragStart = (Point)dragStartLocation;
            Point pt = e.GetPosition(this);

            double distance = Math.Pow(dragStart.X - pt.X, 2) + Math.Pow(dragStart.Y - pt.Y, 2);
            if (distance < DRAG_THRESHOLD)
            {
                return;
            }

            if ((e.LeftButton == MouseButtonState.Pressed) && (ViewModel.IsDragEnabled))
            {
                // The start point is cleared before dragging so later moves do not begin a second
                // drag.
                dragStartLocation = null;
                MouseDragHelper.Drag(DraggedControl, this.DataContext);
                // The view model refreshes its edit mode right after the drag operation is
                // started.
                ViewModel.RefreshEditMode();
            }
        }

        private void Parent_MouseMove(object sender, MouseEventArgs e)
        {
            // Targets react only to a dragged object whose data the view model accepts as a
            // sibling, so drops stay within one group.
            if (MouseDragHelper.IsDragging && ViewModel.IsDragEnabled && ViewModel.IsSibling(MouseDragHelper.DraggedObjectData))
            {
                // Hides other visible targets whose DataContext has the same runtime type as this
                // one, leaving this target as the single one shown for that group.
                foreach (var dc in dcList.Where(x => x != this && x.DataContext != null && x.DataContext.GetType() == this.DataContext.GetType()))
                {
                    if (dc.Visibility == Visibility.Visible)
                    {
                        dc.Visibility = Visibility.Hidden;
                    }
                }

                // The target attached to the element being dragged stays hidden, so an item is
                // never offered a drop next to itself.
                if (DraggedControl != MouseDragHelper.DraggedObject)
                {
                    this.Visibility = Visibility.Visible;
                }
            }
        }

        private void Parent_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Yields null whenever the DataContext does not implement IDraggable.
        /// </summary>
        private Quest.Toad.Interfaces.IDraggable ViewModel
        {
            get
            {
                return (this.DataContext as Quest.Toad.Interfaces.IDraggable);
            }
        }

        private bool IsDragEnabled
        {
            get
            {
                return (ViewModel != null && ViewModel.IsDragEnabled);
            }
        }
    }
}
