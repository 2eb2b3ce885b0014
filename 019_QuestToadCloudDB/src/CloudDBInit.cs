// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Trl.SSAS.Queries;
using Quest.Toad.LocalDB.Trl;
using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB
{
    /// <summary>The hub plug-in's start: registers the versioned SQL of its browser nodes.</summary>
    internal sealed class CloudDBInit : IAssemblyInit
    {
        /// <summary>The TRL scheme of hub connections (local hub and hub server).</summary>
        private static void RegisterSchemes()
        {
            var scheme = new CloudDBScheme();
            TrlScheme.RegisterSchemeHandler(new CloudDBProvider().Scheme, scheme);
            TrlScheme.RegisterSchemeHandler(new TeamServer.TeamServerProvider().Scheme, scheme);
        }

        public InitSteps GetInitializationSteps
        {
            get
            {
                return new InitSteps(new[]
                {
                    new InitStep(InitPriority.Normal, RegisterSchemes),
                    new InitStep(InitPriority.Normal, CloudInformationTrl.Init),
                    new InitStep(InitPriority.Normal, CloudObjectListTrl.Init),
                    new InitStep(InitPriority.Normal, CloudObjectFieldListTrl.Init),
                    new InitStep(InitPriority.Normal, CloudSnapshotListTrl.Init),
                    new InitStep(InitPriority.Normal, CloudAutomationScriptTrl.Init),
                    new InitStep(InitPriority.Normal, CloudAutomationScriptVariableTrl.Init),
                    new InitStep(InitPriority.Normal, CloudArtifactInfoTrl.Init),
                    new InitStep(InitPriority.Normal, SSASQueryListTrl.Init),
                    new InitStep(InitPriority.Normal, LocalStorageListTrl.Init),
                    new InitStep(InitPriority.Normal, LocalDBViewListTrl.Init),
                });
            }
        }
    }
}
