using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    /// <summary>
    /// The kind of DDL being built; Alter at zero is the default value of the field.
    /// </summary>
    public enum EnumActionType
    {
        [GlobalizedName("Alter")]
        Alter = 0,

        [GlobalizedName("Create")]
        Create,

        /// <summary>
        /// Builds a new object from the definition of an existing one.
        /// </summary>
        [GlobalizedName("Create Like")]
        CreateLike,

        [GlobalizedName("Copy Table")]
        CopyTable,
        None,

        /// <summary>
        /// Alter by another name: the table attributes read it where they load the existing table's columns, comment
        /// and physical attributes and mark its constraints as not newly added.
        /// </summary>
        Copy = Alter
    }
}
