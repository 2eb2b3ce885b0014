/*
 * Holds the fields of an email (sender, recipients, copy list, subject and body) as dependency
 * properties so the markup can bind them, together with a list of previously used addresses. None
 * of the string properties has metadata, so each starts as null. Validate hands the whole control
 * to ValidationHelper.ValidateAll and returns its answer unchanged.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Quest.WorkflowUI.Common;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for EmailSettingControl.xaml
    /// </summary>
    public partial class EmailSettingControl
    {
        /// <summary>
        /// Registered without metadata, so the default is null and no callback runs on change.
        /// </summary>
        public static readonly DependencyProperty FromProperty =
            DependencyProperty.Register("From", typeof(string), typeof(EmailSettingControl));

        public static readonly DependencyProperty ToProperty =
            DependencyProperty.Register("To", typeof(string), typeof(EmailSettingControl));

        public static readonly DependencyProperty CcProperty =
            DependencyProperty.Register("Cc", typeof(string), typeof(EmailSettingControl));

        public static readonly DependencyProperty SubjectProperty =
         DependencyProperty.Register("Subject", typeof(string), typeof(EmailSettingControl));

        public static readonly DependencyProperty BodyProperty =
         DependencyProperty.Register("Body", typeof(string), typeof(EmailSettingControl));

        /// <summary>
        /// The callback fires only when a different collection object is assigned; adding or
        /// removing items in the same collection does not trigger it.
        /// </summary>
        public static readonly DependencyProperty HistoryEmailListProperty =
            DependencyProperty.Register("HistoryEmailList", typeof(ObservableCollection<string>),
            typeof(EmailSettingControl), new PropertyMetadata(HistoryEmailListPropertyChanged));

        private static void HistoryEmailListPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var emailSettingControl = (EmailSettingControl)d;
            emailSettingControl.HistoryEmailListPropertyChanged((ObservableCollection<string>)e.NewValue);
        }

        public EmailSettingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to null because the metadata supplies only a callback.
        /// </summary>
        public ObservableCollection<string> HistoryEmailList
        {
            get { return (ObservableCollection<string>)GetValue(HistoryEmailListProperty); }
            set { SetValue(HistoryEmailListProperty, value); }
        }

        /// <summary>
        /// WPF bindings set the dependency property directly and skip this setter, so logic added
        /// here would not run for bound values.
        /// </summary>
        public string From
        {
            get { return (string)GetValue(FromProperty); }
            set
            {
                SetValue(FromProperty, value);
            }
        }

        public string To
        {
            get { return (string)GetValue(ToProperty); }
            set
            {
                SetValue(ToProperty, value);
            }
        }

        public string Cc
        {
            get { return (string)GetValue(CcProperty); }
            set
            {
                SetValue(CcProperty, value);
            }
        }

        public string Subject
        {
            get { return (string)GetValue(SubjectProperty); }
            set
            {
                SetValue(SubjectProperty, value);
            }
        }

        public string Body
        {
            get { return (string)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        private void HistoryEmailListPropertyChanged(ObservableCollection<string> newValue)
        {
        }

        /// <summary>
        /// Returns whatever ValidationHelper.ValidateAll reports for this control.
        /// </summary>
        internal bool Validate()
        {
            var valid = ValidationHelper.ValidateAll(this);
            return valid;
        }
    }
}
