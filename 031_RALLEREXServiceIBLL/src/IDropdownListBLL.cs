/*
 * Behind BLLAccess.DropdownListBLL. Creation takes initial values as one string and returns a
 * Stream; deletion goes by name, while reading and refreshing go by key.
 */
using RALLEREXService.Entity.Exceptions;
using RALLEREXService.Entity.Artifact;
using System.IO;

namespace RALLEREXService.IBLL
{
    public interface IDropdownListBLL
    {
        Stream CreateDropdownList(DropdownList entity, string initValues);

        void DeleteDropdownList(string name);

        DropdownList GetDropdownList(string key); 

        void RefreshDropdownList(string key);
    }
}
