/*
 * Logging type with one member, Archive, equal to 1; 0 stays unnamed.
 */
namespace DorleRia.General.UI
{
    public enum eLoggingType
    {
        Archive = 1
    }
}
