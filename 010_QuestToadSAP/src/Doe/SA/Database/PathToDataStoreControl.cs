/*
 * Shows two path boxes, each under its label, and exposes their text both as string properties and
 * as the TextEdit controls themselves. The strings pass through as typed, with no trimming or
 * check that a path exists.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    /// <summary>
    /// Wizard page naming the files the new database is kept in: the catalog (database) file and
    /// the main IQ store.
    /// </summary>
    public class PathToDataStoreControl : BaseUserControlWithTrl
    {
        private readonly TextEdit textEdit_databaseFile;
        private readonly TextEdit textEdit_mainIQStoreFile;

        public PathToDataStoreControl()
        {
            this.textEdit_databaseFile = new TextEdit { Dock = DockStyle.Top };
            this.textEdit_mainIQStoreFile = new TextEdit { Dock = DockStyle.Top };
            // The main IQ store box goes in first because the last Top-docked control is placed
            // uppermost, which puts the database file path at the top of the page.
            this.Controls.Add(this.textEdit_mainIQStoreFile);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Path of main IQ store file:") });
            this.Controls.Add(this.textEdit_databaseFile);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Path of database file:") });
        }

        public string PathToDatabaseFile
        {
            get { return this.textEdit_databaseFile.Text; }
            set { this.textEdit_databaseFile.Text = value; }
        }

        public string PathToMainIQStore
        {
            get { return this.textEdit_mainIQStoreFile.Text; }
            set { this.textEdit_mainIQStoreFile.Text = value; }
        }

        /// <summary>
        /// Gives callers the editor itself rather than its text.
        /// </summary>
        public TextEdit TextEditDatabaseFile
        {
            get { return this.textEdit_databaseFile; }
        }

        public TextEdit TextEditMainIQStoreFile
        {
            get { return this.textEdit_mainIQStoreFile; }
        }
    }
}
