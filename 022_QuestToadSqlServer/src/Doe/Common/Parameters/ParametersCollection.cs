using System.Collections.ObjectModel;
using Quest.Toad.SqlServer.Doe.Utils;

namespace Quest.Toad.SqlServer.Doe.Common.Parameters
{
    /// <summary>The parameters of a routine being edited; a parameter is found by its name.</summary>
    public sealed class ParametersCollection : Collection<ParameterProperties>
    {
        /// <summary>The position of the parameter of the same name (names compare as the server does).</summary>
        public new int IndexOf(ParameterProperties parameter)
        {
            for (int i = 0; i < Count; i++)
                if (DoeUtils.CompareDBObjectsNames(this[i].Name, parameter.Name) == 0)
                    return i;
            return -1;
        }
    }
}
