using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>One scripter option an editor sets before its script is generated: the option and its value.</summary>
    public sealed class DoeScripterParam
    {
        public DoeScripterParam(PlOptionIdx paramName, object value)
        {
            ParamName = paramName;
            Value = value;
        }

        public PlOptionIdx ParamName { get; private set; }

        public object Value { get; private set; }
    }
}
