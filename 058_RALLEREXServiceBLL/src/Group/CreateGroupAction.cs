/*
 * Creates a local group or registers an Active Directory group. InitActionParameters normalises
 * the request: an unnamed local group gets a generated name, and a named AD group is rebuilt from
 * the matching group record in the domain's group list. Validate first runs the shared checks in
 * CreateOrUpdateBaseAction, then rejects names already in use and checks that the AD group exists.
 * DoProcess saves the group and fills its members through the base class, then returns only the
 * final name. The adDomain field is set in InitActionParameters and read in ValidateADGroup, so
 * that call order is required.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using log4net;
using log4net.Repository.Hierarchy;
using RALLEREXService.BLL.ActiveDirectory;
using RALLEREXService.BLL.User;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using DALSettings = RALLEREXService.IDAL.ISetting;

namespace RALLEREXService.BLL.Group
{
    public class CreateGroupAction : CreateOrUpdateBaseAction<GroupNameBase>
    {
        /// <summary>
        /// Domain resolved in InitActionParameters for named AD groups; it stays null for local
        /// groups, and ValidateADGroup reads it when the request has no AD credentials.
        /// </summary>
        private ADDomain adDomain;

        [InjectionConstructor]
        public CreateGroupAction(ToadBIIdentityService.IUserContext userContext, IUserDAL userDal, IGroupDAL groupDal, DALSettings settingDal, IEmail emailDal)
            : base(userContext, userDal, groupDal, settingDal, emailDal)
        {
        }

        public void InitActionParameters(NewGroup group)
        {
            this.group = group;

            if (string.IsNullOrEmpty(group.GroupName) && group.IsLocalGroup)
            {
                // The "N" format gives 32 hex digits with no dashes, which is well under the
                // 128-character name limit. The caller learns this name only from the returned
                // result.
                group.GroupName = Guid.NewGuid().ToString("N");
            }
            else if (group.IsADGroup && !string.IsNullOrEmpty(group.GroupName))
            {
                //check AD Domain status
                ADDomain domain = ADDomainManager.Instance[group.WinDomain];
                // Only a known domain that is still synchronising is rejected here; a domain
                // unknown to the manager falls through to the credential lookup below.
                if (domain != null && (domain.Status == SyncStatus.INPROGRESS)) {
                    throw new RALLEREXException(string.Format("Group domain '{0}' is in synchronization, please add the group later.", group.WinDomain), HttpStatusCode.BadRequest);
                }
                
                //get AD group information
                this.adDomain = ADUtils.GetDomainByName(group.WinDomain);
                if (this.adDomain == null)
                {
                    throw new RALLEREXException(string.Format("Domain '{0}' does not have saved credentials.", group.WinDomain), HttpStatusCode.BadRequest);
                }

                this.adDomain.WaitGroupTaskFinished(); // Wait until the domain's group synchronization has finished
                // The group id is matched without regard to case. If nothing matches, the request
                // is kept unchanged and ValidateADGroup decides later whether the group exists.
                var adGroup = this.adDomain.AdGroupList.Find(x => x.GroupId.Equals(group.GroupName, StringComparison.OrdinalIgnoreCase));
                var winDomain = group.WinDomain;

                // `g` keeps the caller's request so that its AD credentials can be copied into the
                // replacement object built below.
                var g = group;
                if (adGroup != null)
                {
                    // The replacement takes its name, full name, email, description and notes from
                    // AD, so caller-supplied values for these and any Members are dropped;
                    // GroupName takes the casing stored in AD.
                    this.group = new NewGroup()
                    {
                        GroupName = adGroup.GroupId,
                        FullName = adGroup.GroupName,
                        Email = adGroup.EmailAddress,
                        WinDomain = winDomain,
                        Description = adGroup.Description,
                        Notes = adGroup.Notes,

                        ADUsername = g.ADUsername,
                        ADUserKey = g.ADUserKey,
                    };
                }
            }
        }
        /// <summary>
        /// The shared checks run first, so permission and field errors are reported before a name
        /// clash or an AD lookup failure.
        /// </summary>
        protected override bool Validate()
        {
            bool isValid = base.Validate();
            if (!isValid)
            {
                return false;
            }

            // The base checks have already rejected blank names, so CheckExists never gets the
            // empty name that would make it throw ArgumentNullException.
            if (GroupUtils.CheckExists(this.GroupDal, group.GroupName))
            {
                throw new RALLEREXException("Group with the same name already exists", HttpStatusCode.BadRequest);
            }

            if (this.group.IsADGroup)
            {
                this.ValidateADGroup();
            }

            return true;
        }

        protected override void DoProcess()
        {
            base.DoProcess();

            // The result carries only the name, which is the generated one for an unnamed local
            // group.
            this.Result = new GroupNameBase();
            this.Result.GroupName = group.GroupName;
        }

        /// <summary>
        /// AD groups may not carry explicit members, because DoProcess fills their membership from
        /// the domain.
        /// </summary>
        private void ValidateADGroup()
        {
            if (this.group.Members != null && this.group.Members.Count > 0)
            {
                throw new RALLEREXException("Request parameter '{0}' must be specified", HttpStatusCode.BadRequest);
            }

            // With credentials, the group is checked live against the domain using those
            // credentials. Without them, the check uses the domain's cached GroupList, again
            // ignoring case.
            if (this.group.HasADCredential())
            {
                // Has AD agent credential, validate credential and AD group exists
                ADUtils.ValidateADDomainContainsGroup(group.WinDomain, group.GroupName, this.group.ADUsername, this.group.ADUserKey);
            }
            else
            {
                // No AD credential, validate AD group against the domain's group list.
                
                if (adDomain.GroupList == null || !adDomain.GroupList.Any(g => g.GroupId.EqualsIgnoreCase(group.GroupName)))
                {
                    throw new RALLEREXException(string.Format("Cannot find group '{0}' in domain '{1}'.", this.group.GroupName, this.group.WinDomain), HttpStatusCode.BadRequest);
                }
            }
        }
    }
}
