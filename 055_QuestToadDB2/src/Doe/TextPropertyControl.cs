using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Edits a text property in the modal property editor: the value is typed (or picked from the
    /// choices given) and taken over when the dialog is closed with OK; an empty text is null.
    /// </summary>
    public class TextPropertyControl : BaseUserControl, IPropertyEditor
    {
        private readonly ComboBox comboValue;
        private string value;

        public TextPropertyControl(params string[] choices)
        {
            comboValue = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDown };
            comboValue.Items.AddRange(choices);
            Controls.Add(comboValue);
            Height = comboValue.Height + 8;
        }

        object IPropertyEditor.Instance
        {
            set { }
        }

        /// <summary>Title of the dialog the control is shown in.</summary>
        public string Caption { get; set; }

        public object PropertyValue
        {
            get { return value; }
            set
            {
                this.value = value == null ? null : value.ToString();
                comboValue.Text = this.value ?? string.Empty;
            }
        }

        public void SaveChanges()
        {
            string text = comboValue.Text.Trim();
            value = text.Length == 0 ? null : text;
        }
    }

    /// <summary>
    /// Shows an object-valued property (a list of partitions, grantees...) in the modal property
    /// editor and hands the same object back; the object's own editor changes it.
    /// </summary>
    public class ObjectPropertyControl : BaseUserControl, IPropertyEditor
    {
        private readonly Label labelValue;
        private object value;

        public ObjectPropertyControl()
        {
            labelValue = new Label { Dock = DockStyle.Top, AutoSize = false };
            Controls.Add(labelValue);
            Height = labelValue.Height + 8;
        }

        object IPropertyEditor.Instance
        {
            set { }
        }

        public string Caption { get; set; }

        public object PropertyValue
        {
            get { return value; }
            set
            {
                this.value = value;
                labelValue.Text = value == null ? string.Empty : value.ToString();
            }
        }

        public void SaveChanges()
        {
        }
    }
}
