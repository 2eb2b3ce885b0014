/*
 * Supplies the assembly's initialization steps: a single step at the lowest priority that runs
 * EnvInit.Init.
 */
using System.Threading;

using Quest.Toad.Loading;

namespace Quest.Toad.SAP
{
    sealed class ProviderLoad : IAssemblyInit
    {
        #region IAssemblyInit Members

        public InitSteps GetInitializationSteps
        {
            get
            {
                return new InitSteps(new InitStep(InitPriority.Lowest, new System.Action(EnvInit.Init)));
            }
        }

        #endregion
    }    
}
