/*
 * Gives the loader this assembly's two initialization steps, both at normal priority:
 * CommonSQLEvents.Init listed first and OdbcQuoteFunction.Init second. Each read of the property
 * builds a new InitSteps.
 */
using Quest.Toad.Loading;

namespace Quest.Toad.Odbc.Loading
{
    internal sealed class OdbcInit : IAssemblyInit
    {
        public InitSteps GetInitializationSteps
        {
            get
            {
                return new InitSteps(
                    new InitStep(InitPriority.Normal, CommonSQLEvents.Init),

                    // Should be initialized after CommonSQLEvents have been initialized
                    new InitStep(InitPriority.Normal, OdbcQuoteFunction.Init));
            }
        }
    }
}
