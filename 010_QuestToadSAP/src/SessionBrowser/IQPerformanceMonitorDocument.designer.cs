using DevExpress.XtraTab;
using System.Windows.Forms;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.SessionBrowser
{
    partial class IQPerformanceMonitorDocument
    {      
        private System.ComponentModel.IContainer components = null;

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
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_performanceMonitor = new DevExpress.XtraTab.XtraTabPage();
            this.iqPerfomanceMonitorControl = new Quest.Toad.SAP.SessionBrowser.IQPerformanceMonitorControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage_performanceMonitor.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, null);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 24);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(616, 461);
            this.xtraTabControl1.TabIndex = 4;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_performanceMonitor});
            // 
            // xtraTabPage_performanceMonitor
            // 
            this.xtraTabPage_performanceMonitor.Controls.Add(this.iqPerfomanceMonitorControl);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_performanceMonitor, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_performanceMonitor, "");
            this.xtraTabPage_performanceMonitor.Name = "xtraTabPage_performanceMonitor";
            this.xtraTabPage_performanceMonitor.Size = new System.Drawing.Size(610, 433);
            this.xtraTabPage_performanceMonitor.Text = "Performance Monitor";
            // 
            // iqPerfomanceMonitorControl
            // 
            this.iqPerfomanceMonitorControl.Connection = null;
            this.iqPerfomanceMonitorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.iqPerfomanceMonitorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.iqPerfomanceMonitorControl, "");
            this.iqPerfomanceMonitorControl.Location = new System.Drawing.Point(0, 0);
            this.iqPerfomanceMonitorControl.Name = "iqPerfomanceMonitorControl";
            this.iqPerfomanceMonitorControl.Size = new System.Drawing.Size(610, 433);
            this.iqPerfomanceMonitorControl.TabIndex = 0;
            // 
            // IQPerformanceMonitorDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IQSessionBrowserDocument";            
            this.Controls.SetChildIndex(this.xtraTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage_performanceMonitor.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage_performanceMonitor;
        private IQPerformanceMonitorControl iqPerfomanceMonitorControl;
    }
}
