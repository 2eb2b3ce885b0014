/*
 * Returns the parameter definitions of a view, script or workbook, plus the dropdown lists used by
 * view parameters. Views are read by database and object name, while scripts and workbooks are
 * read by object name and owner. Dropdown lists are fetched through GetDropdownListAction once per
 * distinct list id. Each list is returned in a map keyed by that id, next to the parameter list.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;

using Unity.Attributes;
using Unity;


namespace RALLEREXService.BLL.Artifact
{
    public class GetParametersAction : BaseArtifactAction<ObjectParameters>
    {
        private IDropdownListDAL DropdownListDal { get; set; }

        [InjectionConstructor]
        public GetParametersAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal, IDropdownListDAL dropdownListDal) : base(userContext, userDal, artifactDal)
        {
            DropdownListDal = dropdownListDal;
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            // Manage and locked checks are off, so anyone who passes the base validation can read
            // the parameters.
            isNeedCheckManage = false;
            isNeedCheckLocked = false;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "VIEW", "SCRIPT", "WORKBOOK" };
        }

        protected override void DoProcess()
        {
            List<Parameter> paramsList = new List<Parameter>();
            Dictionary<string, dynamic> queryParameters = new Dictionary<string, dynamic>();
            Dictionary<string, DropdownList> dropDownlistMap = new Dictionary<string, DropdownList>();
            List<Parameter> result = new List<Parameter>();
            // Exact, case-sensitive type comparison; any type outside these branches leaves result
            // as an empty list.
            if (objectType == "VIEW")
            {
                result = ArtifactDal.GetParametersView(databaseName, objectName);
            }
            else if (objectType == "SCRIPT" || objectType == "WORKBOOK")
            {
                result = ArtifactDal.GetParametersScript(objectName, owner);
            }

            // A null from the DAL becomes an empty parameter list, so ParameterList is never null.
            if (result != null)
            {
                paramsList = result;
            }
            // Only view parameters get their dropdown lists resolved; script and workbook results
            // carry an empty map.
            if (objectType == "VIEW")
            {
                GetDropdownListAction getDropdownListAction = new GetDropdownListAction(DropdownListDal);
                foreach (Parameter param in paramsList)
                {
                    string dropdownListId = param.DropdownListId;
                    // Parameters that share a list id cause a single fetch, since ContainsKey
                    // skips ids already in the map; parameters with no id are skipped.
                    if (!string.IsNullOrEmpty(dropdownListId) && !dropDownlistMap.ContainsKey(dropdownListId))
                    {
                        dropDownlistMap.Add(dropdownListId, getDropdownListAction.GetDropdownList(dropdownListId));
                    }
                }
            }
            Result = new ObjectParameters() { DatabaseName = databaseName, ObjectName = objectName, ParameterList = paramsList, DropdownListMap = dropDownlistMap };
        }

         protected override bool Validate()
        {
            if (!base.Validate()) { return false; }

            return true;
        }
   
    }
}
