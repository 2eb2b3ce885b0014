using System.Collections;
using System.Collections.Generic;

using Quest.Toad.SAPHana.Controls;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function
{
    /// <summary>
    /// The function editor's return page: the scalar return values, or the table type returned.
    /// </summary>
    public class FunctionReturnParametersControl : ParameterListControl
    {
        private readonly List<FunctionReturnParameterProperties> parameters = new List<FunctionReturnParameterProperties>();

        public List<FunctionReturnParameterProperties> Parameters { get { return parameters; } }

        protected override IList ParameterList { get { return parameters; } }

        protected override object CreateParameter()
        {
            return new FunctionReturnParameterProperties(Trl);
        }
    }
}
