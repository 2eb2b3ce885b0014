using DorleRia.Schema.Common.PlInterfaces.Scripter;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>One scripter option an editor sets before its script is generated: the option and its value.</summary>
    public sealed class DoeScripterParam
    {
        public DoeScripterParam(ScripterOptionInd paramName, object value)
        {
            ParamName = paramName;
            Value = value;
        }

        public ScripterOptionInd ParamName { get; private set; }

        public object Value { get; private set; }
    }
}
