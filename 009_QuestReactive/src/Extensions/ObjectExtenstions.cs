/*
 * Adds an extension that turns any object into its string form, and gives an empty string for null
 * instead of throwing.
 */
namespace Quest.Reactive.Extensions
{
    public static class ObjectExtenstions
    {
        //equal to `myObject?.ToString() ?? string.Empty;`, backward compatibility
        public static string ToStringWillEmptyIfNull(this object aObject)
        {
            if (aObject == null)
            {
                return string.Empty;
            }
            return aObject.ToString();
        }
    }
}
