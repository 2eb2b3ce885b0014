using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using System.Collections.Generic;

namespace Quest.Talsaro.IMDDB.Expressions
{
    /// <summary>
    /// Since WebReports does not allow for passing of C# objects
    /// we use dictionaries to reference the C# objects
    /// the Expressions allow for referencing of those objects
    /// via the keys of this Dictionary
    /// </summary>
    public class ExpressionReference
    {
        /// <summary>
        /// references to FactColumn C# objects
        /// </summary>
        Dictionary<int, FactColumn> FactColumnReference = new Dictionary<int, FactColumn>();

        /// <summary>
        /// References to DataSetFact C# objects
        /// </summary>
        Dictionary<int, DataSetFact> DataSetFactReference = new Dictionary<int, DataSetFact>();

        /// <summary>
        /// References to GlobalVariable C# objects
        /// </summary>
        Dictionary<int, GlobalVariable> GlobalVarReference = new Dictionary<int, GlobalVariable>();
    }
}
