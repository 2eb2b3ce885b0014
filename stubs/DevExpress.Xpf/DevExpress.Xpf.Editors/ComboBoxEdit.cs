// Stand-in for DevExpress WPF (not served): an editable combo box (the WPF ComboBox) whose value is EditValue; it keeps a list of picked items for multi-select use.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public partial class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();

        public ComboBoxEdit()
        {
            IsEditable = true;
            SelectionChanged += (s, e) =>
            {
                PopupContentSelectionChanged?.Invoke(this, e);
                if (SelectedItem != null)
                    EditValue = SelectedItem;
            };
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        /// <summary>
        /// SelectedItems is never filled in this stub, so it stays empty, unlike DevExpress, where
        /// it holds the checked items of a multi-select editor.
        /// </summary>
        public IList SelectedItems { get { return selectedItems; } }

        public event EditValueChangedEventHandler EditValueChanged;

        public event SelectionChangedEventHandler PopupContentSelectionChanged;

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxEdit edit = (ComboBoxEdit)d;
            edit.Text = e.NewValue == null ? string.Empty : e.NewValue.ToString();
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }
    }
}
