/*
 * Wizard page that lets the user pick either one trigger time or a time window, plus an optional
 * start date, and exposes those choices as formatted strings. The radio group and the check box
 * both send their change events to UpdateUIStatus, which enables only the editors that belong to
 * the current choice. Callers read the Is... flags to know which string properties apply.
 */
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard {
    public partial class SelectTimeAndDateControl : Doe.Base.Controls.BaseWizardPageInnerControl {
        public SelectTimeAndDateControl() {
            InitializeComponent();
            // Runs once after the designer values are in place, so the enabled states match before
            // any change event fires.
            UpdateUIStatus();
        }

        private void rgTriggerEventAt_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateUIStatus();
        }

        private void ceTriggerDate_CheckedChanged(object sender, EventArgs e) {
            UpdateUIStatus();
        }

        /// <summary>
        /// Index 0 is the "at" item and 1 is the "between" item; with no selection (-1), the
        /// single-time editor stays enabled.
        /// </summary>
        private void UpdateUIStatus() {
            teTriggerAt.Enabled =  rgTriggerEventAt.SelectedIndex == 0 || rgTriggerEventAt.SelectedIndex == -1;
            teTriggerBetweenStart.Enabled = rgTriggerEventAt.SelectedIndex == 1;
            teTriggerBetweenEnd.Enabled = rgTriggerEventAt.SelectedIndex == 1;
            deTriigerDate.Enabled = ceTriggerDate.Checked;
        }

        public bool IsTriggerAt {
            get {
                return rgTriggerEventAt.SelectedIndex == 0;
            }
        }

        public bool IsTriggerBetween {
            get {
                return rgTriggerEventAt.SelectedIndex == 1;
            }
        }

        public bool IsTriggerOnDate {
            get {
                return ceTriggerDate.Checked;
            }
        }

        public string TriggerAt {
            get {
                return ((DateTime)teTriggerAt.EditValue).ToString("HH:mm");
            }
        }
        public string TriggerBetweenStart {
            get {
                return ((DateTime)teTriggerBetweenStart.EditValue).ToString("HH:mm");
            }
        }
        public string TriggerBetweenEnd {
            get {
                return ((DateTime)teTriggerBetweenEnd.EditValue).ToString("HH:mm");
            }
        }
        public string TriggerDate {
            get {
                return ((DateTime)deTriigerDate.EditValue).ToString("yyyy-MM-dd");
            }
        }
    }
}
