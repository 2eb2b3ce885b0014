// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    public partial class ParameterControl
    {
        /// <summary>The connection the values are for (their types).</summary>
        public IConnection Connection { get; set; }
        /// <summary>The routine whose parameters are edited (null: a statement's bind variables).</summary>
        public ITrl CodeTrl { get; set; }
        public bool DirectionVisible { get; set; } = true;
        public bool IncludeVisible { get; set; } = true;
        public bool EditableComment { get; set; } = true;
        public bool EditableValue { get; set; } = true;
    }
}
