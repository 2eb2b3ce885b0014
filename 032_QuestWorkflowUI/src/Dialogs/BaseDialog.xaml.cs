/*
 * Serves as a shared base window for the dialogs: each dialog is owned by the application's main
 * form and closes when Escape is pressed.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;
using Quest.Toad.Util;
using Quest.WorkflowUI.Common.Themes;

namespace Quest.WorkflowUI.Dialogs
{
    public class BaseDialog : Window
    {
        /// <summary>
        /// Making the main form the native owner keeps the dialog above it. Escape is caught in
        /// PreviewKeyDown, so it closes the dialog before child controls can handle the key.
        /// </summary>
        public BaseDialog()
        {
            (new WindowInteropHelper(this)).Owner = Quest.Toad.Util.Global.MainForm.Handle;
            this.PreviewKeyDown += HandleEsc;
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }
    }
}
