/*
 * Builds the database-size page: two combo boxes of preset page sizes, two numeric editors for the
 * main IQ store size and reserve, and a raw-device check box whose handler enables or disables
 * both numeric editors. The typed properties convert between editors and ints: page sizes are
 * parsed from the combo text, and sizes are cast from the editors' decimal values. Each label is
 * added after its editor so it sits above it, since the last Top-docked control ends up uppermost.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    /// <summary>
    /// Wizard page with the page sizes of the catalog and of the main IQ store, the main IQ store
    /// size in MB, its reserve, and whether the database file is a raw device (sizes are then not
    /// given).
    /// </summary>
    public class PageSizeControl : BaseUserControlWithTrl
    {
        private readonly ComboBoxEdit comboBoxEdit_databasePageSize;
        private readonly ComboBoxEdit comboBoxEdit_mainIQStorePageSize;
        private readonly CalcEdit calcEdit_mainIQStoreSize;
        private readonly CalcEdit calcEdit_reserveDBSpaceSize;
        private readonly CheckEdit checkEdit_rawDevice;

        public PageSizeControl()
        {
            this.comboBoxEdit_databasePageSize = new ComboBoxEdit { Dock = DockStyle.Top };
            this.comboBoxEdit_databasePageSize.Properties.Items.AddRange(new object[] { "4096", "8192", "16384", "32768" });
            // Defaults before a caller sets anything are 4096 for the catalog and 131072 for the
            // IQ store, both among the preset items.
            this.comboBoxEdit_databasePageSize.Text = "4096";
            this.comboBoxEdit_mainIQStorePageSize = new ComboBoxEdit { Dock = DockStyle.Top };
            this.comboBoxEdit_mainIQStorePageSize.Properties.Items.AddRange(new object[] { "65536", "131072", "262144", "524288" });
            this.comboBoxEdit_mainIQStorePageSize.Text = "131072";
            this.calcEdit_mainIQStoreSize = new CalcEdit { Dock = DockStyle.Top, Minimum = 0, Maximum = int.MaxValue, Value = 100 };
            // The reserve's range starts at -1 and the size's at 0; both top out at int.MaxValue,
            // so the casts back to int in the properties cannot overflow.
            this.calcEdit_reserveDBSpaceSize = new CalcEdit { Dock = DockStyle.Top, Minimum = -1, Maximum = int.MaxValue, Value = 0 };
            this.checkEdit_rawDevice = new CheckEdit { Dock = DockStyle.Top, Text = Global.GetString("Database file is a raw device") };
            // Only Enabled changes; the values are kept and still returned by MainIQStoreSize and
            // ReserveIQStoreSize while raw device is checked.
            this.checkEdit_rawDevice.CheckedChanged += (s, e) =>
            {
                this.calcEdit_mainIQStoreSize.Enabled = !this.checkEdit_rawDevice.Checked;
                this.calcEdit_reserveDBSpaceSize.Enabled = !this.checkEdit_rawDevice.Checked;
            };
            this.Controls.Add(this.checkEdit_rawDevice);
            this.Controls.Add(this.calcEdit_reserveDBSpaceSize);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Main IQ store reserve (MB):") });
            this.Controls.Add(this.calcEdit_mainIQStoreSize);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Main IQ store size (MB):") });
            this.Controls.Add(this.comboBoxEdit_mainIQStorePageSize);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("IQ page size (bytes):") });
            this.Controls.Add(this.comboBoxEdit_databasePageSize);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Catalog page size (bytes):") });
        }

        public int DatabasePageSize
        {
            // The combo text must hold a whole number, or int.Parse throws; the setter writes any
            // number as text, not just one of the presets.
            get { return int.Parse(this.comboBoxEdit_databasePageSize.Text); }
            set { this.comboBoxEdit_databasePageSize.Text = value.ToString(); }
        }

        public int MainIQStorePageSize
        {
            get { return int.Parse(this.comboBoxEdit_mainIQStorePageSize.Text); }
            set { this.comboBoxEdit_mainIQStorePageSize.Text = value.ToString(); }
        }

        public int MainIQStoreSize
        {
            get { return (int)this.calcEdit_mainIQStoreSize.Value; }
            set { this.calcEdit_mainIQStoreSize.Value = value; }
        }

        public int ReserveIQStoreSize
        {
            get { return (int)this.calcEdit_reserveDBSpaceSize.Value; }
            set { this.calcEdit_reserveDBSpaceSize.Value = value; }
        }

        public bool DatabaseFileRawDevice
        {
            get { return this.checkEdit_rawDevice.Checked; }
            set { this.checkEdit_rawDevice.Checked = value; }
        }

        /// <summary>
        /// Hands out the reserve editor itself, so callers can reach it beyond its value.
        /// </summary>
        public CalcEdit CalcEditReserveDBSpaceSize
        {
            get { return this.calcEdit_reserveDBSpaceSize; }
        }
    }
}
