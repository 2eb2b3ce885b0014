// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Property grid editor offering the values of the list a [ComboBox] attribute names.</summary>
    public partial class ComboBoxEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || context.PropertyDescriptor == null) return value;
            var attr = (ComboBoxAttribute)context.PropertyDescriptor.Attributes[typeof(ComboBoxAttribute)];
            if (attr == null) return value;
            var listProperty = TypeDescriptor.GetProperties(context.Instance)[attr.ListProperty];
            var items = listProperty == null ? null : listProperty.GetValue(context.Instance) as IEnumerable;
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (items == null || service == null) return value;
            var list = new ListBox { BorderStyle = BorderStyle.None };
            foreach (object item in items) list.Items.Add(item);
            list.SelectedItem = value;
            list.Click += (s, e) => service.CloseDropDown();
            service.DropDownControl(list);
            return list.SelectedItem ?? value;
        }
    }
}
