// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>The monitoring product (Spotlight) a scheme can launch for its connections; none by default.</summary>
        public virtual string SpotlightProductId { get { return null; } }
        public virtual string SpotlightUrl { get { return null; } }
        public virtual string GetSpotlightConnectString(Connection connection) { return null; }
        public virtual string[] GetSpotlightInstallations() { return new string[0]; }
        public virtual string ShowSpotlightSelectorIfNeed(IConnection iconnection, string sDefaultRunnerFullSpec, string sDefaultSpotlightDisplayName,
            string[] asFullFileSpecSpotlightConsoles, ref string sRunnerCommnandLineCommands)
        {
            return sDefaultRunnerFullSpec;
        }
    }
}
