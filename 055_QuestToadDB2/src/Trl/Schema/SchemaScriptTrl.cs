/*
 * Provides a Script node for a DB2 schema that fetches its text through BackgroundCachedTrl and
 * shows it in a script view. BackgroundData supplies the value, EncapsulateData wraps it in a
 * ConnectionLiveCache tied to this trl, and Script reads it back from Data as a string. Show binds
 * the trl to an ObjectScriptViewControl.
 */
using System.Windows.Forms;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.ActionManagement;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Schema
{
    /// <summary>
    /// Summary description for SchemaScriptTrl.
    /// </summary>
    public sealed class SchemaScriptTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlHelpTopic
    {
        public SchemaScriptTrl(string trl, Connection connection)
            : base(trl, connection)
        {
            this.Name = DB2Captions.Script;
        }

        public string Script
        {
            get 
            {
                // Background processing is switched off before Data is read, and Data is then cast
                // to string, so it must hold the script text.
                BackgroundProcessing = false;
                return (string)this.Data;
            }
        }
        protected override object EncapsulateData(object data)
        {
            // Each fetched value is wrapped, together with a reference to this trl, in a
            // ConnectionLiveCache.
            return new ConnectionLiveCache(this, data);
        }
        protected override object BackgroundData
        {
            get
            {
                string script = string.Empty;

                script = getObjectScript();
                return script;
            }
        }
        public override string BackgroundDescription
        {
            // Parses the trl again on each read to put the schema name into the progress text.
            get { return Global.GetString("Fetching script for {0}", new TrlParser(this).DatabaseObject); }
        }

        private string getObjectScript()
        {
            TrlParser parser = new TrlParser(this.Location);
            parser.Extra = null;

            return "<This space for rent>";
        }
        public Control Show(Control previous)
        {
            ObjectScriptViewControl view;

            // A previous ObjectScriptViewControl is reused. Otherwise a new one is created with
            // this connection and wrapped in a SimpleExtensible, whose instance is not kept here.
            if (previous is ObjectScriptViewControl)
            {
                view = (ObjectScriptViewControl)previous;
            }
            else
            {
                view = new ObjectScriptViewControl(this.Connection);
                new SimpleExtensible(view, this.Connection);
            }

            // The filter panel is hidden on every call, whether the view is new or reused.
            view.FilterPanelVisible = false;
            view.Trl = this;

            return view;
        }
        Control ITrlShow.Show()
        {
            return this.Show(null);
        }

        /// <summary>
        /// Help comes from Script.htm in TS90.chm, not the Toad.chm topic used by SchemaAuthTrl and
        /// SchemaDependencyTrl.
        /// </summary>
        public string HelpTopic
        {
            get { return "Script.htm"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

    }
}
