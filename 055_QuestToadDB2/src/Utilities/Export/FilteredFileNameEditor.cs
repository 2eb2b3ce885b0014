/*
 * Supplies a modal property editor that picks a file name through an open-file dialog filtered by
 * export formats. The dialog does not require the file or its folder to exist, so it can name a
 * file that has not been written yet.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace Quest.Toad.DB2.Utilities.Export
{
    class FilteredFileNameEditor : UITypeEditor
    {
        /// <summary>
        /// Holds six description-and-pattern pairs separated by |. Assign a different list through
        /// FilterString before EditValue runs.
        /// </summary>
        private string filterString = @"Integrated Exchange Format|*.ixf" +
                                @"|Non-delimited ASCII Format|*.asc" +
                                @"|Delimited ASCII Format|*.del" +
                                @"|Work Sheet Format|*.wsf" +
                                @"|Excel Format|*.xls" +
                                @"|All Formats|*.*";
        private readonly OpenFileDialog ofd = new OpenFileDialog();

        public string FilterString
        {
            get { return filterString; }
            set { filterString = value; }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ofd.FileName = value.ToString();
            ofd.Filter = filterString;
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = false;
            ofd.Multiselect = false;
            // On cancel, the base editor returns the incoming value, leaving the property
            // unchanged. The value must be non-null because it seeds the dialog.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return ofd.FileName;
            }
            return base.EditValue(context, provider, value);
        }
    }
}
