/*
 * Registers WorkflowControl.Init as a startup step that runs at medium priority while the host
 * application loads its assemblies.
 */
using Quest.Toad.Loading;
using Quest.WorkflowUI.Gui;

namespace Quest.WorkflowImplementation
{
    public class ImplementationInit : IAssemblyInit
    {
        /// <summary>
        /// Initialization when toad is starting
        /// </summary>
        public Toad.Loading.InitSteps GetInitializationSteps
        {
            get
            {
                // Each read of the property builds a new InitSteps holding only this one step.
                InitSteps initSteps = new InitSteps(
                    new InitStep(InitPriority.Medium, WorkflowControl.Init));
                return initSteps;
            }
        }
        
        public ImplementationInit()
        {
        }
    }
}
