/*
 * Keeps an invisible, borderless, minimized form that listens for system clock changes from Load
 * until FormClosing. On each change it drops cached time zone data, then has the email digest,
 * health check and domain schedulers recompute their timers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using RALLEREXService.BLL.ActiveDirectory;
using RALLEREXService.BLL.Email;
using RALLEREXService.BLL.HealthCheck;

namespace ToadBI.AppServer
{
    internal class HiddenForm : Form
    {
        private System.ComponentModel.IContainer components;
        public HiddenForm()
        {
            InitializeComponent();
        }

        private void HiddenForm_Load(object sender, EventArgs e)
        {
            SystemEvents.TimeChanged += SystemEvents_TimeChanged;
        }

        private void HiddenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detached on close so the static SystemEvents list no longer holds this form or calls
            // into it.
            SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
        }

        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            // Cleared first so the rescheduling calls below see the current time zone rules rather
            // than cached ones.
            TimeZoneInfo.ClearCachedData();
            EmailDigestManager.Instance.UpdateTimer();
            HealthCheckRoutine.Instance.UpdateSyncTimer();
            ADDomainManager.Instance.RescheduleTriggers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HiddenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HiddenForm";
            this.Text = "HiddenForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.HiddenForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HiddenForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
