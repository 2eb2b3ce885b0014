using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Uddt
{
    /// <summary>
    /// A built-in data type chosen in an editor (for a variable, a type mapping...): the type, its
    /// length with the length unit, scale and FOR BIT DATA; some types can be left out of the choice.
    /// </summary>
    public sealed class BuiltInTypeProperty : GlobalizedObject
    {
        private readonly List<BuildInType> excluded = new List<BuildInType>();

        [GlobalizedName("Type"), PropertyOrder(1)]
        public BuildInType ItemType { get; set; }

        [GlobalizedName("Length"), PropertyOrder(2)]
        public int Length { get; set; }

        [GlobalizedName("Unit"), PropertyOrder(3)]
        public UDDT.SizeUnit Measure { get; set; }

        [GlobalizedName("Scale"), PropertyOrder(4)]
        public short Scale { get; set; }

        [GlobalizedName("For bit data"), PropertyOrder(5)]
        public bool ForBitData { get; set; }

        /// <summary>The length in bytes or characters, the unit applied (K, M, G).</summary>
        [Browsable(false)]
        public int LengthInt
        {
            get
            {
                switch (Measure.ToString())
                {
                    case "Kb": return (int)Math.Min((long)Length * 1024, int.MaxValue);
                    case "Mb": return (int)Math.Min((long)Length * 1024 * 1024, int.MaxValue);
                    case "Gb": return (int)Math.Min((long)Length * 1024 * 1024 * 1024, int.MaxValue);
                    default: return Length;
                }
            }
        }

        /// <summary>The types not offered.</summary>
        [Browsable(false)]
        public IList<BuildInType> ExcludedTypes
        {
            get { return excluded; }
        }

        public void ExcludeType(BuildInType type)
        {
            if (!excluded.Contains(type))
                excluded.Add(type);
        }

        public void ExcludeTypes(params BuildInType[] types)
        {
            foreach (BuildInType type in types)
                ExcludeType(type);
        }

        public BuiltInTypeProperty Clone()
        {
            BuiltInTypeProperty copy = new BuiltInTypeProperty
            {
                ItemType = ItemType,
                Length = Length,
                Measure = Measure,
                Scale = Scale,
                ForBitData = ForBitData
            };
            copy.excluded.AddRange(excluded);
            return copy;
        }
    }
}
