/*
 * Two-state flag telling whether a queue is online or offline.
 */
namespace Quest.Reactive
{
    public enum QueueState
    {
        Online,
        Offline
    }
}
