/*
 * Lets the user flush DB2 bufferpools through a single property page. Initialize builds a
 * BufferPoolFlushProperty bound to the connection, shows it in the property grid and registers it.
 * GetScript turns that object's All choice into a FLUSH statement followed by COMMIT, and
 * NotifySuccess shows a confirmation afterwards. GetObjectProperties and SetObjectProperties hand
 * the property object out and take a replacement in, attaching the current connection each time.
 * GetScript reads properties, which only Initialize or SetObjectProperties assign, so one of them
 * must run first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.DB2.Doe.Bufferpool {
    /// <summary>
    /// Summary description for BufferpoolFlush.
    /// </summary>
    public sealed partial class BufferpoolFlushForm : DB2BaseDoeForm {
        private DoePageControl doePageControl1;
        private LivePropertyGrid propertyGrid;
        private BufferPoolFlushProperty properties;

        public BufferpoolFlushForm() {
            InitializeComponent();
        }

		/// <summary>
		/// Runs base.Initialize first so that Connection is available to the new property object.
		/// The grid shows and edits that same instance.
		/// </summary>
		protected override void Initialize() {
            base.Initialize();

            properties = new BufferPoolFlushProperty(Connection);
            propertyGrid.SelectedObject = properties;
            RegisterObject(properties);
            base.helpTopicProvider.SetHelpFile(this.doePageControl1, "TS90.chm");
            base.helpTopicProvider.SetHelpTopic(this.doePageControl1, "5");

            this.Text = "Flush bufferpools";

            Operation = GlobalString.FlushBufferpools;
            DatabaseType = GlobalString.BufferPool;
            IsDatabaseObjectNameEmpty = true;
		}

		protected override void Dispose(bool disposing) {
            if (disposing) {

                if (components != null) {
                    components.Dispose();
                }

                // Detaches the handler that InitializeComponent attached, so the grid no longer
                // calls back into this form.
                propertyGrid.PropertyValueChanged -= new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Builds one notification that holds the whole script. If All is Yes it writes "FLUSH
		/// BUFFERPOOL ALL" plus the configured terminator; any other value writes "FLUSH
		/// BUFFERPOOLS". A blank line and COMMIT follow.
		/// </summary>
		public override Quest.Toad.Doe.ScriptInfo GetScript() {
            ScriptInfo scriptInfo = new ScriptInfo();
            TrlParser trl = new TrlParser(Connection.TypeTrl);
            trl.Type = "DATABASE";
            trl.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
            // The TRL is typed DATABASE with a placeholder schema, and the activity is reported as
            // Create.
            NotificationInfo notificationInfo = new NotificationInfo(Notification.ObjectActivity.Create, new BaseTrl(trl.BaseTrl));
            
            if (properties.All == YesNoEnum.Yes) {
                notificationInfo.Append("FLUSH BUFFERPOOL ALL" + DB2Settings.Instance.StatementTerminator);
            }
            else {
                notificationInfo.Append("FLUSH BUFFERPOOLS" + DB2Settings.Instance.StatementTerminator);
            }
            notificationInfo.Append(Environment.NewLine + Environment.NewLine);
            notificationInfo.Append("COMMIT" + DB2Settings.Instance.StatementTerminator);
            scriptInfo.NotificationInfo.Add(notificationInfo);
            
            return scriptInfo;
        }

        protected override System.Type TrlType {
            get {
                return typeof(Quest.Toad.Trl.BaseTrl);
            }
        }

		protected override object GetObjectProperties() {
            properties.Connection = Connection; // Need to pass the connection to properties so that the mode DB2 works with.
		    return properties;
		}

		/// <summary>
		/// Unregisters the old instance before the swap, so only the object the grid shows stays
		/// registered.
		/// </summary>
		protected override void SetObjectProperties(object properties) {
            UnregisterObject(this.properties);
		    this.properties = (BufferPoolFlushProperty)properties;
            this.properties.Connection = Connection; // Need to pass the connection to properties so that the mode DB2 works with.
		    propertyGrid.SelectedObject = this.properties;
            RegisterObject(this.properties);
		}

        /// <summary>
        /// Assigns the same object to SelectedObject again, which makes the grid re-read it after
        /// each edit.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e) {
            propertyGrid.SelectedObject = properties;
        }

		/// <summary>
		/// Shown only after the flush succeeds; the message is passed through Global.GetString.
		/// </summary>
		protected override void NotifySuccess() {
            ConfirmationForm.Show(Confirmations.BufferPoolSuccessfullyFlushed, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Bufferpools successfully flushed"));
        }
	}
}
