using Quest.Toad.SqlServer.Doe.Common.DataTypes;

namespace Quest.Toad.SqlServer.Doe.Common.Parameters
{
    /// <summary>A parameter as read for a CLR routine (name, type and direction only; no editing rules).</summary>
    public sealed class ParameterPropertiesOld : DataTypeProperties
    {
        public ParameterPropertiesOld(string name, DataType dataType)
            : base(dataType)
        {
            Name = name;
        }

        public string Name { get; set; }
        public bool IsOutput { get; set; }
        public string DefaultValue { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
