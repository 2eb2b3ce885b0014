/*
 * Settings panel where the user picks a top-N record limit (seeded at 500, digits only) and
 * whether to exclude the monitor's own process; callers read them via TopRecords and
 * ExcludeProcess. OK and Cancel both just close a hosting Slider.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.SQLInspector {
    public partial class SQLMonitorSettings : BaseUserImageListControl {

        public SQLMonitorSettings() {
            InitializeComponent();

        }


        private void buttonPanel_OKButtonClick(object sender, EventArgs e) {
            if (Parent is Slider) {
                (Parent as Slider).Close();
            }
        }

        private void buttonPanel_CancelButtonClick(object sender, EventArgs e) {
            if (Parent is Slider) {
                (Parent as Slider).Close();
            }
        }

        public IDbConnection Connection { get; set; }

        /// <summary>
        /// Unboxing cast, so it depends on EditValue holding a decimal, as the designer's seed
        /// value does.
        /// </summary>
        public decimal TopRecords => (decimal)seTop.EditValue;
        public bool ExcludeProcess => ceExcludeCurrent.Checked;
    }
}
