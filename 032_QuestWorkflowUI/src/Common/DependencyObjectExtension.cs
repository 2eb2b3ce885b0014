using System.Windows;
using System.Windows.Media;

namespace Quest.WorkflowUI.Common
{
    /// <summary>Walking up the visual tree from an element that was hit.</summary>
    public static class DependencyObjectExtension
    {
        /// <summary>The nearest element of type T at or above the given one, or null.</summary>
        public static T GetParentOfType<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null)
            {
                T found = element as T;
                if (found != null)
                    return found;
                element = element is Visual || element is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(element)
                    : LogicalTreeHelper.GetParent(element);
            }
            return null;
        }
    }
}
