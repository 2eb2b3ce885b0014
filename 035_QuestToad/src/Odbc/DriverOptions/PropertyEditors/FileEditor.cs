/*
 * Property-grid editor that opens a modal dialog for choosing an Access workgroup (.mdw) file.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Quest.Toad.Odbc.DriverOptions.PropertyEditors {

    internal sealed class FileEditor : UITypeEditor {

        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the chosen path when the dialog ends with OK. On any other result, the incoming
        /// value is returned unchanged.
        /// </summary>
        public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value ) {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Microsoft Access Workgroup File (*.mdw)|*.mdw";
            if (dlg.ShowDialog().Equals( DialogResult.OK )) {
                return dlg.FileName;
            }
            return value;
        }
    }
}
