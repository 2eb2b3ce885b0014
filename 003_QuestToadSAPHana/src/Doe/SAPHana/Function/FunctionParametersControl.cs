/*
 * Gives the shared parameter list page a list of function parameters and makes each new one with
 * the control's Trl.
 */
using System.Collections;
using System.Collections.Generic;

using Quest.Toad.SAPHana.Controls;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function
{
    /// <summary>
    /// The function editor's input parameter page.
    /// </summary>
    public class FunctionParametersControl : ParameterListControl
    {
        /// <summary>
        /// Parameters and ParameterList return this same list, so entries the page adds or removes
        /// show up in Parameters.
        /// </summary>
        private readonly List<FunctionParameterProperties> parameters = new List<FunctionParameterProperties>();

        public List<FunctionParameterProperties> Parameters { get { return parameters; } }

        protected override IList ParameterList { get { return parameters; } }

        protected override object CreateParameter()
        {
            return new FunctionParameterProperties(Trl);
        }
    }
}
