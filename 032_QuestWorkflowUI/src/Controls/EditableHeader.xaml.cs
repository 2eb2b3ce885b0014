/*
 * Shows a name as a read-only label that turns into a text box for in-place renaming. A
 * double-click or StartEditing hides the label, shows the text box and stores the text at that
 * moment in _oldValue. Return or losing focus commits through EndEditing(true), while Escape or a
 * change of EditingEnabled reverts through EndEditing(false). A commit raises HeaderNameChanging,
 * which can veto it, then writes HeaderName and raises HeaderNameChanged. The label text comes
 * from DisplayName, which shortens long names to a width-based limit kept in _maxChars and marks
 * modified items with a trailing asterisk.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for EditableHeader.xaml
    /// </summary>
    public partial class EditableHeader
    {
        /// <summary>
        /// Set from the setFocus argument of StartEditing; while true, a save raises both name
        /// events even if the text was not changed.
        /// </summary>
        private bool firstRun;

        #region Public events

        /// <summary>
        /// Raised after a save has already written HeaderName, under the same changed-or-firstRun
        /// condition as HeaderNameChanging.
        /// </summary>
        public event EventHandler HeaderNameChanged;

        /// <summary>
        /// Raised before a save is applied; a handler that sets Cancel keeps the text box open and
        /// leaves HeaderName as it was.
        /// </summary>
        public event CancelEventHandler HeaderNameChanging;

        #endregion

        #region Public properties

        /// <summary>
        /// Defaults to an empty string; its callback copies every new value into both the text box
        /// and the label.
        /// </summary>
        public static readonly DependencyProperty HeaderNameProperty =
            DependencyProperty.Register("HeaderName", typeof(string),
            typeof(EditableHeader), new PropertyMetadata(string.Empty, HeaderTextPropertyChanged));

        /// <summary>
        /// Each static callback casts the sender to the owning control, the only type these
        /// properties are registered on, and forwards the new value to the instance handler of the
        /// same name.
        /// </summary>
        private static void HeaderTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableHeader = (EditableHeader)d;
            editableHeader.HeaderTextPropertyChanged((string)e.NewValue);
        }

        /// <summary>
        /// Defaults to 12 and is applied to both the text box and the label, so the two line up
        /// when they swap.
        /// </summary>
        public static readonly DependencyProperty HeaderFontSizeProperty =
            DependencyProperty.Register("HeaderFontSize", typeof(int),
            typeof(EditableHeader), new PropertyMetadata(12, HeaderFontSizePropertyChanged));

        private static void HeaderFontSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableHeader = (EditableHeader)d;
            editableHeader.HeaderFontSizePropertyChanged((int)e.NewValue);
        }

        /// <summary>
        /// Defaults to true; when false, StartEditing only reselects text in a box that already has
        /// keyboard focus.
        /// </summary>
        public static readonly DependencyProperty EditingEnabledProperty =
            DependencyProperty.Register("EditingEnabled", typeof(bool),
            typeof(EditableHeader), new PropertyMetadata(true, EditingEnabledPropertyChanged));

        private static void EditingEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableHeader = (EditableHeader)d;
            editableHeader.EditingEnabledPropertyChanged((bool)e.NewValue);
        }

        /// <summary>
        /// No default brush; a null value leaves the label's current foreground in place.
        /// </summary>
        public static readonly DependencyProperty HeaderColorProperty =
            DependencyProperty.Register("HeaderColor", typeof(SolidColorBrush),
            typeof(EditableHeader), new PropertyMetadata(null, HeaderColorPropertyChanged));

        private static void HeaderColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableHeader = (EditableHeader)d;
            editableHeader.HeaderColorPropertyChanged((SolidColorBrush)e.NewValue);
        }

        public static readonly DependencyProperty IsDraggableProperty =
           DependencyProperty.Register("IsDraggable", typeof(bool),
           typeof(EditableHeader), new PropertyMetadata(false, IsDraggablePropertyChanged));

        private static void IsDraggablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableHeader = (EditableHeader)d;
            editableHeader.IsDraggablePropertyChanged((bool)e.NewValue);
        }

        /// <summary>
        /// When true, DisplayName appends an asterisk to the label text.
        /// </summary>
        public static readonly DependencyProperty IsModifiedProperty =
           DependencyProperty.Register("IsModified", typeof(bool),
           typeof(EditableHeader), new PropertyMetadata(false, IsModifiedPropertyChanged));

        private static void IsModifiedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableHeader = (EditableHeader)d;
            editableHeader.IsModifiedPropertyChanged((bool)e.NewValue);
        }

        /// <summary>
        /// Has no change callback, and nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty ExtensionProperty =
            DependencyProperty.Register("Extension", typeof(string), typeof(EditableHeader), new PropertyMetadata(""));

        /// <summary>
        /// Label text for HeaderName. Example: with _maxChars 30 and a 40-character name, the
        /// result is the first 20 characters, "...", and the last 5, giving 28 characters, then "*"
        /// if IsModified.
        /// </summary>
        private string DisplayName
        {
            get
            {
                var result = HeaderName;
                try
                {
                    // Needs _maxChars of at least 10; SizeChanged can set it below that, and a
                    // narrow control then shows the full name. The finally appends
                    // the "*".
                    if (!string.IsNullOrWhiteSpace(HeaderName) && _maxChars >= 10 && HeaderName.Length > _maxChars)
                        result = HeaderName.Substring(0, _maxChars - 10) + "..." + HeaderName.Substring(HeaderName.Length - 5, 5);
                }
                finally
                {
                    if (IsModified)
                        result += "*";
                }
                return result;
            }
        }

        /// <summary>
        /// Editing state is read from the text box visibility rather than kept in a separate flag.
        /// </summary>
        public bool IsEditing => txProjectNameBox.Visibility == Visibility.Visible;

        public string HeaderName
        {
            get { return (string)GetValue(HeaderNameProperty); }
            set { SetValue(HeaderNameProperty, value); }
        }

        public int HeaderFontSize
        {
            get { return (int)GetValue(HeaderFontSizeProperty); }
            set { SetValue(HeaderFontSizeProperty, value); }
        }

        public bool EditingEnabled
        {
            get { return (bool)GetValue(EditingEnabledProperty); }
            set { SetValue(EditingEnabledProperty, value); }
        }

        public SolidColorBrush HeaderColor
        {
            get { return (SolidColorBrush)GetValue(HeaderColorProperty); }
            set { SetValue(HeaderColorProperty, value); }
        }

        public bool IsDraggable
        {
            get { return (bool)GetValue(IsDraggableProperty); }
            set { SetValue(IsDraggableProperty, value); }
        }

        #endregion

        #region Control properties

        /// <summary>
        /// Text of the box when editing started; a revert restores it and a save compares against
        /// it.
        /// </summary>
        private string _oldValue;

        /// <summary>
        /// Label character budget: 30 at construction, then the control width divided by 8.
        /// </summary>
        private int _maxChars;
        #endregion

        public bool IsModified
        {
            get { return (bool)GetValue(IsModifiedProperty); }
            set { SetValue(IsModifiedProperty, value); }
        }

        public string Extension
        {
            get { return (string)GetValue(ExtensionProperty); }
            set { SetValue(ExtensionProperty, value); }
        }

        /// <summary>
        /// May hold uncommitted text while editing, unlike HeaderName.
        /// </summary>
        public string CurrentText
        {
            get
            {
                return txProjectNameBox.Text;
            }
        }

        public EditableHeader()
        {
            InitializeComponent();
            _maxChars = 30;
            SizeChanged += EditableHeader_SizeChanged;
            DataContextChanged += EditableHeader_DataContextChanged;
        }

        /// <summary>
        /// Adds the rename hint unless the DataContext is a WorkflowElementViewModel whose
        /// HideToolTip is true; any other or null DataContext gets the hint.
        /// </summary>
        private void EditableHeader_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(DataContext is ViewModels.WorkflowElementViewModel workflowElementViewModel) || !workflowElementViewModel.HideToolTip)
            {
                ucHeader.ToolTip = new ToolTip { Content = "Double-click this item to rename" };
            }
        }
        #region Control properties change
        /// <summary>
        /// Width 200 gives 200 / 8 = 25, above 20, so the label is rebuilt at once. Width 160 gives
        /// 20, which updates _maxChars but leaves the label until the next text, IsModified or
        /// edit-end refresh. A zero width, as before layout, is ignored.
        /// </summary>
        private void EditableHeader_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //*-8 - It is on experience measure to fit the characters in the textblock            
            if (this.ActualWidth > 0)
            {
                _maxChars = (int)(this.ActualWidth) / 8;

                if (_maxChars > 20)
                {
                    txProjectNameLabel.Text = DisplayName;
                }
            }
        }

        /// <summary>
        /// A null brush is ignored, so clearing HeaderColor keeps the last color.
        /// </summary>
        private void HeaderColorPropertyChanged(SolidColorBrush color)
        {
            if (color != null)
                txProjectNameLabel.Foreground = color;
        }

        /// <summary>
        /// Overwrites the text box as well, so a HeaderName change that arrives during an edit
        /// replaces the typed text.
        /// </summary>
        private void HeaderTextPropertyChanged(string name)
        {
            txProjectNameBox.Text = name;
            txProjectNameLabel.Text = DisplayName;
        }

        private void HeaderFontSizePropertyChanged(int size)
        {
            txProjectNameBox.FontSize = size;
            txProjectNameLabel.FontSize = size;
        }

        /// <summary>
        /// Any change of the flag ends an open edit without saving and reverts to _oldValue; when
        /// not editing, EndEditing(false) returns at its IsEditing check.
        /// </summary>
        private void EditingEnabledPropertyChanged(bool editing)
        {
            EditingEnabled = editing;
            EndEditing(false);
        }

        /// <summary>
        /// Only updates a ToolTip already assigned by the DataContext handler; with none, the drag
        /// hint is not shown.
        /// </summary>
        private void IsDraggablePropertyChanged(bool isDraggable)
        {
            if (ucHeader.ToolTip is ToolTip tp)
                tp.Content = (isDraggable ? "Drag to change order\n" : string.Empty) + "Double-click this item to rename";
        }

        /// <summary>
        /// Rebuilds the label so the asterisk appears or disappears at once.
        /// </summary>
        private void IsModifiedPropertyChanged(bool isModified)
        {
            txProjectNameLabel.Text = DisplayName;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A call while the box already has keyboard focus only reselects the text. Otherwise, when
        /// editing is enabled, the label and extension are hidden, the current text is saved for a
        /// later revert, and the box gets logical focus in this control's focus scope.
        /// </summary>
        public void StartEditing(bool setFocus = false)
        {
            if (txProjectNameBox.IsKeyboardFocused)
            {
                txProjectNameBox.SelectAll();
                return;
            }

            if (EditingEnabled)
            {
                txProjectNameBox.Visibility = Visibility.Visible;
                txExtension.Visibility = txProjectNameLabel.Visibility = Visibility.Hidden;
                _oldValue = txProjectNameBox.Text;
                txProjectNameBox.SelectAll();
                firstRun = setFocus;
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), txProjectNameBox);
            }
        }

        /// <summary>
        /// The veto runs first, so a cancelled save returns before the view switches back. A save
        /// writes HeaderName, whose callback refreshes box and label, and raises HeaderNameChanged
        /// only for changed text or firstRun. A revert writes _oldValue back to both HeaderName and
        /// the box.
        /// </summary>
        public void EndEditing(bool saveValue)
        {
            if (saveValue && HeaderNameChanging != null)
            {
                if (txProjectNameBox.Text != _oldValue || firstRun)
                {
                    var e = new CancelEventArgs();
                    HeaderNameChanging(this, e);
                    if (e.Cancel)
                        return;
                }
            }

            if (!IsEditing)
                return;
            txExtension.Visibility = txProjectNameLabel.Visibility = Visibility.Visible;
            txProjectNameBox.Visibility = Visibility.Hidden;

            if (saveValue)
            {
                HeaderName = txProjectNameBox.Text;
                if (HeaderNameChanged != null && (txProjectNameBox.Text != _oldValue || firstRun))
                    HeaderNameChanged(this, new EventArgs());
            }
            else
                HeaderName = txProjectNameBox.Text = _oldValue;
            // Dependency property callbacks run only when the value actually changes, so this
            // refresh covers a save or revert that leaves HeaderName equal to its previous value.
            txProjectNameLabel.Text = DisplayName;
        }

        #endregion

        #region Control events

        /// <summary>
        /// Handlers may set Cancel to keep the box in edit mode when it loses focus.
        /// </summary>
        public CancelEventHandler LostFocus;

        /// <summary>
        /// Losing focus commits the edit unless a LostFocus handler cancels it.
        /// </summary>
        private void txProjectNameBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (LostFocus != null)
            {
                var evnt = new CancelEventArgs();
                LostFocus(sender, evnt);
                if (evnt.Cancel)
                    return;
            }
            EndEditing(true);
        }

        /// <summary>
        /// Return commits and Escape reverts; other keys are left to the text box.
        /// </summary>
        private void txProjectNameBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                EndEditing(true);
            }
            else if (e.Key == Key.Escape)
            {
                EndEditing(false);
            }
        }

        /// <summary>
        /// Handled in the preview phase, so the second click of a double-click starts editing and
        /// does not reach the elements inside.
        /// </summary>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                StartEditing();
                e.Handled = true;
            }
        }

        #endregion
    }
}
