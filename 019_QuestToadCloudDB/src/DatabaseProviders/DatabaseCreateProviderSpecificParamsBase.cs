// The hub client's own code, missing from the sources; written from its callers.
using System.Windows.Forms;
using System.Xml.Linq;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.CloudDB.DatabaseProviders
{
    /// <summary>The settings panel of one kind of hub data source: its configuration and the XML the hub keeps.</summary>
    public class DatabaseCreateProviderSpecificParamsBase : UserControl
    {
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();

        /// <summary>Raised when the panel needs more room than it has.</summary>
        public event System.EventHandler<System.Drawing.Size> RequestMinimumSize;
        protected void RaiseRequestMinimumSize(System.Drawing.Size size) { RequestMinimumSize?.Invoke(this, size); }

        public virtual string Configuration { get; set; }
        public virtual string AuthenticationKey { get; set; }
        public virtual string DefaultName { get { return string.Empty; } }
        public virtual XElement GetTeamServerConfigXml(string username, string encryptedPassword, string passwordKey, bool isUseNewModel) { return GetTeamServerConfigXml(); }
        public virtual XElement GetTeamServerConfigXml() { return null; }
        public virtual void GetScript(IConnection connection, string databaseName, ScriptInfo script, DoePageControl page) { }
    }
}
