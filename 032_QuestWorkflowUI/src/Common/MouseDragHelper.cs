using System.Windows;

namespace Quest.WorkflowUI.Common
{
    /// <summary>
    /// The drag in progress in the workbook view: the control being dragged and the view model it
    /// shows. Drop targets ask it whether something is dragged and what.
    /// </summary>
    public static class MouseDragHelper
    {
        public static bool IsDragging
        {
            get { return DraggedObject != null; }
        }

        public static UIElement DraggedObject { get; private set; }

        public static object DraggedObjectData { get; private set; }

        public static void Drag(UIElement draggedObject, object draggedObjectData)
        {
            DraggedObject = draggedObject;
            DraggedObjectData = draggedObjectData;
        }

        /// <summary>Ends the drag; the drop target has already acted on DraggedObjectData.</summary>
        public static void Drop()
        {
            DraggedObject = null;
            DraggedObjectData = null;
        }
    }
}
