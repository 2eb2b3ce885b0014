/*
 * Lifecycle shared by Hub and HubProxy: Init prepares, Run starts, Stop ends.
 */
namespace HubGuardian.Model.Processes
{
    public interface GuardedProcess
    {
        void Init();
        void Run();
        void Stop();
    }
}
