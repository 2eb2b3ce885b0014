/*
 * A WinForms panel that edits a TextCsvConnectMediator through a file path combo with a browse
 * button, a delimiter radio group, a custom delimiter box and a header check box. RefreshUI loads
 * the mediator into the controls with the change handlers detached, then calls fireChange once and
 * reattaches them. After that, every edit goes through valueChanged to fireChange. fireChange
 * writes all the controls back into the held mediator, enables the custom delimiter box only for
 * Customer and raises OnChange. SaveChanges copies the same values into a mediator passed in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;

namespace Quest.Toad.TextCsv
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed partial class TextCsvConnectionControl : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Set by RefreshUI; fireChange writes into it, so it must be assigned before any change
        /// handler runs.
        /// </summary>
        TextCsvConnectMediator _connectMediator;
        private Image _warningImage;
        public TextCsvConnectionControl()
        {
            InitializeComponent();
            this._warningImage = Global.ImageList.Images[199];
        }

#region BaseConnectionPropertiesPanel Members
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            RefreshUI(connectOptions);
        }

        public override void RefreshUI(ConnectMediator connectOptions)
        {
            this.cmbDataSources.TextChanged -= new System.EventHandler(this.valueChanged);
            this.ceColNameHeader.CheckStateChanged -= new System.EventHandler(this.valueChanged);
            this.teCustomDelimiter.EditValueChanged -= new System.EventHandler(this.valueChanged);
            this.rgDelimiter.SelectedIndexChanged -= new System.EventHandler(this.valueChanged);
            _connectMediator = connectOptions as TextCsvConnectMediator;
            try
            {
                this.cmbDataSources.Text = _connectMediator.DataSourceName;
                int index = (int)_connectMediator.Delimeter;
                // The radio index equals the enum value. A negative value is clamped to 0, the
                // first item.
                if (index < 0) index = 0;
                this.rgDelimiter.SelectedIndex = index;
                this.teCustomDelimiter.Text = null;
                if (_connectMediator.Delimeter == CsvDelimiter.Customer &&
                    !String.IsNullOrEmpty(_connectMediator.CustomerDelimeter))
                {
                    this.teCustomDelimiter.Text = _connectMediator.CustomerDelimeter;
                }
                this.ceColNameHeader.Checked = _connectMediator.ColNameHeader;

                // One explicit call syncs the enabled state of the custom delimiter box and
                // notifies listeners once, after all controls hold the loaded values.
                this.fireChange(null, new EventArgs());
            }
            finally
            {
                // Runs even when loading throws, for example when connectOptions is not a
                // TextCsvConnectMediator, _connectMediator is null and reading its members fails.
                this.cmbDataSources.TextChanged += new System.EventHandler(this.valueChanged);
                this.ceColNameHeader.CheckStateChanged += new System.EventHandler(this.valueChanged);
                this.teCustomDelimiter.EditValueChanged += new System.EventHandler(this.valueChanged);
                this.rgDelimiter.SelectedIndexChanged += new System.EventHandler(this.valueChanged);
            }
        }

        public override void SaveChanges(ConnectMediator connectOptions)
        {
            System.Diagnostics.Debug.Assert(connectOptions is TextCsvConnectMediator);
            TextCsvConnectMediator mediator = (TextCsvConnectMediator)(object)connectOptions;
            string fileName = this.cmbDataSources.Text.Trim();
            mediator.DataSourceName = fileName;
            mediator.Database = GetDatabase(fileName);
            mediator.Delimeter = (CsvDelimiter)this.rgDelimiter.SelectedIndex;
            // Unlike fireChange, this does not clear CustomerDelimeter first. The mediator keeps
            // its existing value unless Customer is chosen and the box has text.
            if (mediator.Delimeter == CsvDelimiter.Customer &&
                !String.IsNullOrEmpty(this.teCustomDelimiter.Text))
            {
                mediator.CustomerDelimeter = this.teCustomDelimiter.Text;
            }
            mediator.ColNameHeader = this.ceColNameHeader.Checked;
        }
#endregion 

        private string GetDatabase(string fileName)
        {
            string database = null;
            // Returns null for an empty name. Exceptions from Path.GetDirectoryName, such as
            // invalid path characters, are swallowed and also give null.
            if (String.IsNullOrEmpty(fileName)) return database;

            try
            {
                database = Path.GetDirectoryName(fileName);
            }
            catch { }
            return database;
        }

        private void cmbDataSources_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Equals(this.cmbDataSources.Properties.Buttons[0]))
            {
                OpenFileDialog dialog = new OpenFileDialog { Title = Global.GetString("Open cvs file"), Filter = "CSV files (*.csv)| *.csv|All files (*.*)| *.*" };
                if (dialog.ShowDialog().Equals(DialogResult.OK))
                {
                    // Stores the absolute path. Setting Text raises TextChanged, so fireChange
                    // updates the mediator.
                    FileInfo fileInfo = new FileInfo(dialog.FileName);
                    string filePath = fileInfo.FullName;
                    this.cmbDataSources.Text = filePath;
                }
            }
        }

        void fireChange(object sender, EventArgs e)
        {
            // Cleared first, so CustomerDelimeter ends up null unless Customer is selected and the
            // box has text.
            _connectMediator.CustomerDelimeter = null;
            _connectMediator.DataSourceName = this.cmbDataSources.Text.Trim();
            _connectMediator.Database = GetDatabase(this.cmbDataSources.Text.Trim());
            _connectMediator.Delimeter = (CsvDelimiter)this.rgDelimiter.SelectedIndex;
            if (_connectMediator.Delimeter == CsvDelimiter.Customer &&
                !String.IsNullOrEmpty(this.teCustomDelimiter.Text))
            {
                _connectMediator.CustomerDelimeter = this.teCustomDelimiter.Text;
            }
            _connectMediator.ColNameHeader = this.ceColNameHeader.Checked;

            this.teCustomDelimiter.Enabled = _connectMediator.Delimeter == CsvDelimiter.Customer;

            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        void valueChanged(object sender, EventArgs e)
        {
            this.fireChange(sender, e);
        }
    }
}
