/*
 * Declares two event-handler signatures, each taking a sender and its own argument type.
 */
namespace Quest.Analytics.Utils
{
    public delegate void MirandaListEvents(object sender, MirandaListEventsArgs e);
    public delegate void MirandaListRemoveEvents(object sender, MirandaListRemoveEventsArgs e);
}
