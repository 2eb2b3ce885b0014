/*
 * Collapsible menu section built like the expander, with header text, a two-part tooltip, an
 * optional command button and a slot for extra header buttons. BodyVisibility, collapsed by
 * default, drives the body, a 45-degree arrow and the Expand or Collapse hint. A left click on the
 * header toggles it through SetCurrentValue, so bindings survive. Tooltip text and the button's
 * visibility are read on Loaded; the corresponding properties have no callbacks, so later changes
 * to them do not update the view.
 */
using System.Windows;
using System.Windows.Input;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for ExpanderMenu.xaml
    /// </summary>
    public partial class ExpanderMenu
    {
        #region Public properties

        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register("HeaderText", typeof(string), typeof(ExpanderMenu));

        public static readonly DependencyProperty HeaderTooltipCaptionProperty =
            DependencyProperty.Register("HeaderTooltipCaption", typeof(string), typeof(ExpanderMenu));

        public static readonly DependencyProperty HeaderTooltipTextProperty =
            DependencyProperty.Register("HeaderTooltipText", typeof(string), typeof(ExpanderMenu));

        /// <summary>
        /// Whether it is set at load time decides whether btnAdd is shown; a command assigned after
        /// Loaded leaves the button as it was.
        /// </summary>
        public static readonly DependencyProperty ButtonCommandProperty =
            DependencyProperty.Register("ButtonCommand", typeof(ICommand), typeof(ExpanderMenu));

        public static readonly DependencyProperty BodyProperty =
            DependencyProperty.Register("Body", typeof(UIElement), typeof(ExpanderMenu));

        public static readonly DependencyProperty HeaderButtonsProperty =
            DependencyProperty.Register("HeaderButtons", typeof(UIElement), typeof(ExpanderMenu));

        /// <summary>
        /// The callback skips the default value, so the collapsed look at start comes from the
        /// markup.
        /// </summary>
        public static readonly DependencyProperty BodyVisibilityProperty =
            DependencyProperty.Register("BodyVisibility", typeof(Visibility), typeof(ExpanderMenu),
            new PropertyMetadata(Visibility.Collapsed, BodyVisibilityPropertyChanged));

        private static void BodyVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var expanderMenu = (ExpanderMenu)d;
            expanderMenu.BodyVisibilityPropertyChanged((Visibility)e.NewValue);
        }

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        public string HeaderTooltipCaption
        {
            get { return (string)GetValue(HeaderTooltipCaptionProperty); }
            set { SetValue(HeaderTooltipCaptionProperty, value); }
        }

        public string HeaderTooltipText
        {
            get { return (string)GetValue(HeaderTooltipTextProperty); }
            set { SetValue(HeaderTooltipTextProperty, value); }
        }

        public ICommand ButtonCommand
        {
            get { return (ICommand)GetValue(ButtonCommandProperty); }
            set { SetValue(ButtonCommandProperty, value); }
        }

        public UIElement Body
        {
            get { return (UIElement)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        public UIElement HeaderButtons
        {
            get { return (UIElement)GetValue(HeaderButtonsProperty); }
            set { SetValue(HeaderButtonsProperty, value); }
        }

        public Visibility BodyVisibility
        {
            get { return (Visibility)GetValue(BodyVisibilityProperty); }
            set { SetValue(BodyVisibilityProperty, value); }
        }
        #endregion

        #region Constructor
        public ExpanderMenu()
        {
            InitializeComponent();
            Loaded += Expander_Loaded;
        }
        #endregion

        #region UI events
        /// <summary>
        /// Copies the values at this moment only. Loaded can fire again when the control re-enters
        /// the visual tree, which repeats the copy with the values current then.
        /// </summary>
        private void Expander_Loaded(object sender, RoutedEventArgs e)
        {
            tbTooltip.Text = HeaderTooltipCaption;
            tbTooltipText.Text = HeaderTooltipText;
            btnAdd.Visibility = ButtonCommand == null ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ContentControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Toggles the body directly, then stores the result so the callback and any
                // two-way binding see the same state.
                ccBody.Visibility = ccBody.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                SetCurrentValue(BodyVisibilityProperty, ccBody.Visibility);
            }
        }

        private void BodyVisibilityPropertyChanged(Visibility visibility)
        {
            ccBody.Visibility = visibility;
            rotateTransform.Angle = (visibility == Visibility.Visible ? 45 : 0);
            tbExpanderTooltip.Text = (visibility == Visibility.Visible ? "Collapse" : "Expand");
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A delta of 120 moves the offset up by 40; integer division drops any remainder, so a
            // delta of 100 moves it by 33.
            svExpander.ScrollToVerticalOffset(svExpander.VerticalOffset - (e.Delta / 3));
            e.Handled = true;
        }
        #endregion
    }
}
