/*
 * Availability states numbered from 1; default(eAvailability) is 0, which matches no member.
 */
namespace DorleRia.General.UI
{
    public enum eAvailability
    {
        Online = 1,
        Offline
    }
}
