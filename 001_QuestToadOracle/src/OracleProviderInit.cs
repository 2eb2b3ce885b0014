/*
 * Supplies this assembly's single start-up step, which runs FindExplainPlanTableForm.Init at
 * Customize priority.
 */
using Quest.Toad.Loading;

namespace Quest.Toad.Oracle
{
    internal sealed class OracleProviderInit: IAssemblyInit
    {
        public InitSteps GetInitializationSteps
        {
            get
            {
                return new InitSteps(new IInitStep[]
                    {
                        new InitStep(InitPriority.Customize, FindExplainPlanTableForm.Init)
                    });
            }
        }
    }
}
