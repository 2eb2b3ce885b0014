/*
 * Declares storage for dropdown lists; unlike the other interfaces here it does not inherit
 * IConnectionInfo, so it has no connection flags.
 */
using RALLEREXService.Entity.Artifact;
using System.Collections.Generic;

namespace RALLEREXService.IDAL
{
    public interface IDropdownListDAL
    {
        List<string> GetValueList(string queryText);

        List<string> GetDropdownListSubValues(string id);

        DropdownList GetDropdownListEntity(string key);

        /// <summary>
        /// The guid string is passed separately from the list, as its own parameter.
        /// </summary>
        void InsertValues(string guid, DropdownList list);

        void DeleteDropdownList(string name);

        void UpdateDropdownList(DropdownList list);
    }
}
