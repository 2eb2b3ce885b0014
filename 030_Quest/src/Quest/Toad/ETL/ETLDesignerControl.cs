/*
 * Hosts step controls as child controls on a scrollable canvas and draws the connections between
 * them in OnPaint. Steps arrive from toolbox drops or AddSteps; each gets a unique name, a
 * position from simple layout rules, and an automatic link when there is exactly one open output.
 * Committed connections live in a list, and a dictionary records where each was last painted so
 * RedrawConnection can invalidate the old and new areas together. Dragging a connection end runs
 * through DragConnection, then DetermineDragAction on each mouse move, then OnMouseUp, which
 * either commits or discards the connection. Outside a drag, mouse-up hit-tests connections for
 * selection, and SelectedObjectChanged reports the chosen step or connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Quest.Toad.ETL;
using DevExpress.XtraEditors;
using Quest.Toad.Util;
using Quest.Toad.ETL.CommonSteps;
using Quest.Toad.UserControls;
using Quest.FastETL;
using Quest.FastData;

namespace Quest.Toad.ETL
{
    /// <summary>
    /// Controls that displays the ETL designer surface - the surface that the 
    /// user drag and drops operations onto to build a flow for.
    /// </summary>
    public class ETLDesignerControl : XtraScrollableControl
    {
        /// <summary>
        /// Gap used by automatic placement: the offset from the top edge, the spacing between
        /// steps, and the drop below a connected output connector.
        /// </summary>
        internal const int StepMargin = 40;

        public ETLDesignerControl()
        {
            // Double buffering, with all painting done in the paint message, avoids flicker, since
            // OnPaint clears the whole background on every paint.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            AllowDrop = true;
            DragOver += OnDragOver;
            DragDrop += OnDragDrop;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("x-application/toad-etl-item"))
            {
                ETLToolboxContent.IETLToolboxItem item = (ETLToolboxContent.IETLToolboxItem)
                                                         e.Data.GetData("x-application/toad-etl-item");
                BaseStepControl[] stepControls = item.GetStepControls();
                // Steps from the toolbox item go through AddSteps, so they are depth-sorted and
                // placed one by one.
                AddSteps(stepControls);
            }
        }

        /// <summary>
        /// Sorts a copy so the caller's array keeps its order. Deeper steps are added first, and
        /// each is placed against the steps already added.
        /// </summary>
        public void AddSteps(BaseStepControl[] stepControls)
        {
            BaseStepControl[] sortedSteps = new BaseStepControl[stepControls.Length];
            Array.Copy(stepControls, sortedSteps, stepControls.Length);
            Array.Sort(sortedSteps, new DepthSort());
            foreach (BaseStepControl step in sortedSteps)
                AddStep(step, true);
        }

        internal class DepthSort : Comparer<BaseStepControl>
        {
            public override int Compare(BaseStepControl x, BaseStepControl y)
            {
                // Descending order: a step with Depth 3 sorts before one with Depth 1.
                return y.Depth - x.Depth;
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Copy is offered for either format, but OnDragDrop acts only on the etl-item format.
            if (e.Data.GetDataPresent("x-application/toad-etl-item") ||
                e.Data.GetDataPresent("x-application/toad-trl-list"))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// A single pass over the existing steps collects the steps whose first output is
        /// unconnected, the rightmost edge, the lowest bottom edge and the centre of the lowest
        /// step. The name is then made unique, and one placement rule is chosen.
        /// </summary>
        public void AddStep(BaseStepControl newStep, bool autoConnect)
        {
            //We should try to connect items together if we can.
            //If we drop an item with an input if on a item that has an unconnected output,
            //automatically connect them.

            List<BaseStepControl> outputs = new List<BaseStepControl>();

            if (String.IsNullOrEmpty(newStep.Step.Name))
                newStep.StepName = newStep.DefaultName;


            int maxRightPos = 0;
            int maxBottomPos = 0;

            // Horizontal centre used when no step is lower; it is replaced by the centre of the
            // lowest existing step.
            int newStepStart = StepMargin + newStep.Width/2;

            string sameName = null;

            bool itemAdded = false;
            foreach (BaseStepControl control in AllSteps)
            {
                itemAdded = true;
                // This only records that the name is taken; the unique name is searched for below.
                if (sameName == null && control.StepName == newStep.StepName)
                    sameName = newStep.StepName;

                // Only a step's first output is considered, and it counts as open when its model
                // link has no Input.
                if (control.Step.Outputs.Length > 0)
                    if (control.Step.Outputs[0].Input == null)
                        outputs.Add(control);

                maxRightPos = Math.Max(control.Right, maxRightPos);
                if (control.Bottom > maxBottomPos)
                {
                    maxBottomPos = control.Bottom;
                    newStepStart = (control.Width / 2) + control.Left;
                }
            }

            //If it has the same name as an existing object then we need to do a unique name
            if (sameName != null)
            {
                bool duplicated = true;
                string testName = sameName;
                int i = 1;
                // Tries names formed from the base name and the counter 1, 2, and so on, checking
                // every step each time, until one is unused.
                while (duplicated)
                {
                    testName = Global.GetString("{0} {1}", sameName, i);
                    duplicated = false;
                    foreach (BaseStepControl control in AllSteps)
                    {
                        if (control.StepName == testName)
                        {
                            duplicated = true;
                            break;
                        }
                    }
                    i++;
                }
                newStep.StepName = testName;
            }

            // Placement: the first step goes to (Width+80, StepMargin); a step with no inputs
            // starts a new column to the right of everything; one open output with a single-input
            // step is placed below that output and linked; anything else is centred under the
            // lowest step.
            if (!itemAdded)
                newStep.Location = new Point(newStep.Width + 80, StepMargin);
            else if (newStep.Step.Inputs.Length == 0)
                newStep.Location = new Point(maxRightPos + StepMargin, StepMargin);
            else if (outputs.Count == 1 && newStep.Step.Inputs.Length == 1)
            {
                BaseStepControl baseStepControl = outputs[0];
                // The loop variable names are reversed: input holds an output control and output
                // holds an input control. The outer loop stops after the first output control.
                foreach (ETLOutputControl input in baseStepControl.OutputControls)
                {
                    foreach (ETLInputControl output in newStep.InputControls)
                    {
                        Point point = input.ConnectorPoint;
                        point.Y += StepMargin;
                        // Example: a connector at (200,150) with a new step 120 wide gives
                        // location (140,190), centring the step 40 pixels below the connector.
                        point.X -= newStep.Width / 2;
                        newStep.Location = point;
                        // Input is set before Output, so the Output setter wires the model link.
                        connections.Add(new ETLConnection(this) { Input = output, Output = input });
                    }
                    break;
                }
            }
            else
                newStep.Location = new Point(newStepStart - (newStep.Width / 2), maxBottomPos + StepMargin);
            
            // Once added to Controls, the step is visible to AllSteps on later calls.
            Controls.Add(newStep);
        }

        /// <summary>
        /// Last rectangle each connection was painted into, recorded in OnPaint. It lets a redraw
        /// or removal erase pixels at the old position.
        /// </summary>
        Dictionary<ETLConnection, Rectangle> previousDrawnConnection = new Dictionary<ETLConnection, Rectangle>();
        /// <summary>
        /// Committed connections painted in OnPaint; a connection being dragged is kept out of this
        /// list and held in draggingConnection.
        /// </summary>
        List<ETLConnection> connections = new List<ETLConnection>();

        /// <summary>
        /// Invalidates the union of the old and new areas. Example: old (10,10,20,20) and new
        /// (25,5,10,10) give (10,5,25,25). A connection never painted invalidates only its new
        /// rectangle.
        /// </summary>
        public void RedrawConnection(ETLConnection connection)
        {
            Rectangle newRectangle = connection.PaintRectangle;
            Rectangle oldRectangle;

            if (previousDrawnConnection.TryGetValue(connection, out oldRectangle))
            {
                Point min=new Point(Math.Min(oldRectangle.Left, newRectangle.Left),
                              Math.Min(oldRectangle.Top, newRectangle.Top));
                Point max=new Point(Math.Max(oldRectangle.Right, newRectangle.Right),
                              Math.Max(oldRectangle.Bottom, newRectangle.Bottom));
                newRectangle =
                    new Rectangle(min.X, min.Y, max.X - min.X, max.Y - min.Y);

            }

            Invalidate(newRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole background is cleared, then only connections meeting the clip area are
            // drawn. Child step controls paint themselves.
            e.Graphics.Clear(BackColor);
            foreach (ETLConnection connection in connections)
            {
                if (connection.PaintRectangle.IntersectsWith(e.ClipRectangle))
                {
                    // The rectangle is recorded only when the connection is actually painted.
                    previousDrawnConnection[connection] = connection.PaintRectangle;
                    connection.Paint(e.Graphics);
                }
            }
            if (draggingConnection != null)
            {
                if (draggingConnection.PaintRectangle.IntersectsWith(e.ClipRectangle))
                {
                    previousDrawnConnection[draggingConnection] = draggingConnection.PaintRectangle;
                    draggingConnection.Paint(e.Graphics);
                }
            }

            // The base call comes last, so Paint handlers run after the lines are drawn.
            base.OnPaint(e);
        }

        /// <summary>
        /// Key object for the SelectedObjectChanged handlers in the Events list.
        /// </summary>
        private static readonly object selectedObjectChanged = new object();

        public event EventHandler SelectedObjectChanged
        {
            add { Events.AddHandler(selectedObjectChanged, value); }
            remove { Events.RemoveHandler(selectedObjectChanged, value); }
        }

        private object selectedObject;
        public object SelectedObject
        {
            get { return selectedObject; }
            // The event is raised only when the selected object actually changes.
            private set
            {
                if (selectedObject != value)
                {
                    selectedObject = value;

                    EventHandler eventHandler = (EventHandler)Events[selectedObjectChanged];
                    if (eventHandler != null)
                        eventHandler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Clears every connection's selection, then selects only the given step among the
        /// designer's steps.
        /// </summary>
        public void SelectStep(BaseStepControl step)
        {
            foreach (ETLConnection connection in connections)
                connection.Selected = false;

            foreach (BaseStepControl stepControl in AllSteps)
                stepControl.Selected = (stepControl == step);
            SelectedObject = step;
        }

        /// <summary>
        /// Passing null deselects every connection and every step.
        /// </summary>
        public void SelectConnecction(ETLConnection connection)
        {
            foreach (ETLConnection etlConnection in connections)
                etlConnection.Selected = (connection == etlConnection);

            foreach (BaseStepControl stepControl in AllSteps)
                stepControl.Selected = false;

            SelectedObject = connection;
        }

        /// <summary>
        /// Enumerates the direct child controls each time it is read, lazily.
        /// </summary>
        public IEnumerable<BaseStepControl> AllSteps
        {
            get
            {
                foreach (Control control in Controls)
                {
                    if (control is BaseStepControl)
                        yield return (BaseStepControl) control;
                }
            }
        }

        public IEnumerable<ETLInputControl> AllInputs
        {
            get
            {
                foreach (Control control in Controls)
                {
                    if (control is ETLInputControl)
                        yield return (ETLInputControl) control;
                }
            }
        }

        public IEnumerable<ETLOutputControl> AllOutputs
        {
            get
            {
                foreach (Control control in Controls)
                {
                    if (control is ETLOutputControl)
                        yield return (ETLOutputControl) control;
                }
            }
        }

        /// <summary>
        /// The output's model link is cleared first because Dispose only detaches events and
        /// back-references. The last painted rectangle is then invalidated so the line is erased.
        /// </summary>
        public void RemoveConnection(ETLConnection etlConnection)
        {
            if (etlConnection.Output != null && etlConnection.Output.Output != null)
            {
                etlConnection.Output.Output.Input = null;
            }
            etlConnection.Dispose();
            connections.Remove(etlConnection);
            Rectangle previousRectangle;
            if (previousDrawnConnection.TryGetValue(etlConnection, out previousRectangle))
                Invalidate(previousRectangle);
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            // End of a drag: the connection is committed only when both ends are attached;
            // otherwise it is torn down through RemoveConnection.
            if (draggingConnection != null)
            {
                Capture = false;
                Cursor = Cursors.Default;
                if (draggingConnection.Input != null && draggingConnection.Output != null)
                {
                    connections.Add(draggingConnection);
                }
                else
                {
                    RemoveConnection(draggingConnection);
                }
                draggingConnection = null;
                // Re-enables the child controls that DragConnection disabled.
                foreach (Control control in Controls)
                    control.Enabled = true;
                Cursor = Cursors.Default;
            }
            else
            {
                // Uses the current cursor position, selects the first connection hit, and
                // otherwise clears all selection, including steps.
                Point p = PointToClient(Control.MousePosition);

                bool selected = false;
                foreach (ETLConnection connection in connections)
                {
                    if (connection.PointOnConnection(p))
                    {
                        SelectConnecction(connection);
                        selected = true;
                        break;
                    }
                }
                if (!selected)
                    SelectConnecction(null);
            }

            base.OnMouseUp(e);

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (draggingConnection != null)
                DetermineDragAction(Control.MousePosition);
            base.OnMouseMove(e);
        }

        private ETLConnection draggingConnection;
        /// <summary>
        /// True when the loose end being dragged is the input end.
        /// </summary>
        private bool draggingInput;



        /// <summary>
        /// Removes the connection from the committed list so it is painted through
        /// draggingConnection instead. The end without a connector is the one being dragged, and
        /// child controls stay disabled until OnMouseUp.
        /// </summary>
        internal void DragConnection(ETLConnection connection)
        {
            connections.Remove(connection);

            //Now ready to drag the end.
            draggingConnection = connection;
            if (draggingConnection.Input == null)
                draggingInput = true;
            else
                draggingInput = false;

            DetermineDragAction(Control.MousePosition);
            foreach (Control control in Controls)
                control.Enabled = false;

        }

        /// <summary>
        /// Snaps the loose end to the first connector of the matching kind whose ConnectorRect
        /// contains the mouse and which is free or already held by this connection. The cursor
        /// shows Cross on a snap and No otherwise.
        /// </summary>
        private void DetermineDragAction(Point mousePosition)
        {
            bool foundSomething = false;
            Point p = PointToClient(mousePosition);
            if (draggingInput)
            {
                foreach (ETLInputControl inputControl in AllInputs)
                {
                    if (inputControl.Connection == null || inputControl.Connection == draggingConnection)
                    {
                        if (inputControl.ConnectorRect.Contains(p))
                        {
                            // Reassignment and redraw are skipped while the mouse stays over the
                            // same connector.
                            if (draggingConnection.Input != inputControl)
                            {
                                draggingConnection.Input = inputControl;
                                RedrawConnection(draggingConnection);
                            }
                            foundSomething = true;
                            break;
                        }
                    }
                }

                if (!foundSomething)
                {
                    // Input is cleared before InputPoint, because that setter only accepts a point
                    // while no input is attached. The direction is set first so the redraw it
                    // triggers uses None.
                    draggingConnection.Input = null;
                    draggingConnection.InputDirection = ETLTargetControl.DirectionEnum.None;
                    draggingConnection.InputPoint = p;
                    Cursor = Cursors.No;
                }
                else
                    Cursor = Cursors.Cross;
            }
            else
            {
                foreach (ETLOutputControl outputControl in AllOutputs)
                {
                    if (outputControl.Connection == null || outputControl.Connection == draggingConnection)
                    {
                        if (outputControl.ConnectorRect.Contains(p))
                        {
                            if (draggingConnection.Output != outputControl)
                            {
                                draggingConnection.Output = outputControl;
                                RedrawConnection(draggingConnection);
                            }
                            foundSomething = true;
                            break;
                        }
                    }
                }

                if (!foundSomething)
                {
                    // Same ordering as the input case: the output is detached so OutputPoint
                    // accepts the mouse point and redraws.
                    draggingConnection.Output = null;
                    draggingConnection.OutputDirection = ETLTargetControl.DirectionEnum.None;
                    draggingConnection.OutputPoint = p;
                    Cursor = Cursors.No;
                }
                else
                    Cursor = Cursors.Cross;
            }
        }

        public void StepUpdated(IETLStep baseStepControl)
        {
            
        }


        public FastTable GetOutputPreview(IETLStep step, int outputIndex)
        {
            return new FastTable();
        }
    }
}
