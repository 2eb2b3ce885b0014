namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines API user roles.
    /// </summary>
    public enum UserRole
    {
        /// <summary>
        /// Standard API user.
        /// </summary>
        STANDARD,

        /// <summary>
        /// User may create custom div services and encoding engines.
        /// </summary>
        POWER,

        /// <summary>
        /// User has full control.
        /// </summary>
        ADMIN
    }
}
