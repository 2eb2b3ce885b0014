using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Procedure
{
    /// <summary>
    /// Procedure language; Default leaves the language clause out, while the others name SQLSCRIPT
    /// or R explicitly.
    /// </summary>
    public enum Procedure_Language
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        [GlobalizedName("Default")]
        DEFAULT,

        /// <summary>
        /// SQLSCRIPT
        /// </summary>
        [GlobalizedName("SQLSCRIPT")]
        SQLSCRIPT,

        /// <summary>
        /// R
        /// </summary>
        [GlobalizedName("R")]
        R
    }
}
