using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Subroutine
{
    /// <summary>
    /// What ALTER FUNCTION / PROCEDURE / METHOD changes on a routine: its external name, FENCED,
    /// EXTERNAL ACTION and THREADSAFE; the routine is named by schema and specific name (a method
    /// also by its structured type).
    /// </summary>
    public sealed class SubroutineProperty : BaseObjectProperties
    {
        public SubroutineTrl.Type SubroutineType { get; set; }

        [GlobalizedName("Schema"), GlobalizedCategory("General"), PropertyOrder(1)]
        public string Schema { get; set; }

        [GlobalizedName("Specific name"), GlobalizedCategory("General"), PropertyOrder(2)]
        public string SpecificName { get; set; }

        [GlobalizedName("External name"), GlobalizedCategory("External"), PropertyOrder(3)]
        public string ExternalName { get; set; }

        [GlobalizedName("Fenced"), GlobalizedCategory("External"), PropertyOrder(4)]
        public bool Fenced { get; set; }

        [GlobalizedName("External action"), GlobalizedCategory("External"), PropertyOrder(5)]
        public bool? ExternalAction { get; set; }

        [GlobalizedName("Thread safe"), GlobalizedCategory("External"), PropertyOrder(6)]
        public bool ThreadSafe { get; set; }

        [GlobalizedName("Type schema"), GlobalizedCategory("Method"), PropertyOrder(7)]
        public string StructuredTypeSchema { get; set; }

        [GlobalizedName("Type name"), GlobalizedCategory("Method"), PropertyOrder(8)]
        public string StructuredTypeName { get; set; }
    }
}
