/*
 * Hosts one SessionInfoControl in a document window, with its layout, help file and help topic
 * read from resources. The caption is set in the constructor after InitializeComponent, through
 * Global.GetString, so it replaces whatever caption the resources apply.
 */
namespace Quest.Toad.Oracle.SessionInfo
{
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Quest.Toad.Gui;
    using Quest.Toad.Util;

    /// <summary>
    /// Summary description for SessionInfoForm.
    /// </summary>
    public sealed class SessionInfoForm : Quest.Toad.Gui.DocumentForm
    {
        private System.ComponentModel.IContainer components;
        private SessionInfoControl sessionInfoControl1;


        public SessionInfoForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This must follow InitializeComponent, or ApplyResources on the form would overwrite
            // it.
            Caption = Global.GetString("Session Info");
        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SessionInfoForm));
            this.sessionInfoControl1 = new Quest.Toad.Oracle.SessionInfo.SessionInfoControl();
            this.SuspendLayout();
            // 
            // sessionInfoControl1
            // 
            resources.ApplyResources(this.sessionInfoControl1, "sessionInfoControl1");
            this.helpTopicProvider.SetHelpFile(this.sessionInfoControl1, resources.GetString("sessionInfoControl1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.sessionInfoControl1, resources.GetString("sessionInfoControl1.HelpTopic"));
            this.sessionInfoControl1.Name = "sessionInfoControl1";
            // 
            // SessionInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sessionInfoControl1);
            this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
            this.Name = "SessionInfoForm";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
