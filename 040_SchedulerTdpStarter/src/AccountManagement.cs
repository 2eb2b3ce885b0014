using System;
using Scheduler.TdpStarter;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using Toad.Scheduler.Helpers;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// Holds one group member split from "domain\name". The domain is lower-cased so callers can
    /// compare it without regard to case.
    /// </summary>
    internal class UserInfo
    {
        internal UserInfo(string fullName)
        {
            // Without a backslash the whole string is the user name and the domain is empty. With
            // more than one backslash, only the first two segments are kept.
            if (fullName.Contains(@"\"))
            {
                DomainName = fullName.Split(@"\".ToCharArray())[0].ToLower();
                UserName = fullName.Split(@"\".ToCharArray())[1];
            }
            else
            {
                DomainName = string.Empty;
                UserName = fullName;
            }
        }

        internal string DomainName { get; set; }
        internal string UserName { get; set; }
    }

    /// <summary>
    /// This class provides the functions to create a group or update the group membership for a user.
    /// </summary>
    public class AccountManagement
    {
        private static object lockCreateGroup = new object();
        private static object lockSetGroupAccess = new object();

        /// <summary>
        /// The same name is used for creation, folder ACLs and the logon right, so all three steps
        /// stay tied to it.
        /// </summary>
        private const string rallerexAutomationGroup = "RALLEREX Automation";

        /// <summary>
        /// {0} is the machine or domain and {1} is the account name. The group path uses the local
        /// machine, and the user path uses the user's domain.
        /// </summary>
        private const string pathTemplate = "WinNT://{0}/{1},group";

        private const string paramTemplate = "WinNT://{0}/{1},user";

        private const string AllowLogonLocallyPrivilege = "SeInteractiveLogonRight";

        /// <summary>
        /// current login user into group.
        /// </summary>
        /// <param name="userName">current user name, no domain name.</param>
        /// <param name="domainName">computer domain name</param>
        public static void DoAddUserToRALLEREXAutomationGroup(string userName, string domainName)
        {
            // Every failure below is logged and swallowed, so the caller never learns whether the
            // user was added.
            try
            {
                // The group must exist before the ACL step, because each access rule names the
                // group and that name has to resolve to a local account when it is applied.
                CreateRALLEREXAutomationGroup(rallerexAutomationGroup, true);
                
                SetGroupAccess(rallerexAutomationGroup);

                // Must confirm group have exist
                if (IsUserExistInGroup(rallerexAutomationGroup, userName, domainName))
                    return;

                using (var groupEntry = new DirectoryEntry(string.Format(pathTemplate,
                    Environment.MachineName, rallerexAutomationGroup)))
                {
                    var param = string.Format(paramTemplate, domainName, userName);
                    // The ADSI WinNT provider adds the member. CommitChanges then saves the group
                    // entry.
                    using (DirectoryEntry localGroup = (DirectoryEntry)groupEntry.Invoke("Add", param)) ;
                    groupEntry.CommitChanges();
                }

                LogExecution.WriteLogExtended(string.Format(
                    "AccountManagement.DoAddUserToRALLEREXAutomationGroup successful '{0}\\{1}'", domainName, userName));
            }
            catch (Exception ex)
            {
                LogExecution.WriteError("AccountManagement.DoAddUserToRALLEREXAutomationGroup: raises exception ", ex);
            }
        }

        private static bool IsUserExistInGroup(string groupName, string userName, string domainName)
        {
            var existsGroupMembers = GetGroupMembers(groupName);
            // username, domainuser, 
            // .domainuser.
            var exists = "." + domainName.ToLower() + ".";
            // The user name is compared case-insensitively. A member's domain matches if it equals
            // the given domain or one dot-separated label of it. For example, "a.b" becomes
            // ".a.b.", which contains ".a." and ".b.". A member with no domain becomes "..", which
            // never matches.
            var userInfo = existsGroupMembers.Find(x =>
                x.UserName.Equals(userName, StringComparison.OrdinalIgnoreCase) && exists.Contains("." + x.DomainName.ToLower()+ "."));
            
            return null != userInfo;
        }

        /// <summary>
        /// Create a new group.
        /// </summary>
        /// <param name="groupName" type="string">Group name.</param>
        /// <param name="isSecurityGroup" type="bool">Is a security group.</param>
        private static void CreateRALLEREXAutomationGroup(string groupName, bool isSecurityGroup)
        {
            // This check runs outside the lock. If two threads both see no group, the second save
            // fails inside CreateNewGroup and is only logged.
            var groupObj = GetGroup(groupName);
            if (groupObj != null)
                return;

            lock (lockCreateGroup)
            {
                var sDescription = "Set RALLEREX user permissions to run TDP automation scripts." + (isSecurityGroup ? "Is a security group." : "Is not a security group.");
                CreateNewGroup(groupName, sDescription, isSecurityGroup, GroupScope.Local);
                LogExecution.WriteLogExtended(
                    "AccountManagement.CreateRALLEREXAutomationGroup: create group " + groupName + " sucessful.");
            }
        }

        /// <summary>
        /// Modify folder(support sub-folder) access, rights for the specified group.
        /// </summary>
        /// <param name="groupName">Group name.</param>
        private static void SetGroupAccess(string groupName)
        {
            // This serialises the read-modify-write of folder ACLs across threads in this process.
            lock (lockSetGroupAccess)
            {
                // Each folder is handled on its own. A missing folder or a failed update is
                // logged, and the rest still run.
                SetGroupAccess(groupName, ToadPath.ApplicationDirectory);
                SetGroupAccess(groupName, ToadPath.ProgramData);
                SetGroupAccess(groupName, ToadPath.AutomationScriptOfProgramData);

                // The 'TEMP'  Temp folder
                var temp = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Machine);
                SetGroupAccess(groupName, temp);
                // Windows %LocalAppData%/Temp The 'username/AppData/Local' Local App Data folder 
                var tempPath = Path.GetTempPath();
                SetGroupAccess(groupName, tempPath);

                SetGroupAccess(groupName, ToadPath.DafaultUserPath);

                SetGroupAccess(groupName, RALLEREXPath.ApplicationDirectory);
                SetGroupAccess(groupName, RALLEREXPath.ProgramData);

                LogExecution.WriteLogExtended("AccountManagement.SetGroupAccess: set folder access completed.");
            }
        }

        private static PrincipalContext GetPrincipalContext()
        {
            // A Machine context works against the local account database, so groups created here
            // are local groups.
            return new PrincipalContext(ContextType.Machine);
        }

        /// <summary>
        /// Get the specified of group.
        /// </summary>
        /// <param name="sGroupName" type="string">Group name.</param>
        /// <returns>GroupPrincipal</returns>
        private static GroupPrincipal GetGroup(string sGroupName)
        {
            GroupPrincipal ipTempGroup = null;
            PrincipalSearcher srch = new PrincipalSearcher(new GroupPrincipal(GetPrincipalContext()));
            foreach (GroupPrincipal vTempPrince in srch.FindAll())
            {
                // This is an ordinal, case-sensitive name match over every local group.
                if (vTempPrince == null || !vTempPrince.Name.Equals(sGroupName))
                {
                    continue;
                }

                ipTempGroup = vTempPrince;
                break;
            }

            return ipTempGroup;
        }

        /// <summary>
        /// Create new group.
        /// </summary>
        /// <param name="sGroupName" type="string">Group name.</param>
        /// <param name="sDescription" type="string">Group description.</param>
        /// <param name="bSecurityGroup" type="bool">Is a security group, by default is not a security group.</param>
        /// <param name="oGroupScope" type="GroupScope">The scope of group, LOCAL by default.</param>
        /// <returns>GroupPrincipal</returns>
        private static GroupPrincipal CreateNewGroup(
            string sGroupName,
            string sDescription,
            bool bSecurityGroup = false,
            GroupScope oGroupScope = GroupScope.Local)
        {
            try
            {
                GroupPrincipal group = new GroupPrincipal(GetPrincipalContext(), sGroupName)
                { Description = sDescription, GroupScope = oGroupScope, IsSecurityGroup = bSecurityGroup };

                group.Save();
                return group;
            }
            catch (Exception ex)
            {
                LogExecution.WriteLogExtended("AccountManagement.CreateNewGroup: create group error," + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Set group access, support sub-folder binding rights.
        /// </summary>
        /// <param name="groupName">group name, string.</param>
        /// <param name="folderPath">directory path.</param>
        /// <returns>success ? true : false.</returns>
        private static bool SetGroupAccess(string groupName, string folderPath)
        {
            // This is built outside the try. A null path, such as an undefined machine TEMP,
            // throws to the caller, skips the remaining folders and is logged by the catch in
            // DoAddUserToRALLEREXAutomationGroup.
            DirectoryInfo di = new DirectoryInfo(folderPath);
            if (!di.Exists)
            {
                LogExecution.WriteLogExtended("AccountManagement.SetGroupAccess: directory is not exist, " + folderPath);
                return false;
            }

            try
            {
                // Operating Authority
                FileSystemAccessRule fsar = new FileSystemAccessRule(
                    groupName, FileSystemRights.FullControl, InheritanceFlags.None,
                    PropagationFlags.None, AccessControlType.Allow);
                DirectorySecurity ctrlFolder = di.GetAccessControl(AccessControlSections.Access);
                // setting rights
                bool makeChange;
                // Set first removes every existing allow entry for this group on the folder and
                // adds one for the folder itself only, so reruns start from the same state before
                // the inherit-only entry is added.
                ctrlFolder.ModifyAccessRule(AccessControlModification.Set, fsar, out makeChange);
                if (!makeChange)
                {
                    LogExecution.WriteLogExtended("AccountManagement.SetGroupAccess: Set folder full control access, failed, " + folderPath);
                    return false;
                }

                // setting rights for subfolder and file
                fsar = new FileSystemAccessRule(
                    groupName, FileSystemRights.FullControl,
                    InheritanceFlags.ObjectInherit |
                    InheritanceFlags.ContainerInherit,
                    PropagationFlags.InheritOnly, AccessControlType.Allow);
                ctrlFolder.ModifyAccessRule(AccessControlModification.Add, fsar, out makeChange);
                if (!makeChange)
                {
                    LogExecution.WriteLogExtended("AccountManagement.SetGroupAccess: Set folder full control access, can not adding access rules for inheritance, " + folderPath);
                    return false;
                }

                // Nothing is written to disk before this call. An early return above leaves the
                // folder's ACL unchanged.
                di.SetAccessControl(ctrlFolder);
                LogExecution.WriteLogExtended("AccountManagement.SetGroupAccess: Set folder full control access, sucessful, " + folderPath);
                return true;
            }
            catch (Exception ex)
            {
                LogExecution.WriteError("AccountManagement.SetGroupAccess: Set folder full control access failed, " + folderPath, ex);
                return false;
            }
        }

        private static List<UserInfo> GetGroupMembers(string sGroupName)
        {
            var members = new List<UserInfo>();
            try
            {
                // handle to the local server
                var server_handle = IntPtr.Zero;
                // an identifier of level for the data requested
                // in here 2 means the member names are returned as domain\name.
                var struct_level = Convert.ToUInt32(2);
                // Specifies the maximum length of the returned data, in bytes.You can also specify the MAX_PREFERRED_LENGTH.
                var max_length = UInt32.MaxValue;
                // number of entries read
                UInt32 entries_read = 0;
                // total number of members possible
                UInt32 total_entries = 0;
                // Used to retrieved extra information, like the position where the method failed
                var resume_handle = new IntPtr(0);
                // This buffer is allocated by the system and must be freed using the NetApiBufferFree
                var members_handles = IntPtr.Zero;

                // local group name to retrieve
                nint localGroupName = Marshal.StringToBSTR(sGroupName);

                Win32API.NetLocalGroupGetMembers(
                    server_handle,
                    localGroupName,
                    struct_level,
                    ref members_handles,
                    max_length,
                    ref entries_read,
                    ref total_entries,
                    resume_handle);

                for (int index = 0; index < total_entries; index++)
                {
                    // The buffer holds fixed-size records back to back. Entry 2 starts at the base
                    // address plus 2 × LOCALGROUP_MEMBERS_INFO_SIZE.
                    var locinfo = Marshal.PtrToStructure<Win32API.LOCALGROUP_MEMBERS_INFO_1>(new IntPtr(members_handles.ToInt64() + Win32API.LOCALGROUP_MEMBERS_INFO_SIZE * index));
                    members.Add(new UserInfo(Marshal.PtrToStringAuto(locinfo.lgrmi1_name)));
                }

                Win32API.NetApiBufferFree(members_handles);
            }
            catch (Exception ex)
            {
                LogExecution.WriteError("AccountMqnagement.GetGroupMembers raise exception", ex);
            }

            // After a failure this holds only what was read so far, possibly nothing.
            // IsUserExistInGroup then reports false, and the add is attempted anyway.
            return members;
        }

        /// <summary>
        /// Is add the group as a logon group for automation?
        /// </summary>
        public static void DoAddRALLEREXGroupToLocalPolicies()
        {
            try
            {
                // Zero means success. A positive value is treated as a Win32 error code.
                long ret = LsaUtility.SetRight(rallerexAutomationGroup, AllowLogonLocallyPrivilege);

                if(ret > 0)
                {
                    // Win32Exception turns the code into its system message for the shared log in
                    // the catch.
                    throw new System.ComponentModel.Win32Exception(Convert.ToInt32(ret));
                }

                LogExecution.WriteLogExtended(string.Format("AccountManagement.DoAddRALLEREXGroupToLocalPolicies successfully to '{0}'", rallerexAutomationGroup));
            }
            catch (Exception ex)
            {
                LogExecution.WriteError("AccountManagement.DoAddRALLEREXGroupToLocalPolicies: raises exception ", ex);
                LogExecution.WriteLogExtended("Help with : https://docs.microsoft.com/en-us/windows/win32/debug/system-error-codes");
            }
        }

    }
}
