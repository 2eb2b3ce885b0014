using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Quest.WorkflowUI.Common
{
    /// <summary>
    /// Runs the validation rules of every binding of an element and of the elements inside it.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>True when no bound property of the element or its children has a validation error.</summary>
        public static bool ValidateAll(DependencyObject element)
        {
            if (element == null)
                return true;
            bool valid = true;
            LocalValueEnumerator values = element.GetLocalValueEnumerator();
            while (values.MoveNext())
            {
                BindingExpression expression = BindingOperations.GetBindingExpression(element, values.Current.Property);
                if (expression != null)
                {
                    expression.UpdateSource();
                    if (expression.HasError)
                        valid = false;
                }
            }
            if (Validation.GetHasError(element))
                valid = false;
            int count = element is Visual ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (int i = 0; i < count; i++)
            {
                if (!ValidateAll(VisualTreeHelper.GetChild(element, i)))
                    valid = false;
            }
            return valid;
        }
    }
}
