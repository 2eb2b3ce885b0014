// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A parameter of a stored program, as the run dialog asks for it.</summary>
    public partial class RunParameterInfo
    {
        public RunParameterInfo(IDataParameter parameter)
        {
            Name = parameter.ParameterName;
            Direction = parameter.Direction;
            DbType = parameter.DbType;
            Parameter = parameter;
        }

        public string Name { get; }

        public ParameterDirection Direction { get; }

        public DbType DbType { get; }

        public IDataParameter Parameter { get; }

        public object Value { get; set; }
    }
}
