// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>An item of a combo box (its value is what is shown).</summary>
    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }

        public object Value { get; set; }

        public override string ToString() { return System.Convert.ToString(Value); }
    }
}
