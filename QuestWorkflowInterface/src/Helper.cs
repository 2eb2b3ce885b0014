// The workflow interfaces' helpers (imported by the hub client's publishing wizard; none of them called there).
namespace Quest.WorkflowInterface
{
    public static class Helper
    {
    }
}
