/*
 * Shared validation and saving for group creation and update; subclasses put the request into the
 * protected `group` field before Validate runs. Validate checks the caller's role against the
 * configured role required to create groups, then name and full-name rules, the email format,
 * duplicate full names and, for local groups, that every member exists. DoProcess saves the group
 * row first and then fills its membership. For AD groups, members come from the domain and are
 * created as users where needed. For local groups, membership is brought into line with the
 * requested list by working out which members to add and which to delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using log4net;
using log4net.Core;
using RALLEREXService.BLL.User;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Entity.Group;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.ActiveDirectory;
using DALSettings = RALLEREXService.IDAL.ISetting;

namespace RALLEREXService.BLL.Group
{
    public class CreateOrUpdateBaseAction<T> : BaseAction<T>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Request being created or updated; it must be set by a subclass before Validate, which
        /// answers a null value with a 400.
        /// </summary>
        protected NewGroup group;

        /// <summary>
        /// Gets or sets the user dal
        /// </summary>
        /// <value>The user dal</value>
        protected IUserDAL UserDal { get; set; }

        /// <summary>
        /// Gets or sets the group dal
        /// </summary>
        /// <value>The group dal</value>
        protected IGroupDAL GroupDal { get; set; }

        /// <summary>
        /// Gets or sets the setting dal
        /// </summary>
        /// <value>The setting dal</value>
        protected DALSettings SettingDal { get; set; }
        /// <summary>
        /// Gets or sets the email dal
        /// </summary>
        /// <value>The email dal</value>
        protected IEmail EmailDal { get; set; }
        /// <summary>
        /// Upper length limit for both GroupName and FullName, for example "groupname cannot be
        /// longer than 128 characters."
        /// </summary>
        protected const int GROUPNAME_MAX_LENGTH = 128;

        public CreateOrUpdateBaseAction(ToadBIIdentityService.IUserContext userContext,
            IUserDAL userDal,
            IGroupDAL groupDal, DALSettings settingDal, IEmail emailDal)
        {
            this.LoginUserContext = userContext;
            this.GroupDal = groupDal;
            this.UserDal = userDal;
            this.SettingDal = settingDal;
            this.EmailDal = emailDal;
        }

        /// <summary>
        /// The privilege check comes right after the null check, so a caller without the required
        /// role gets that error before any field error.
        /// </summary>
        protected override bool Validate()
        {
            if(group == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            this.CheckHavePrivilegeCreateGroup();

            if (string.IsNullOrWhiteSpace(group.GroupName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "groupname"), HttpStatusCode.BadRequest);
            }

            if (group.GroupName.Length > GROUPNAME_MAX_LENGTH)
            {
                throw new RALLEREXException(string.Format($"{ "groupname"} cannot be longer than { GROUPNAME_MAX_LENGTH} characters."), HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrWhiteSpace(group.FullName))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified", "fullname"), HttpStatusCode.BadRequest);
            }

            if (group.FullName.Length > GROUPNAME_MAX_LENGTH)
            {
                throw new RALLEREXException(string.Format($"{ "fullname"} cannot be longer than { GROUPNAME_MAX_LENGTH} characters."), HttpStatusCode.BadRequest);
            }

            // The character rule applies only to local groups' full names.
            if (group.IsLocalGroup && !GroupUtils.MatchGroupName(group.FullName))
            {
                throw new RALLEREXException(string.Format($"{ "fullname"} can only contain alpha-numeric characters and the following special characters: space( ), dash(-), underscore(_), period(.)."), HttpStatusCode.BadRequest);
            }

            // Email format is checked only for AD groups, and an empty email is allowed.
            if (group.IsADGroup && !string.IsNullOrEmpty(group.Email) && !group.Email.isEmail())
            {
                throw new RALLEREXException(string.Format("The format of '{0}' is invalid.",  "email"), HttpStatusCode.BadRequest);
            }

            // A clash on the full name gives 409 Conflict, unlike the 400 used for the other
            // checks.
            if (this.GroupDal.CheckDuplicateFullname(group.GroupName, group.FullName))
            {
                throw new RALLEREXException("A group with this name already exists.", HttpStatusCode.Conflict);
            }

            // Member existence is checked one user at a time, and the first unknown user stops
            // validation; a null list skips the check.
            if (this.group.IsLocalGroup && this.group.Members != null)
            {
                foreach (var member in group.Members)
                {
                    if (!UserUtils.CheckExists(this.UserDal, member.UserName))
                    {
                        throw new RALLEREXException(string.Format("Member '{0}' does not exist.", member.UserName), HttpStatusCode.BadRequest);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The group row is written before any membership call, so membership changes refer to a
        /// saved group.
        /// </summary>
        protected override void DoProcess()
        {
            this.GroupDal.CreateOrUpdate(this.group);

            if (this.group.IsADGroup)
            {
                this.FillADMembers(this.group);
            }
            else if (this.group.Members != null)
            {
                // A null Members list leaves the current membership untouched, but an empty list
                // removes everyone, because every existing member then lands in the delete set.
                this.FillLocalMembers(this.group);
            }
        }

        /// <summary>
        /// Imports the members of an AD group, creating users that do not exist yet and adding each
        /// one to the group.
        /// </summary>
        private void FillADMembers(NewGroup group)
        {
            // When the login user is not ADMIN_USERNAME (ignoring case), both DALs have
            // UseSpecialUser switched on before the user and membership calls below.
            if (!LoginUserContext.UserName.EqualsIgnoreCase(ADMIN_USERNAME))
            {
                this.UserDal.UseSpecialUser = true;
                this.GroupDal.UseSpecialUser = true;
            }
            log.Info("Fill AD group members.");

            // Existing users are loaded once and users created in the loop are not added to this
            // list. Two AD entries that truncate to the same name therefore both reach
            // CreateADUser, and the catch below covers the second attempt.
            List<UserEntity> existingUsers = this.UserDal.ListUsers(true);
            var members = ADUtils.GetDomainByName(group.WinDomain).GetGroupMembers(group.GroupName).Members;

            int count = 1;
            log.InfoFormat("add group '{0}' has {1} members.", group.GroupName, members.Count);

            // Email settings are read once with an empty key and reused for each new user's
            // unsubscription setup.
            PropertyList EmailList = this.SettingDal.GetPropertyList(string.Empty);
            foreach (ADUser member in members.Users)
            {
                // Members whose names fail the identifier check are skipped before the counter
                // moves, so the logged numbers count only accepted users.
                if (!Utils.ValidateIdentifier(member.ADUserName))
                {
                    log.Info("Skip group member [" + member.ADUserName + "] for invalid identifier.");
                    continue;
                }

                // The truncated name is used both for the user lookup and for the membership
                // entry.
                string userName = Utils.TruncateWindowsUsername(member.ADUserName);
                log.InfoFormat("add group user {0}: '{1}'.", count++, userName);

                //Ready to add user to local cache
                if (!existingUsers.Any(x => x.UserName.EqualsIgnoreCase(userName)))
                {
                    try
                    {
                        var newUser = new UserEntity {
                            UserName = userName,
                            Email = member.EmailAddress,
                            WinDomain = group.WinDomain,
                            FullName = member.FullName
                        };

                        this.UserDal.CreateADUser(newUser);
                        UserUtils.SetUserEmailUnsubscription(userName, EmailList, this.EmailDal);
                    }
                    catch (Exception ex)
                    {
                        // Create failures whose message says a user or database already exists are
                        // logged, and the member is still added to the group below. Any other
                        // failure is rethrown, which stops the fill after the group row has been
                        // saved.
                        if (ex.Message.Contains("already exists") || ex.Message.Contains("database exists"))
                        {
                            log.ErrorFormat("can not add user '{0}', reason:{1}", userName, ex.Message);
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                }

                // Members are added one per call, so one failure is logged and skipped without
                // affecting the remaining users.
                try
                {
                    var member_to_add = new GroupMembers() { GroupName = group.GroupName };
                    member_to_add.Members.Add(userName);
                    this.GroupDal.CreateGroupMembers(member_to_add);
                    log.Info("add user " + userName + " to group " + group.GroupName);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("user '{0}' cannot add to group '{1}', reason:{2}", userName, group.GroupName, ex.Message);
                }
            }
        }

        /// <summary>
        /// Works out the difference between the requested and current members. For example,
        /// requested [a, b, c] and existing [b, d] give add [a, c] and delete [d]. List.Contains
        /// compares case-sensitively, so "D" and "d" count as different users.
        /// </summary>
        private void FillLocalMembers(NewGroup group)
        {
            log.Info("Fill local group members.");

            var member_to_delete = new GroupMembers() { GroupName = group.GroupName };
            var member_to_add = new GroupMembers() { GroupName = group.GroupName };
            var existingMembers = this.UserDal.ListUsersOfGroup(group.GroupName);
            member_to_add.Members = group.Members.Select(x => x.UserName).ToList();

            foreach (var existingMember in existingMembers)
            {
                if (member_to_add.Members.Contains(existingMember.UserName))
                {
                    member_to_add.Members.Remove(existingMember.UserName);
                }
                else
                {
                    member_to_delete.Members.Add(existingMember.UserName);
                }
            }

            // Additions are sent before deletions, and both calls are made even when a set is
            // empty.
            this.GroupDal.CreateGroupMembers(member_to_add);
            this.GroupDal.DeleteGroupMembers(member_to_delete);
        }

        /// <summary>
        /// The required role comes from the Permissions.CreateNewGroupRole setting and defaults to
        /// "standard". With "admin", power and standard users are refused. With "power", standard
        /// users are refused. Any other value, including "Admin" in different case, lets everyone
        /// through. Validate calls this for updates as well.
        /// </summary>
        private void CheckHavePrivilegeCreateGroup()
        {
            // The user's role is lowercased, so the comparisons below match it in any case; the
            // setting value is compared as stored.
            string currentUserRole = this.UserDal.GetUserRole(LoginUserContext.UserName).ToLower();
            if (string.IsNullOrEmpty(currentUserRole))
            {
                throw new RALLEREXException(string.Format("Cannot get role of user '{0}'.", LoginUserContext.UserName), HttpStatusCode.BadRequest);
            }
            string role = "standard";
            var properties = SettingDal.GetPropertyList(@"Permissions.CreateNewGroupRole").Properties;
            if (properties != null && properties.Count>0)
            {
                role=  properties[0].PropertyValue;
            }
            if (role == "admin" )
            {
                if (currentUserRole == "power" || currentUserRole == "standard")
                {
                    throw new RALLEREXException(string.Format( "Only the Administrator can add new groups."), HttpStatusCode.BadRequest);
                }
            }
            else
            {
                //power
                if (role == "power"  && currentUserRole == "standard")
                {
                    throw new RALLEREXException(string.Format($"Only the Administrator and Power users can add new groups."), HttpStatusCode.BadRequest);
                }
            }
        }
    }

}
