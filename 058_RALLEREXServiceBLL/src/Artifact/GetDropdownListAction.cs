/*
 * Loads one dropdown list together with its values. Validate fetches the entity for the key stored
 * by InitActionParameters into _list. DoProcess then reads the values by the entity's ID and
 * exposes the entity as Result. DoProcess depends on Validate having filled _list first; otherwise
 * it dereferences null.
 */
using System.Reflection;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;
using log4net;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.BLL.Artifact
{
    public class GetDropdownListAction : DropdownListBaseAction
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string _key;

        #region constructor
        [InjectionConstructor]
        public GetDropdownListAction(IDropdownListDAL dropdownListDal)
            :base(dropdownListDal)
        {
        }

        #endregion

        #region Public Functions
        public void InitActionParameters(string key)
        {
            _key = key;
        }
        #endregion
        protected override void DoProcess()
        {
            // Any values already on the loaded entity are replaced, not merged.
            _list.ValueList = DropdownListDal.GetDropdownListSubValues(_list.ID);
            Result = _list;
        }

        protected override bool Validate()
        {
            return RetrieveDropdownList(_key);
        }

        /// <summary>
        /// Loads the entity and its values in one call, without touching _list or Result. Returns
        /// null when no entity matches the id, and reads values only when an entity was found.
        /// </summary>
        public DropdownList GetDropdownList(string id)
        {
            DropdownList entity = DropdownListDal.GetDropdownListEntity(id);
            if(entity  != null)
            {
                entity.ValueList = DropdownListDal.GetDropdownListSubValues(id);
            }
            return entity;
        }

    }
}
