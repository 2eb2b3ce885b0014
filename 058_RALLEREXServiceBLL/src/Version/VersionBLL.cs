/*
 * Resolves a GetVersionAction from the Unity container helper, runs it through Process, and
 * returns the response it leaves in Result.
 */
using RALLEREXService.Entity.Version;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.Version
{
    public class VersionBLL : IVersionBLL
    {
        public GetVersionResponse GetVersion()
        {
            var action = UnityIocHelper.DALInstance.GetService<GetVersionAction>();
            action.Process();

            return action.Result;
        }
    }
}
