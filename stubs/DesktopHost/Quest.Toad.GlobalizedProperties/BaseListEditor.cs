// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>A property grid drop-down listing the items GetItems gives; the chosen item's value is the new value.</summary>
    public abstract class BaseListEditor : UITypeEditor
    {
        public sealed class ListItem
        {
            public ListItem(string text, object value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; private set; }
            public object Value { get; private set; }

            public override string ToString() { return Text; }
        }

        protected abstract ArrayList GetItems(ITypeDescriptorContext context, object value);

        /// <summary>The value the chosen item gives the property.</summary>
        protected virtual object ApplyItem(ITypeDescriptorContext context, object item)
        {
            return ((ListItem)item).Value;
        }

        /// <summary>Whether an item stands for the property's current value.</summary>
        protected virtual bool CompareItem(object value, object item)
        {
            return Equals(value, ((ListItem)item).Value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null)
                return value;
            ListBox list = new ListBox { BorderStyle = BorderStyle.None };
            foreach (object item in GetItems(context, value))
            {
                int index = list.Items.Add(item);
                if (CompareItem(value, item))
                    list.SelectedIndex = index;
            }
            list.Click += (s, e) => service.CloseDropDown();
            service.DropDownControl(list);
            return list.SelectedItem == null ? value : ApplyItem(context, list.SelectedItem);
        }
    }
}
