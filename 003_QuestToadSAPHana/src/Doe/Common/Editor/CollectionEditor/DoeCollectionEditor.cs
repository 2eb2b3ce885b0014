using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.Common.Editor.CollectionEditor
{
    /// <summary>
    /// Property-grid editor for a collection property: opens a DoeCollectionEditorForm on the
    /// collection. Derived editors say, in CreateForm, how new items are made and whether the
    /// collection may be changed.
    /// </summary>
    public class DoeCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        protected virtual DoeCollectionEditorForm CreateForm(ITypeDescriptorContext context)
        {
            return new DoeCollectionEditorForm();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IList items = value as IList;
            if (items == null)
                return value;

            using (DoeCollectionEditorForm form = CreateForm(context))
            {
                form.Collection = items;
                form.ShowDialog();
            }
            return value;
        }
    }
}
