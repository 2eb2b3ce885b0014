/*
 * Deletes a dropdown list by name, but only after Validate has confirmed that the list exists and
 * that the current user is an administrator. InitActionParameters stores the name, which Validate
 * and DoProcess then both read.
 */
using System;
using System.Net;
using System.Reflection;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;
using log4net;
using RALLEREXService.Common;

namespace RALLEREXService.BLL.Artifact
{
    public class DeleteDropdownListAction : BaseAction<object>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region properties
        private string _name;

        private IDropdownListDAL DropdownListDal
        {
            get; set;
        }
        private IUserDAL UserDal
        {
            get; set;
        }
        #endregion
        #region constructor
        [InjectionConstructor]
        public DeleteDropdownListAction(IDropdownListDAL dropdownListDal, IUserDAL userDal)
        {
            DropdownListDal = dropdownListDal;
            UserDal = userDal;
        }
        #endregion

        #region Public Functions
        public void InitActionParameters(string name)
        {
            _name = name;
        }
        #endregion

        protected override void DoProcess()
        {
            try
            {
                // Any failure from the data layer is wrapped with the list name and reported as
                // InternalServerError.
                DropdownListDal.DeleteDropdownList(_name);
            }
            catch (Exception ex)
            {
                throw new RALLEREXException("Failed to delete DropdownList of '" + _name + "'. " + ex.Message, HttpStatusCode.InternalServerError);
            }
        }

        protected override bool Validate()
        {
            // A missing list is reported before the permission check. So a non-administrator who
            // asks for an unknown name gets BadRequest rather than Forbidden.
            if (DropdownListDal.GetDropdownListEntity(_name) == null)
            {
                throw new RALLEREXException(string.Format("There is no DropdownList with name '{0}'.", _name), HttpStatusCode.BadRequest);
            }
            // The user is looked up by the user name held in the current user context. If no user
            // is found, dereferencing IsAdministrator throws instead of returning Forbidden.
            if(!UserDal.GetSingle(UserContext.Instance.UserName).IsAdministrator)
            {
                throw new RALLEREXException(string.Format("Only Admin role user can delete DropdownList."), HttpStatusCode.Forbidden);
            }
            return true;
        }

    }
}
