// Stand-in for the desktop host's bind-variable parameter interface: the members the workflow engine's ToadDataParameter implements.
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    public partial interface IToadDataParameter
    {
        string ParameterName { get; }
        string Description { get; set; }
        string DataTypeName { get; }
        object Value { get; set; }
        object LastUsedValue { get; set; }
        IDataParameter Parameter { get; }
        bool IsDataTypeConflict { get; set; }
        bool IsValueConflict { get; set; }
        IEnumerable<string> Used { get; }
        void AddUsed(object item);
        void ClearUsed();
    }
}
