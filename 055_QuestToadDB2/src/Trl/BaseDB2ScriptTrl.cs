/*
 * A tree node whose cached data is an object's script text, shown in an ObjectScriptViewControl.
 * Show reuses the previous control when it is already that type, so moving between script nodes
 * keeps one view and only rebinds it.
 */
using Quest.Toad.Cache;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using DB = Quest.Toad.DB2.DB;
using Dov = Quest.Toad.DB2.Dov;

namespace Quest.Toad.DB2.Trl
{
    internal class BaseDB2ScriptTrl : BackgroundCachedTrl, ITrlShowExtended
    {
        private bool showDependencies;

        public BaseDB2ScriptTrl(string trl, IConnection connection)
            : base(trl, connection)
        {
            Name = DB.DB2Captions.Script;
        }

        public string Script
        {
            get
            {
                // Data must hold a string or null; any other cached type makes this cast throw
                // InvalidCastException.
                return (string)Data;
            }
        }

        public bool ShowDependencies
        {
            get
            {
                return showDependencies;
            }
            set
            {
                showDependencies = value;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new ConnectionLiveCache(this, data);
        }

        protected override object BackgroundData
        {
            get
            {
                return null;
            }
        }

        public override string BackgroundDescription
        {
            get
            {
                // Parses this node's own TRL to get the database object name for the progress
                // caption.
                TrlParser parser = new TrlParser(this);

                return string.Format(DB2Captions.FetchingScriptFor0, parser.DatabaseObject);
            }
        }

        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            Dov.ObjectScriptViewControl scriptView;
            // A previous control of another type, or null, leads to a new view built on this
            // node's connection.
            if (previous is Dov.ObjectScriptViewControl)
            {
                scriptView = (Dov.ObjectScriptViewControl)previous;
            }
            else
            {
                scriptView = new Dov.ObjectScriptViewControl(Connection);
            }
            // The filter panel is hidden on reused views too; the view is then pointed at this
            // node.
            scriptView.FilterPanelVisible = false;

            scriptView.Trl = this;

            return scriptView;
        }

        #region ITrl Members

        /// <summary>
        /// The explicit interface form passes null, so it always builds a new view.
        /// </summary>
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }
        #endregion
    }
}
