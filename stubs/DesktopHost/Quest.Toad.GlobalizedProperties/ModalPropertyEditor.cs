// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>
    /// Edits a property in a dialog holding the control its PropertyEditorType attribute names
    /// (an <see cref="IPropertyEditor"/>); OK saves and hands back the control's value.
    /// </summary>
    public class ModalPropertyEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.PropertyDescriptor == null)
                return value;
            PropertyEditorTypeAttribute attribute = context.PropertyDescriptor.Attributes[typeof(PropertyEditorTypeAttribute)] as PropertyEditorTypeAttribute;
            if (attribute == null)
                return value;

            Control control = (Control)Activator.CreateInstance(attribute.EditorType);
            IPropertyEditor editor = (IPropertyEditor)control;
            editor.Instance = context.Instance;
            editor.PropertyValue = value;
            using (Form form = new Form())
            {
                form.Text = context.PropertyDescriptor.DisplayName;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new System.Drawing.Size(Math.Max(control.Width, 300), control.Height + 40);
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK)
                    return value;
            }
            editor.SaveChanges();
            return editor.PropertyValue;
        }
    }
}
