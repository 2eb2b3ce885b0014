/*
 * A wizard page where the user picks the backup media type and fills in the settings for that
 * type. The media combo holds ObjectWithText wrappers around eMediaType values. Each change of
 * selection hides every option panel and shows only those the chosen type uses. The folder list is
 * edited through folder dialogs by the Add, Change and Remove buttons. The public properties read
 * and write the controls directly, so the wizard owner reads the user's choices from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI.Backup
{
    public partial class BPImage : WizardStepControl
    {
        /// <summary>
        /// Folder paths in list order; the list keeps its entries even when a non-folder media type
        /// is chosen.
        /// </summary>
        public string[] BackupLocation
        {
            get
            {
                // Only strings are ever added to the list, so the items copy into a string array.
                string[] arr = new string[lstLocation.Items.Count];
                lstLocation.Items.CopyTo(arr, 0);

                return arr;
            }
        }

        public eMediaType MediaType
        {
            // Throws if nothing is selected, because the null SelectedItem cannot be unboxed to
            // ObjectWithText.
            get { return (eMediaType)((ObjectWithText)cmbMediaType.SelectedItem).Item; }
            // A fresh wrapper still finds the matching combo item, because struct equality
            // compares the wrapped boxed enum by value.
            set { cmbMediaType.SelectedItem = new ObjectWithText(value); }
        }

        public int NumberOfPerfomances
        {
            get { return (int)numNumberOfPerfomances.Value; }
            // NumericUpDown throws for values outside the designer range of 1 to 999.
            set { numNumberOfPerfomances.Value = value; }
        }

        public string ProvidersOptions
        {
            get { return txtProvidersOptions.Text; }
            set { txtProvidersOptions.Text= value; }
        }

        public string ProviderDLLFile
        {
            get { return txtVendorDLLFile.Text; }
            set { txtVendorDLLFile.Text= value; }
        }

        public BPImage()
        {
            // Must run first: it creates the controls and wires the SelectedIndexChanged handler
            // that the selection below relies on.
            InitializeComponent();

            cmbMediaType.Items.AddRange(new object[] { 
                new ObjectWithText (eMediaType.FileSystem),
                new ObjectWithText (eMediaType.Tape),
                new ObjectWithText (eMediaType.TSM),
                new ObjectWithText (eMediaType.XBSA),
                new ObjectWithText (eMediaType.VendorDLL) });

            // Selecting FileSystem fires cmbMediaType_SelectedIndexChanged, so the page starts
            // with only the folder list visible.
            cmbMediaType.SelectedItem = new ObjectWithText(eMediaType.FileSystem);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
            fb.Description = "Add new path for backup";
            if (fb.ShowDialog() == DialogResult.OK)
            {
                // A duplicate path is not added again, but it still becomes the selected entry.
                if (!lstLocation.Items.Contains(fb.SelectedPath))
                {
                    lstLocation.Items.Add(fb.SelectedPath);
                }
                lstLocation.SelectedItem = fb.SelectedPath;
            }
        }

        private void btnChange_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
            fb.Description = "This path will replace selecting path in list";
            if (fb.ShowDialog() == DialogResult.OK)
            {
                // A path already in the list is refused, even if it is the same as the selected
                // path.
                if (lstLocation.Items.Contains(fb.SelectedPath))
                {
                    MessageBox.Show("This path already exist", "Warning");
                    return;
                }

                // The new path is appended at the end instead of taking the removed item's
                // position.
                lstLocation.Items.Remove(lstLocation.SelectedItem);
                lstLocation.Items.Add(fb.SelectedPath);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("You are removing selecting path in list", "Remove path",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                // The index is read before removal so the selection can stay near where it was.
                int i = lstLocation.SelectedIndex;
                lstLocation.Items.Remove(lstLocation.SelectedItem);
                if (lstLocation.Items.Count > 0)
                {
                    // If the last item was removed, select the new last item. For example, with
                    // three items, removing index 2 leaves a count of 2, which equals i, so index
                    // 1 is selected. Removing index 0 selects index 0, the item that moved up.
                    lstLocation.SelectedIndex=(lstLocation.Items.Count == i) ? i - 1 : i;
                }
            }
        }

        private void lstLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnChange.Enabled =btnRemove.Enabled= !(lstLocation.SelectedIndex == -1);
        }

        private void cmbMediaType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // pnlPerfomances, pnlProvaidersOptions and pnlFile sit inside pnlTSM_XBSA_VendorDLL,
            // so the parent and the needed children must all be made visible.
            Panel[] arr=new Panel[] {pnlFileSystemTape,pnlTSM_XBSA_VendorDLL,pnlPerfomances, pnlProvaidersOptions, pnlFile};
            foreach (Panel p in arr)
            {
                p.Visible=false;
            }

            // A media type with no case here leaves every panel hidden.
            switch ((eMediaType)((ObjectWithText)cmbMediaType.SelectedItem).Item)
            {                
                case eMediaType.FileSystem:
                case eMediaType.Tape:
                    pnlFileSystemTape.Visible = true;
                    break;

                case eMediaType.TSM:
                case eMediaType.XBSA:
                    pnlPerfomances.Visible = true;
                    pnlTSM_XBSA_VendorDLL.Visible = true;
                    pnlProvaidersOptions.Visible = true;
                    break;
                case eMediaType.VendorDLL:
                    pnlPerfomances.Visible = true;
                    pnlTSM_XBSA_VendorDLL.Visible = true;
                    pnlFile.Visible = true;
                    break;                
            }
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The text box changes only when the dialog is confirmed.
                txtVendorDLLFile.Text = fd.FileName;
            }
        }
    }
}
