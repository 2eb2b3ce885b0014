using Quest.Toad.Loading;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Loading
{
    /// <summary>
    /// Registers the SAP HANA TRL scheme under the provider's scheme name ("SAP Hana"), as the
    /// facility definitions do for the host. The SQL builders and the browser find the scheme by
    /// that name.
    /// </summary>
    public sealed class SAPHanaSchemeRegistration : IAssemblyInit
    {
        public InitSteps GetInitializationSteps => new InitSteps(new InitStep(InitPriority.High, Register));

        public static void Register()
        {
            TrlScheme.RegisterSchemeHandler(SAPHanaProvider.SAP_HANA_TYPE, new SAPHanaScheme());
        }
    }
}
