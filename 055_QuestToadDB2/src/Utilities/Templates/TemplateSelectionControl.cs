using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Templates
{
    /// <summary>
    /// Edits a z/OS utility's data set (DD) name property: the name of a TEMPLATE or a DD name,
    /// typed or kept; the value is taken over when the dialog is closed with OK.
    /// </summary>
    public sealed class TemplateSelectionControl : BaseUserControl, IPropertyEditor
    {
        private readonly ComboBox comboTemplate;
        private string value;

        public TemplateSelectionControl()
        {
            comboTemplate = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDown };
            Controls.Add(comboTemplate);
            Height = comboTemplate.Height + 8;
        }

        object IPropertyEditor.Instance
        {
            set { }
        }

        public object PropertyValue
        {
            get { return value; }
            set
            {
                this.value = value as string;
                comboTemplate.Text = this.value ?? string.Empty;
            }
        }

        public void SaveChanges()
        {
            string text = comboTemplate.Text.Trim();
            value = text.Length == 0 ? null : text.ToUpperInvariant();
        }
    }
}
