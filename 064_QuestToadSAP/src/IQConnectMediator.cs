/*
 * Holds the IQ connection options on top of the Sybase mediator, adding IQ-specific defaults and
 * an IQ licence check.
 */
namespace Quest.Toad.SAP
{
    public sealed class IQConnectMediator : SybaseConnectMediator
    {        
        public IQConnectMediator()
        {
            // With these defaults, IQProvider.ConnectString writes a direct HOST=server:2638 link
            // unless a broadcast mode is chosen.
            Port = 2638;
            BroadcastOption = BroadcastOptions.None;
        }

        public override string ProviderType
        {
            get { return "IQ"; }
        }

        public override bool IsLicensed
        {
            get
            {
                // When IsAnalystsApp or IsBeta is true, the SAPIQLicensed check is skipped.
                if (Quest.Toad.Map.MapValidation.IsAnalystsApp() || Toad.Util.Global.IsBeta)
                    return true;

                return Quest.Toad.Map.MapValidation.SAPIQLicensed();
            }
        }
    }
}
