/*
 * Code-behind for a combo of check boxes. It holds its item source and selected text as dependency
 * properties and passes check-box changes on to listeners through a single event.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for CheckComboBox.xaml
    /// </summary>
    public partial class CheckComboBox
    {
        /// <summary>
        /// Registered without metadata, as SelectedText is too, so the default is null and no
        /// change callback runs.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(CheckComboBox));
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty SelectedTextProperty =
            DependencyProperty.Register("SelectedText", typeof(string), typeof(CheckComboBox));

        public string SelectedText
        {
            get { return (string)GetValue(SelectedTextProperty); }
            set { SetValue(SelectedTextProperty, value); }
        }

        /// <summary>
        /// Raised with the original check box as sender, not this control.
        /// </summary>
        public event RoutedEventHandler CheckedChanged;

        #region Constructors

        public CheckComboBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        private void CbMain_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // The null check skips raising the event when nothing is subscribed, since invoking a
            // null delegate would throw.
            if (CheckedChanged != null)
            {
                CheckedChanged(sender, e);
            }
        }

        #endregion
    }
}
