/*
 * Entry point for the dropdown list operations. Each method resolves an action from the container,
 * passes its arguments through InitActionParameters, calls Process, and casts Result when the
 * operation returns data. Create yields the new id as a stream and Get yields the loaded entity.
 * Delete and Refresh return nothing and report problems only through the actions' exceptions.
 */
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IBLL;
using RALLEREXService.Common;
using System.IO;

namespace RALLEREXService.BLL.Artifact
{
    public class DropdownListBLL : IDropdownListBLL
    {
        public Stream CreateDropdownList(DropdownList entity, string initValues)
        {
            var action = UnityIocHelper.DALInstance.GetService<CreateDropdownListAction>();
            action.InitActionParameters(entity, initValues);
            action.Process();

            return (Stream)action.Result;
        }

        public void DeleteDropdownList(string name)
        {
            var action = UnityIocHelper.DALInstance.GetService<DeleteDropdownListAction>();
            action.InitActionParameters(name);
            action.Process();
        }
        public DropdownList GetDropdownList(string key)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetDropdownListAction>();
            action.InitActionParameters(key);
            action.Process();

            return (DropdownList)action.Result;
        }
        public void RefreshDropdownList(string key)
        {
            var action = UnityIocHelper.DALInstance.GetService<RefreshDropdownListAction>();
            action.InitActionParameters(key);
            action.Process();
        }
    }
}
