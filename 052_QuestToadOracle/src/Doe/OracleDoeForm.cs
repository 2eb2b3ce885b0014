/*
 * Supplies the Oracle variant of the export form. A script engine is built on the inherited
 * connection, cast to Connection and tagged as Oracle. The success and failure hooks do nothing,
 * and the helpers quote names through DoeUtils and unquote them through the "oracle" scheme.
 */
using System.Windows.Forms;
using Devart.Data.Oracle;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe {
    /// <summary>
    /// Summary description for DataObjectExport.
    /// </summary>
    public class OracleDoeForm : BaseDoeForm {
        private System.ComponentModel.IContainer components = null;

        #region Constructors
        public OracleDoeForm() {
            InitializeComponent();
        }

        #endregion

        #region Overriden members
        protected override ScriptEngine CreateScriptEngine() {
            // If the inherited Connection is not a Connection instance, the cast throws
            // InvalidCastException.
            return new ScriptEngine((Connection)Connection, ConnectionType.Oracle);
        }

        protected override void ScriptSuccessfull(ScriptEngine engine) {
        }

        protected override void ScriptFailed(ScriptEngine engine) {
        }

      public static string QuoteSQL(string name) {
          return DoeUtils.QuoteSql(name);
      }
      
      protected static string UnquoteSql(string name) {
        Quest.Toad.Trl.TrlScheme scheme = Quest.Toad.Trl.TrlScheme.SchemeHandler("oracle");
        // The scheme is looked up by name on each call, and Unquote gets no connection.
        return scheme.Unquote(null, name, true);
      }

    #endregion

    #region Windows Form Designer generated code
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null)
                    components.Dispose();
            }
            // Base cleanup runs whether or not disposing is true.
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleDoeForm));
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // Data Transfer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "OracleDoeForm";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    #endregion
  }
}
