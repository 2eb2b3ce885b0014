/*
 * A ProgressBar that, on construction, sets a transparent background and takes its template from
 * the "ProgressBarTemplate" entry of a resource dictionary in the Quest.WorkflowUI assembly. It
 * also registers an IsWaiting bool dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Quest.WorkflowUI.Controls
{
    public class SimpleProgressBar : ProgressBar 
    { 
        /// <summary> 
        /// Store the attached  Value 
        /// </summary> 
        public static readonly DependencyProperty IsWaitingProperty = 
            DependencyProperty.Register(
                nameof(IsWaiting), 
                typeof(bool), 
                typeof(SimpleProgressBar), 
                new PropertyMetadata(false, IsWaitingPropertyChanged));

        static void IsWaitingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SimpleProgressBar simpleProgressBar = (SimpleProgressBar)d;
            simpleProgressBar.IsWaitingPropertyChanged((bool)e.NewValue);
        }
        /// <summary> /// Gets or Sets the  property value /// </summary> 
        public bool IsWaiting
        {
            get { return (bool)GetValue(IsWaitingProperty); }
            set { SetValue(IsWaitingProperty, value); }
        }

        public SimpleProgressBar()
        {
            // A value set here is a local value, which outranks style setters, so a style cannot
            // change this background.
            this.Background = new SolidColorBrush(Colors.Transparent);

            // Each instance loads its own ResourceDictionary from the pack URI. If the key is
            // missing or is not a ControlTemplate, the as cast yields null and Template is set to
            // null.
            ResourceDictionary resources = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Quest.WorkflowUI;component/Resources/StaticResources/StylesDictionary.xaml") };
            this.Template = resources["ProgressBarTemplate"] as ControlTemplate;
        }

        private void IsWaitingPropertyChanged(bool isWaiting)
        {
        }        
    }
}
