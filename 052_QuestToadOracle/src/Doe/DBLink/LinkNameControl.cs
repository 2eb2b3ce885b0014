/*
 * Edits a database link's name in a single text box. Each change is written straight into the
 * DataBaseLinkInfo given to ActivateControl, and NameChanged is raised with the new text. The
 * TextChanged handler writes into the stored link info, so ActivateControl has to supply it before
 * any text is set. Entering the control moves focus to the text box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;

namespace Quest.Toad.Oracle.Doe.DBLink
{
    public sealed class LinkNameControl : BaseUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private TextEdit dbLinkName;
        private Panel panel1;
        private ToadLabel lblName;

        // Link Info
        private DataBaseLinkInfo _currLinkInfo;

        /// <summary>
        /// Handlers are stored in the inherited Events list under nameChangedEvent rather than in a
        /// delegate field.
        /// </summary>
        public event EventHandler<DbObjectNameChangedEventArgs> NameChanged
        {
            add { this.Events.AddHandler(nameChangedEvent, value); }
            remove { this.Events.RemoveHandler(nameChangedEvent, value); }
        }
        /// <summary>
        /// Serves only as a unique key, compared by identity, for the Events list.
        /// </summary>
        private static readonly Object nameChangedEvent = new Object();

        #region Constructor
        public LinkNameControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Method(s)
        public void ActivateControl(DataBaseLinkInfo lnkInfo)
        {
            // Assigned before setting the text, because setting Text fires TextChanged, which
            // writes back into this object and raises NameChanged.
            _currLinkInfo = lnkInfo;
            dbLinkName.Text = _currLinkInfo._dbLinkName;
        }
        #endregion

        #region Event Handler(s)
        private void dbLinkName_TextChanged(object sender, EventArgs e)
        {
            // Updates the shared link info in place, so the holder of that object sees the new
            // name at once.
            _currLinkInfo._dbLinkName = dbLinkName.Text;
            EventHandler<DbObjectNameChangedEventArgs> handler = (EventHandler<DbObjectNameChangedEventArgs>)Events[nameChangedEvent];
            // Raise the event if anyone is listening
            if (handler != null)
                handler(this, new DbObjectNameChangedEventArgs(dbLinkName.Text));
        }

        private void LinkNameControl_Enter(object sender, EventArgs e)
        {
            // Forwards focus to the text box whenever the control is entered.
            this.dbLinkName.Select();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkNameControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblName = new Quest.Toad.Controls.ToadLabel();
            this.dbLinkName = new DevExpress.XtraEditors.TextEdit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbLinkName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.dbLinkName);
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            this.lblName.Name = "lblName";
            // 
            // dbLinkName
            // 
            resources.ApplyResources(this.dbLinkName, "dbLinkName");
            this.helpTopicProvider.SetHelpFile(this.dbLinkName, "");
            this.helpTopicProvider.SetHelpTopic(this.dbLinkName, "");
            this.dbLinkName.Name = "dbLinkName";
            this.dbLinkName.TextChanged += new System.EventHandler(this.dbLinkName_TextChanged);
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "LinkNameControl";
            this.Enter += new System.EventHandler(this.LinkNameControl_Enter);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbLinkName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
