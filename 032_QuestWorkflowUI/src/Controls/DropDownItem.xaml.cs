/*
 * Renders one step row in a drop-down list, exposing its state (running, waiting, modified,
 * selected, progress, icon, name, secondary text) as dependency properties for bindings. DoubleRow
 * switches the step grid between a 30 and a 45 unit height. The context-menu button and the
 * built-in right-click path both refuse to open the menu while the step is waiting or running. The
 * secondary text is reloaded and shortened on load and on every resize until it fits its grid
 * column, measuring with FormattedText in the text block's own font. A hyperlink opens the silent
 * log file when it exists.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Quest.WorkflowEngine;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for DropDownItem.xaml
    /// </summary>
    public partial class DropDownItem : UserControl
    {
        /// <summary>
        /// Properties registered without metadata have no change callbacks; setting them affects
        /// only what binds to them.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(DropDownItem));
        public static readonly DependencyProperty ProgressIndeterminateProperty = DependencyProperty.Register("ProgressIndeterminate", typeof(bool), typeof(DropDownItem));
        /// <summary>
        /// Only DoubleRow among these registrations pushes a layout change in code, through the
        /// callback that resizes grStep.
        /// </summary>
        public static readonly DependencyProperty DoubleRowProperty = DependencyProperty.Register("DoubleRow", typeof(bool), typeof(DropDownItem), new PropertyMetadata(false, DoubleRowPropertyChanged));
        public static readonly DependencyProperty EnableDropDownProperty = DependencyProperty.Register("EnableDropDown", typeof(bool), typeof(DropDownItem));
        public static readonly DependencyProperty IsRunningProperty = DependencyProperty.Register("IsRunning", typeof(bool), typeof(DropDownItem));
        public static readonly DependencyProperty IsWaitingProperty = DependencyProperty.Register("IsWaiting", typeof(bool), typeof(DropDownItem));
        public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register("IsModified", typeof(bool), typeof(DropDownItem));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(DropDownItem));
        public static readonly DependencyProperty IsDragSignVisibleProperty = DependencyProperty.Register("IsDragSignVisible", typeof(bool), typeof(DropDownItem));
        public static readonly DependencyProperty IconPathProperty = DependencyProperty.Register("IconPath", typeof(Uri), typeof(DropDownItem));
        public static readonly DependencyProperty ItemNameProperty = DependencyProperty.Register("ItemName", typeof(string), typeof(DropDownItem));
        /// <summary>
        /// EditingEnabled is the one flag here that defaults to true; the other boolean properties
        /// start as false.
        /// </summary>
        public static readonly DependencyProperty EditingEnabledProperty = DependencyProperty.Register("EditingEnabled", typeof(bool), typeof(DropDownItem), new PropertyMetadata(true));
        public static readonly DependencyProperty SecondTextProperty = DependencyProperty.Register("SecondText", typeof(string), typeof(DropDownItem), new PropertyMetadata(SecondTextPropertyChanged));
        public static readonly DependencyProperty IsHyperlinkVisibleProperty = DependencyProperty.Register("IsHyperlinkVisible", typeof(bool), typeof(DropDownItem));

        private static void DoubleRowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DropDownItem)d).DoubleRowPropertyChanged(((bool)e.NewValue));
        }

        private static void SecondTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DropDownItem)d).SecondTextPropertyChanged(((string)e.NewValue));
        }

        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }

        public bool ProgressIndeterminate
        {
            get { return (bool)GetValue(ProgressIndeterminateProperty); }
            set { SetValue(ProgressIndeterminateProperty, value); }
        }

        public bool DoubleRow
        {
            get { return (bool)GetValue(DoubleRowProperty); }
            set { SetValue(DoubleRowProperty, value); }
        }

        /// <summary>
        /// Height for grStep: 45 when DoubleRow is true, otherwise 30.
        /// </summary>
        public int GridHeight
        {
            get { return DoubleRow ? 45 : 30; }
        }

        public bool EnableDropDown
        {
            get { return (bool)GetValue(EnableDropDownProperty); }
            set { SetValue(EnableDropDownProperty, value); }
        }

        public bool IsRunning
        {
            get { return (bool)GetValue(IsRunningProperty); }
            set { SetValue(IsRunningProperty, value); }
        }

        public bool IsWaiting
        {
            get { return (bool)GetValue(IsWaitingProperty); }
            set { SetValue(IsWaitingProperty, value); }
        }

        public bool IsModified
        {
            get { return (bool)GetValue(IsModifiedProperty); }
            set { SetValue(IsModifiedProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool IsDragSignVisible
        {
            get { return (bool)GetValue(IsDragSignVisibleProperty); }
            set { SetValue(IsDragSignVisibleProperty, value); }
        }

        public Uri IconPath
        {
            get { return (Uri)GetValue(IconPathProperty); }
            set { SetValue(IconPathProperty, value); }
        }

        public string ItemName
        {
            get { return (string)GetValue(ItemNameProperty); }
            set { SetValue(ItemNameProperty, value); }
        }

        public bool EditingEnabled
        {
            get { return (bool)GetValue(EditingEnabledProperty); }
            set { SetValue(EditingEnabledProperty, value); }
        }

        public string SecondText
        {
            get { return (string)GetValue(SecondTextProperty); }
            set { SetValue(SecondTextProperty, value); }
        }

        public bool IsHyperlinkVisible
        {
            get { return (bool)GetValue(IsHyperlinkVisibleProperty); }
            set { SetValue(IsHyperlinkVisibleProperty, value); }
        }

        public DropDownItem()
        {
            InitializeComponent();
        }

        private void BtContextImage_Click(object sender, RoutedEventArgs e)
        {
            // The item becomes selected on every click, even when the menu stays closed because
            // the step is busy or has no menu.
            IsSelected = true;
            if (!IsWaiting && !IsRunning && ContextMenu != null)
            {
                // Anchors the menu to the button, so it opens at the button and not at the
                // pointer.
                ContextMenu.PlacementTarget = btContextImage;
                ContextMenu.IsOpen = true;
            }
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            if (IsWaiting || IsRunning)
            {
                // Marking the event handled suppresses the right-click menu under the same waiting
                // or running condition that the button click checks.
                e.Handled = true;
            }

            base.OnContextMenuOpening(e);
        }

        private void DoubleRowPropertyChanged(bool newValue)
        {
            grStep.Height = GridHeight;
        }

        private void SecondTextPropertyChanged(string newValue)
        {
        }

        private void UcItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Column widths change with the control's size, so the fitting is redone on each
            // resize as well as on load.
            MeasureSecondText();
        }

        private void UcItem_Loaded(object sender, RoutedEventArgs e)
        {
            MeasureSecondText();
        }

        private void MeasureSecondText()
        {
            // Hidden text is left as it is, since measuring it would be meaningless.
            if (tbSecondText.Visibility == Visibility.Visible)
            {
                // Reloading the full SecondText first lets a wider column show more text again
                // instead of shortening an already shortened string.
                tbSecondText.Text = SecondText;
                // Each pass drops the last 8 characters and adds "...", a net loss of 5; a
                // 20-character text that never fits becomes 15, then 10, then 5, and stops once it
                // is 8 or shorter.
                while (tbSecondText.Text.Length > 8 && grStep.ColumnDefinitions[3].ActualWidth < MeasureString(tbSecondText))
                {
                    tbSecondText.Text = tbSecondText.Text.Substring(0, tbSecondText.Text.Length - 8) + "...";
                }
            }
        }

        private double MeasureString(TextBlock tb)
        {
            // Width is computed from the block's own font family, style, weight, stretch and size
            // with a pixels-per-dip of 1; the brush does not affect the measured width.
            var formattedText = new FormattedText(
                tb.Text,
                System.Globalization.CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch),
                tb.FontSize,
                Brushes.Black, new NumberSubstitution(),
                1);

            return formattedText.Width;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process for the silent log file path only when that file exists; otherwise
            // the click does nothing, and the navigation URI in the event is not used.
            if (System.IO.File.Exists(WorkflowLogging.SilentLogFile))
            {
                Process.Start(new ProcessStartInfo(WorkflowLogging.SilentLogFile));
            }
        }
    }
}
