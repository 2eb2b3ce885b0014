/*
 * A user control that exposes a command, a header and tooltip text as dependency properties for
 * binding from XAML. It points its tooltip at itself once it has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for BigButton.xaml
    /// </summary>
    public partial class BigButton: UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to null, so the control holds no command until one is bound or set.
        /// </summary>
        public static readonly DependencyProperty ActionCommandProperty =
            DependencyProperty.Register("ActionCommand", typeof(ICommand), typeof(BigButton), new PropertyMetadata(null));

        /// <summary>
        /// Both text properties default to the empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TooltipDescProperty =
            DependencyProperty.Register("TooltipDesc", typeof(string), typeof(BigButton), new PropertyMetadata(""));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(BigButton), new PropertyMetadata(""));

        #endregion

        #region Properties
        public ICommand ActionCommand
        {
            get { return (ICommand)GetValue(ActionCommandProperty); }
            set { SetValue(ActionCommandProperty, value); }
        }

        public string TooltipDesc
        {
            get { return (string)GetValue(TooltipDescProperty); }
            set { SetValue(TooltipDescProperty, value); }
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        #endregion

        #region Constructors

        public BigButton()
        {
            InitializeComponent();
            Loaded += BigButton_Loaded;
        }

        /// <summary>
        /// Runs on Loaded, where sender is this control. A tooltip does not inherit data context
        /// through the visual tree, so setting it to the placement target makes bindings inside the
        /// tooltip resolve against this control.
        /// </summary>
        private void BigButton_Loaded(object sender, RoutedEventArgs e)
        {
            toolTip.PlacementTarget = sender as UIElement;
            toolTip.DataContext = toolTip.PlacementTarget;
        }
        #endregion
    }
}
