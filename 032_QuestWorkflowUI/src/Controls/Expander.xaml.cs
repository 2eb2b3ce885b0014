/*
 * Collapsible panel with a header slot and a body slot. BodyVisibility, collapsed by default,
 * drives the body's visibility, a 45-degree arrow rotation and the Expand or Collapse hint. A left
 * click on the header toggles the body and writes the new state back with SetCurrentValue, which
 * keeps any binding on BodyVisibility in place. The property callback then applies the same state
 * to the arrow and hint. Mouse-wheel input is scrolled here at a reduced rate.
 */
using System.Windows;
using System.Windows.Input;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for Expander.xaml
    /// </summary>
    public partial class Expander
    {
        #region Public properties

        public static readonly DependencyProperty HeaderControlProperty =
                    DependencyProperty.Register("HeaderControl", typeof(UIElement),
                    typeof(Expander));

        public static readonly DependencyProperty BodyProperty =
                    DependencyProperty.Register("Body", typeof(UIElement),
                     typeof(Expander));

        /// <summary>
        /// The callback does not run for the default value, so until the value first changes, the
        /// body, arrow and hint keep whatever the markup gives them.
        /// </summary>
        public static readonly DependencyProperty BodyVisibilityProperty =
                    DependencyProperty.Register("BodyVisibility", typeof(Visibility), typeof(Expander),
                    new PropertyMetadata(Visibility.Collapsed, BodyVisibilityPropertyChanged));

        private static void BodyVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var expander = (Expander)d;
            expander.BodyVisibilityPropertyChanged((Visibility)e.NewValue);
        }

        public UIElement HeaderControl
        {
            get { return (UIElement)GetValue(HeaderControlProperty); }
            set { SetValue(HeaderControlProperty, value); }
        }

        public UIElement Body
        {
            get { return (UIElement)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        public Visibility BodyVisibility
        {
            get { return (Visibility)GetValue(BodyVisibilityProperty); }
            set { SetValue(BodyVisibilityProperty, value); }
        }

        #endregion

        #region Constructor

        public Expander()
        {
            InitializeComponent();
            Loaded += Expander_Loaded;
        }

        #endregion

        #region UI events

        private void Expander_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A Hidden body also becomes Visible here, since only Visible maps to Collapsed.
        /// </summary>
        private void ContentControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                ccBody.Visibility = ccBody.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                SetCurrentValue(BodyVisibilityProperty, ccBody.Visibility);
            }
        }

        private void BodyVisibilityPropertyChanged(Visibility visibility)
        {
            ccBody.Visibility = visibility;
            rotateTransform.Angle = (visibility == Visibility.Visible ? 45 : 0);
            tbTooltip.Text = (visibility == Visibility.Visible ? "Collapse" : "Expand");
        }

        /// <summary>
        /// Scrolls by a third of the wheel delta, so one notch of 120 moves the offset by 40.
        /// Marking the event handled keeps outer scroll viewers from scrolling as well.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            svExpander.ScrollToVerticalOffset(svExpander.VerticalOffset - (e.Delta / 3));
            e.Handled = true;
        }

        #endregion
    }
}
