namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines authorization key type.
    /// </summary>
    public enum AuthKeyType
    {
        /// <summary>
        /// No key.
        /// </summary>
        None = 0,

        /// <summary>
        /// Personal API key type.
        /// </summary>
        PersonalKey = 1,

        /// <summary>
        /// Shared API key type.
        /// </summary>
        SharedKey = 2,

        /// <summary>
        /// Redirection API.
        /// </summary>
        RedirectKey = 3
    }
}
