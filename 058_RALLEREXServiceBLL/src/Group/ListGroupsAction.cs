/*
 * Returns the groups matching the given query parameters, together with their count. No validation
 * or permission check is made; the parameters go straight to the DAL.
 */
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Group;

namespace RALLEREXService.BLL.Group
{
    public class ListGroupsAction : BaseAction<GroupList>
    {
        private ListGroupParams queryParams;
        /// <summary>
        /// Gets or sets the group dal
        /// </summary>
        /// <value>The group dal</value>
        private RALLEREXService.IDAL.IGroupDAL GroupDal { get; set; }

        [InjectionConstructor]
        public ListGroupsAction(ToadBIIdentityService.IUserContext userContext,
            RALLEREXService.IDAL.IGroupDAL groupDal)
        {
            this.GroupDal = groupDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(ListGroupParams queryParams)
        {
            this.queryParams = queryParams;
        }
        /// <summary>
        /// Sets only the query; GroupDal and LoginUserContext are assigned only by the injection
        /// constructor.
        /// </summary>
        public ListGroupsAction(ListGroupParams queryParams)
        {
            this.queryParams = queryParams;
        }


        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            this.Result = new GroupList();
            this.Result.Groups = this.GroupDal.ListGroups(this.queryParams);
            // Count is the size of the list returned for these parameters.
            this.Result.Count = this.Result.Groups.Count;
        }
    }
}
