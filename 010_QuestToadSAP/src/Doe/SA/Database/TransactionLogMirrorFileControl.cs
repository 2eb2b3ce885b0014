/*
 * Lets the user enter or browse for a transaction log mirror file path. The browse button opens a
 * file dialog, and AdjustFileExtensionSuffix makes the chosen path end in .mlg, warning the user
 * when it has to change the extension, before the result is written into the text box.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.Base.Controls;
using DevExpress.XtraEditors;
using System.Text.RegularExpressions;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    public partial class TransactionLogMirrorFileControl : BaseUserControlWithTrl
    {
        public TransactionLogMirrorFileControl()
        {
            InitializeComponent();
        }
        public string PathOfTransactionLogMirrorFile
        {
            get { return this.textEdit_transactionMirrorLogFile.Text; }
            set { this.textEdit_transactionMirrorLogFile.Text = value; }
        }

        public TextEdit TextEditTransactionLogMirrorFile
        {
            get { return this.textEdit_transactionMirrorLogFile; }
        }
        private void simpleButton_transactionMirrorLogFile_Click(object sender, EventArgs e)
        {
            DialogResult result = openFileDialogTranLogMirrorFile.ShowDialog();
            // Both OK and Yes count as acceptance; any other result leaves the text box unchanged.
            if (DialogResult.Yes == result || DialogResult.OK == result)
            {
                string filePath = this.openFileDialogTranLogMirrorFile.FileName;
                
                filePath = AdjustFileExtensionSuffix(filePath, ".mlg", "Database file must be end up with .mlg!!");
                this.textEdit_transactionMirrorLogFile.Text = filePath;
            }
        }
        /// can adjust filePath suffix with Suffix but not reove midle suffixs, only end of the file 
        private string AdjustFileExtensionSuffix(string filePath, string suffix, string errorMsg)
        {
            // If the path or the suffix is empty, the path is returned as it is and no message is
            // shown.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(suffix))
            {
                return filePath;
            }

            // The check trims both strings and is case-sensitive, so "MIRROR.MLG" fails against
            // ".mlg" and triggers the message and replacement.
            if (!filePath.Trim().EndsWith(suffix.Trim()))
            {
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    MessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK);
                }
                // Only the last dot-extension is replaced: "C:\data\mirror.log" becomes
                // "C:\data\mirror.mlg", and "a.log.bak" becomes "a.log.mlg"; a path with no
                // extension matches nothing and is returned unchanged.
                Regex reg = new Regex(@"\.\w+$");
                // Adds a leading dot when it is missing, so "mlg" becomes ".mlg".
                suffix = suffix.Trim().StartsWith(".") ? suffix.Trim() : "." + suffix;
                filePath = reg.Replace(filePath, suffix);
            }
            return filePath;
        }
    }
}
