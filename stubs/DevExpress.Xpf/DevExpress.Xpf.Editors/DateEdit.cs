// Stand-in for DevExpress WPF (not served): a date editor (the WPF DatePicker) whose value is EditValue/DateTime.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public partial class DateEdit : DatePicker
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(DateEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public DateEdit()
        {
            SelectedDateChanged += (s, e) => EditValue = SelectedDate;
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public DateTime DateTime
        {
            get { return SelectedDate ?? DateTime.MinValue; }
            set { SelectedDate = value; }
        }

        /// <summary>
        /// This stub raises a plain event, so it does not route through the element tree;
        /// DevExpress raises it as a routed event.
        /// </summary>
        public event EditValueChangedEventHandler EditValueChanged;

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateEdit edit = (DateEdit)d;
            DateTime? value = e.NewValue as DateTime?;
            if (edit.SelectedDate != value)
                edit.SelectedDate = value;
            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }
    }
}
