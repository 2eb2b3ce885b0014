namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines visibility for library objects.
    /// </summary>
    public enum Visibility
    {
        /// <summary>
        /// Private visibility.
        /// </summary>
        PRIVATE = 0,

        /// <summary>
        /// Shared visibility.
        /// </summary>
        SHARED = 1,

        /// <summary>
        /// Public visibility.
        /// </summary>
        PUBLIC = 2,

        /// <summary>
        /// No explicit visibility included.
        /// </summary>
        NONE = 3
    }
}
