/*
 * Roles numbered 0 to 3, so default(UserRole) is STANDARD.
 */
namespace RALLEREXService.Entity.User
{
    public enum UserRole
    {
        STANDARD = 0, //default
        POWER,
        ADMIN,
        UNDEFINED
    }
}
