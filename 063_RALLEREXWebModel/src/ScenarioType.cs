namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines scenario types.
    /// </summary>
    public enum ScenarioType
    {
        /// <summary>
        /// Existing library.
        /// </summary>
        TYPE1 = 1,

        /// <summary>
        /// New library with existing source type.
        /// </summary>
        TYPE2 = 2,

        /// <summary>
        /// New library with new source type.
        /// </summary>
        TYPE3 = 3,

        /// <summary>
        /// Redirect existing service.
        /// </summary>
        TYPE4 = 4
    }
}
