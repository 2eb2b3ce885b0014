namespace DorleRia.General.UI
{
    partial class DoubleProgressCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_progresswcancelctrlSource = 
                new ProgressWCancelCtrl(  );
            this.m_progresswcancelctrlTarget =
                new ProgressWCancelCtrl( );

            this.SuspendLayout();
            // 
            // m_progresswcancelctrlSource
            // 
            this.m_progresswcancelctrlSource.AbortEnable = false;
            this.m_progresswcancelctrlSource.CancelButtonVisible = false;
            this.m_progresswcancelctrlSource.Dock =
                System.Windows.Forms.DockStyle.Top;
            this.m_progresswcancelctrlSource.Location =	
                new System.Drawing.Point(0, 0);
            this.m_progresswcancelctrlSource.Name =
                "m_progresswcancelctrlSource";
            this.m_progresswcancelctrlSource.ProgressImageHelper =
                null;
            this.m_progresswcancelctrlSource.Size = 
                new System.Drawing.Size(392, 64);
            this.m_progresswcancelctrlSource.TabIndex = 0;
            this.m_progresswcancelctrlSource.TabStop = false;
            // 
            // m_progresswcancelctrlTarget
            // 
            this.m_progresswcancelctrlTarget.AbortEnable = true;
            this.m_progresswcancelctrlTarget.CancelButtonVisible =	true;
            this.m_progresswcancelctrlTarget.Dock =
                System.Windows.Forms.DockStyle.Top;
            this.m_progresswcancelctrlTarget.Location =
                new System.Drawing.Point(0, 64);
            this.m_progresswcancelctrlTarget.Name =
                "m_progresswcancelctrlTarget";
            this.m_progresswcancelctrlTarget.ProgressImageHelper =
                null;
            this.m_progresswcancelctrlTarget.Size =
                new System.Drawing.Size(392, 88);
            this.m_progresswcancelctrlTarget.TabIndex = 0;
            this.m_progresswcancelctrlTarget.SizeChanged +=
                new System.EventHandler(this.
                progressExCtrl_SizeChanged);
            // 
            // DoubleProgressCtrl
            // 
            this.Controls.Add(this.m_progresswcancelctrlTarget);
            this.Controls.Add(this.m_progresswcancelctrlSource);
            this.Name = "DoubleProgressCtrl";
            this.Size = new System.Drawing.Size(392, 152);
            this.ResumeLayout(false);

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_progresswcancelctrlTarget.Abort -=
                    new DorleRia.General.SysInterfaces.
                    EventHandlerAdv(
                    OnAbort);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
