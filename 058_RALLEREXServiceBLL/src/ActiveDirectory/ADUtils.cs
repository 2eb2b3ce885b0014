/*
 * Active Directory helpers for a service layer. Credential checks call the Win32 LogonUser API;
 * depending on the method, some failure codes get a second check through a PrincipalContext, and
 * the rest are turned into ApplicationException messages. User and group listings run one
 * synchronous LDAP search, then return a started Task that copies the results into a
 * caller-supplied list in locked batches of MaxPageSize. Group membership is read one level at a
 * time through memberOf and walked recursively, with a shared HashSet of visited group IDs so that
 * cycles end. GetADGroupMembers first checks the domain's cached group list from ADDomainManager
 * when that domain is known there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Authentication;

namespace RALLEREXService.BLL.ActiveDirectory
{
    using Entity.ActiveDirectory;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
    using Microsoft.Security.Application;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Stateless apart from the shared logger; every method binds to the directory anew with the
    /// credentials it is given, and disposes what it opens.
    /// </summary>
    public static class ADUtils
    {
        internal const string TICADServiceSecret = "TICADSERVICE_SECRET";
        /// <summary>
        /// Serves three purposes: the LDAP page size for paged searches, the capacity of the
        /// temporary buffers, and the batch size at which buffered results are flushed into the
        /// caller's list and cancellation is checked.
        /// </summary>
        internal const int MaxPageSize = 100;
        internal const int SearchMaxPageSize = 1000;
        /// <summary>
        /// Prepended to a domain name as the fallback key in GetDomainByName when the plain name
        /// has no entry in ADDomainManager.
        /// </summary>
        internal const string PREFIX_DOMAIN_NAME = "GALMEREL1-";
        /// <summary>
        /// Requires both sAMAccountName and name to be present, so results always carry the two
        /// values later read with [0]. GetADGroupMembers also reuses it, OR'd with GroupQuery.
        /// </summary>
        internal const string UserQuery = "(&(objectCategory=person)(objectClass=user)(samaccountname=*)(name=*))";
        /// <summary>
        /// Same presence rules as UserQuery, so every group result has a sAMAccountName and a name
        /// to index.
        /// </summary>
        internal const string GroupQuery = "(&(objectCategory=group)(samaccountname=*)(name=*))";

        /// <summary>
        ///     Trust failure
        /// </summary>
        internal const string MSG_ERROR_NO_TRUST_SAM_ACCOUNT = "A trust relationship does not exist with this domain. " +
                                                               "Specify a different domain or contact your administrator.";

        /// <summary>
        /// Win32 system error codes compared against Marshal.GetLastWin32Error after LogonUser
        /// returns false.
        /// </summary>
        internal const int ERROR_PASSWORD_MUST_CHANGE = 1907;
        internal const int ERROR_ACCOUNT_DISABLED = 1331;
        internal const int ERROR_ACCOUNT_LOCKED_OUT = 1909;
        internal const int ERROR_ACCOUNT_EXPIRED = 1793;
        internal const int ERROR_PASSWORD_EXPIRED = 1330;
        internal const int ERROR_LOGON_FAILURE = 1326;
        internal const int ERROR_NO_TRUST_SAM_ACCOUNT = 1787;
        internal const int ERROR_TRUSTED_DOMAIN_FAILURE = 1788;

        // ReSharper disable InconsistentNaming
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(
            string principal,
            string authority,
            string password,
            LogonTypes logonType,
            LogonProviders logonProvider,
            out IntPtr token);

        // ReSharper restore InconsistentNaming

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// One logger shared by all methods; failures are logged here before being rethrown or
        /// translated.
        /// </summary>
        private static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Every LogonUser call in this class passes Default.
        /// </summary>
        private enum LogonProviders : uint
        {
            Default = 0,
            WinNT35 = 1,
            WinNT40 = 2,
            WinNT50 = 3
        }

        /// <summary>
        /// Every LogonUser call in this class passes Network, which checks the password without
        /// creating an interactive session.
        /// </summary>
        private enum LogonTypes : uint
        {
            Interactive = 2,
            Network = 3,
            Batch = 4,
            Service = 5,
            Unlock = 7,
            NetworkCleartext = 8,
            NewCredentials = 9
        }

        #region ValidateUserCredentials
        /// <summary>
        /// Binds to the domain with the caller's credentials, then looks up one account by
        /// sAMAccountName. Returns its name and first mail value. A missing account throws a plain
        /// Exception. A rejected bind is rewritten to a generic message, and anything else is
        /// rethrown after logging.
        /// </summary>
        public static ADUser GetUserDetails(string domainName, string domainUserName, string domainPassword, string tofindUserName)
        {
            Domain domain = null;
            DirectoryEntry directoryEntry = null;
            DirectorySearcher directorySearcher = null;
            try
            {
                domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, domainUserName, domainPassword));
                directoryEntry = domain.GetDirectoryEntry();
                directorySearcher = new DirectorySearcher(directoryEntry);

                // LdapFilterEncode escapes filter metacharacters such as '*', '(' and ')', so the
                // given name matches literally instead of reshaping the filter.
                directorySearcher.Filter = string.Format(CultureInfo.InvariantCulture, "(sAMAccountName={0})", Encoder.LdapFilterEncode(tofindUserName));
                directorySearcher.SearchScope = SearchScope.Subtree;
                directorySearcher.PropertiesToLoad.Add("name");
                directorySearcher.PropertiesToLoad.Add("mail");

                var findOne = directorySearcher.FindOne();

                // A result without a name attribute is reported the same way as no result, because
                // the ADUser needs FullName.
                if (findOne == null || !findOne.Properties.Contains("name"))
                {
                    throw new Exception("Could not find user \"" + tofindUserName + "\".");
                }

                // Directory attributes come back as value collections; only the first value is
                // used.
                var userFullName = (string)findOne.Properties["name"][0];
                var mails = findOne.Properties["mail"];
                string emailAddress = null;
                // Mail is optional; accounts without it get a null EmailAddress rather than an
                // exception.
                if (mails.Count > 0)
                {
                    emailAddress = (string)mails[0];
                }

                return new ADUser() { ADUserName = tofindUserName, FullName = userFullName, EmailAddress = emailAddress };
            }
            catch (Exception ex)
            {
                log.Error("Fail to find AD user " + tofindUserName, ex);

                // Bad credentials surface from Domain.GetDomain or the search as
                // AuthenticationException, and are replaced by a user-facing message without inner
                // details.
                if (ex is AuthenticationException)
                {
                    throw new Exception("The user name or password is incorrect.");
                }

                throw ex;
            }
            finally
            {
                // Runs on success and failure alike; the null checks cover failures that happen
                // before each object was created.
                if (domain != null)
                    domain.Dispose();

                if (directoryEntry != null)
                    directoryEntry.Dispose();

                if (directorySearcher != null)
                    directorySearcher.Dispose();
            }
        }

        /// <summary>
        /// Returns normally when the credentials are accepted and throws ApplicationException
        /// otherwise. Disabled, expired and locked accounts fail immediately. For every other
        /// LogonUser error, a PrincipalContext check with Negotiate gets the final say, so a logon
        /// that LogonUser rejects can still succeed here.
        /// </summary>
        public static void ValidateUserCredentials(string user, string pass, string domain)
        {
            var userToken = IntPtr.Zero;
            try
            {
                // parse the given user into username\\domain
                if (user.Contains("\\"))
                {
                    // For "CORP\\alice" this yields user "alice" and domain "CORP", and replaces
                    // the domain argument. Only the first two segments are used.
                    var userSplits = user.Split('\\');
                    user = userSplits[1];
                    domain = userSplits[0];
                }

                // On success the token is only needed to prove the logon; the finally block closes
                // it.
                if (!LogonUser(user, domain, pass, LogonTypes.Network, LogonProviders.Default, out userToken))
                {
                    // Must be read right after LogonUser; SetLastError = true on the import makes
                    // the code available here.
                    int lastWin32Error = Marshal.GetLastWin32Error();

                    // These account-state codes are final: they throw at once and never reach the
                    // PrincipalContext fallback below.
                    if (lastWin32Error == ERROR_ACCOUNT_DISABLED)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "User account '{0}' is disabled.", user));
                    }
                    if (lastWin32Error == ERROR_PASSWORD_EXPIRED || lastWin32Error == ERROR_PASSWORD_MUST_CHANGE)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "Password for user account '{0}' has expired.", user));
                    }
                    if (lastWin32Error == ERROR_ACCOUNT_LOCKED_OUT)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "User account '{0}' is locked.", user));
                    }
                    if (lastWin32Error == ERROR_ACCOUNT_EXPIRED)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                                "Password for user account '{0}' has expired.", user));
                    }
                    // Trust and logon-failure codes, like any unknown code, are only logged here,
                    // and control falls through to the second validation.
                    if (lastWin32Error == ERROR_NO_TRUST_SAM_ACCOUNT)
                    {
                        log.Warn(MSG_ERROR_NO_TRUST_SAM_ACCOUNT);
                    }
                    else if (lastWin32Error == ERROR_LOGON_FAILURE)
                    {
                        log.Warn("Logon() function returned error \"Logon failure: The username or password is incorrect.\"");
                    }
                    else
                    {
                        log.Warn("Logon() function returned unexpected error code: " + lastWin32Error);
                    }

                    bool validResult = false;
                    // The domain here is the possibly overridden one from the backslash split.
                    // ValidateCredentials returning false is the only path that reports a wrong
                    // password from this branch.
                    using (PrincipalContext adContext = new PrincipalContext(ContextType.Domain, domain))
                    {
                        validResult = adContext.ValidateCredentials(user, pass, ContextOptions.Negotiate);
                    }

                    if (!validResult)
                        throw new ApplicationException("The user name or password is incorrect.");
                }
            }
            catch (ApplicationException)
            {
                // Keeps the specific messages thrown above instead of letting the general handler
                // replace them with the generic one.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, for example when the domain controller can't be reached for
                // PrincipalContext, is reported as bad credentials, with the cause kept as the
                // inner exception.
                log.Warn("Exception thrown while validating credentials with Logon() function", ex);
                // If the AD-server is not accessible, the credentials cannot be verified.
                throw new ApplicationException("The user name or password is incorrect.", ex);
            }
            finally
            {
                // The token is non-zero only when LogonUser succeeded.
                if (userToken != IntPtr.Zero)
                    CloseHandle(userToken);
            }
        }

        /// <summary>
        /// A stricter variant of ValidateUserCredentials with no PrincipalContext fallback:
        /// LogonUser alone decides. Logon failure and missing trust get their own messages. Any
        /// other code becomes a Win32Exception, which is rewrapped as ApplicationException.
        /// Exceptions of other types propagate unchanged.
        /// </summary>
        public static void ValidateUserLogon(string user, string pass, string domain)
        {
            var userToken = IntPtr.Zero;
            try
            {
                #region parse the given user into username\\domain
                if (user.Contains("\\"))
                {
                    var userSplits = user.Split('\\');
                    user = userSplits[1];
                    domain = userSplits[0];
                }
                #endregion

                if (!LogonUser(user, domain, pass, LogonTypes.Network, LogonProviders.Default, out userToken))
                {
                    int lastWin32Error = Marshal.GetLastWin32Error();
                    // Every failed logon is logged at Info with user, domain and code, before the
                    // code is mapped.
                    log.Info(string.Format(CultureInfo.InvariantCulture, "Logon({0}, {1}) function returned error code: {2}", user, domain, lastWin32Error));

                    #region ERROR_ACCOUNT_DISABLED
                    if (lastWin32Error == ERROR_ACCOUNT_DISABLED)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "User account '{0}' is disabled.", user));
                    }
                    #endregion

                    #region ERROR_PASSWORD_EXPIRED
                    if (lastWin32Error == ERROR_PASSWORD_EXPIRED || lastWin32Error == ERROR_PASSWORD_MUST_CHANGE)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "Password for user account '{0}' has expired.", user));
                    }
                    #endregion

                    #region ERROR_ACCOUNT_LOCKED_OUT
                    if (lastWin32Error == ERROR_ACCOUNT_LOCKED_OUT)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "User account '{0}' is locked.", user));
                    }
                    #endregion

                    #region alert: ERROR_ACCOUNT_EXPIRED
                    if (lastWin32Error == ERROR_ACCOUNT_EXPIRED)
                    {
                        throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,
                            "Password for user account '{0}' has expired.", user));
                    }
                    #endregion

                    #region ERROR_LOGON_FAILURE
                    if (lastWin32Error == ERROR_LOGON_FAILURE)
                    {
                        throw new ApplicationException("The user name or password is incorrect.");
                    }
                    #endregion

                    #region ERROR_NO_TRUST_SAM_ACCOUNT
                    if (lastWin32Error == ERROR_NO_TRUST_SAM_ACCOUNT)
                    {
                        throw new ApplicationException(MSG_ERROR_NO_TRUST_SAM_ACCOUNT);
                    }
                    #endregion

                    // Win32Exception looks up the system message text for the code. The catch
                    // below turns it into an ApplicationException with that text.
                    throw new Win32Exception(lastWin32Error);
                    
                }
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Win32Exception wine)
            {
                // Callers therefore only need to handle ApplicationException for logon outcomes;
                // the original Win32 code is not kept.
                throw new ApplicationException(wine.Message);
            }
            finally
            {
                if (userToken != IntPtr.Zero)
                    CloseHandle(userToken);
            }
        }
        #endregion ValidateUserCredentials

        #region GetFullDomainName
        /// <summary>
        /// Binds with the given credentials and returns Domain.Name, the domain's DNS name. For
        /// example, a short name resolves to its fully qualified form. Bind failures propagate to
        /// the caller.
        /// </summary>
        internal static string GetFullDomainName(string shortDomainName, string username, string password)
        {
            using (var d = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, shortDomainName, username, password)))
            {
                return d.Name;
            }
        }
        #endregion

        #region GetADUsersList
        /// <summary>
        /// Gets all the users list under AD.
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static Task GetADUsersList(string domainName, string username, string password, List<ADUser> aduList, CancellationToken token)
        {
            // FillAll runs synchronously before this method returns. Only the copying into aduList
            // happens on the returned task, so search errors are thrown to the caller directly,
            // not through the task. The caller must lock aduList while the task runs, because
            // batches are added under that lock.
            Domain domain = null;
            DirectoryEntry directoryEntry = null;
            DirectorySearcher directorySearcher = null;
            SearchResultCollection results = null;

            try
            {
                // Times only the FindAll call, which is logged at Info.
                var objStopWatch = new Stopwatch();
                objStopWatch.Start();
                domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, username, password));
                directoryEntry = domain.GetDirectoryEntry();
                directorySearcher = new DirectorySearcher(directoryEntry);

                directorySearcher.Filter = UserQuery;
                directorySearcher.SearchScope = SearchScope.Subtree;
                directorySearcher.PageSize = MaxPageSize;
                directorySearcher.PropertiesToLoad.Add("samaccountname");
                directorySearcher.PropertiesToLoad.Add("name");
                directorySearcher.PropertiesToLoad.Add("mail");
                directorySearcher.PropertiesToLoad.Add("msExchHideFromAddressLists");
                directorySearcher.PropertiesToLoad.Add("userAccountControl");

                // This variable holds a collection containing the results of the search.
                results = directorySearcher.FindAll();
                objStopWatch.Stop();
                log.Info("DirectorySearcher.FindAll(), Time taken: " + objStopWatch.Elapsed);
                objStopWatch.Restart();
                
                Task task = new Task(() =>
               {
                   try
                   {
                       // Buffers up to MaxPageSize users so that aduList is locked once per batch
                       // instead of once per user.
                       var tempADUserList = new List<ADUser>(MaxPageSize);
                       int count = 0;

                       foreach (SearchResult sr in results)
                       {
                           // Checked only when count is a multiple of MaxPageSize, so the list
                           // only ever receives whole batches before a cancel. For example, a
                           // cancel requested at count 250 lets the loop reach 300, flush, and
                           // then throw, leaving 300 users in aduList.
                           // ThrowIfCancellationRequested ends the task in the Canceled state.
                           if (token.IsCancellationRequested && count % MaxPageSize == 0)
                           {
                               log.Info("addUserTask cancel detected");
                               token.ThrowIfCancellationRequested();
                           }

                           // exclude hide user.
                           if (sr.Properties.Contains("msExchHideFromAddressLists") && sr.Properties["msExchHideFromAddressLists"].Count > 0 && (bool)sr.Properties["msExchHideFromAddressLists"][0])
                               continue;

                           // When userAccountControl is missing, 0 means the disabled bit is
                           // clear, so the user counts as enabled.
                           var userAccountControl = 0;
                           if (sr.Properties.Contains("userAccountControl") && sr.Properties["userAccountControl"].Count > 0)
                           {
                               userAccountControl = (int)sr.Properties["userAccountControl"][0];
                           }

                           string userId = (string)sr.Properties["samaccountname"][0];
                           // Accounts whose sAMAccountName fails ValidateIdentifier are skipped
                           // and not counted.
                           if (!Common.Utils.ValidateIdentifier(userId))
                           {
                               log.Info("Skip ad user [" + userId + "] for invalid identifier.");
                               continue;
                           }

                           var mails = sr.Properties["mail"];
                           string emailAddress = null;
                           if (mails.Count > 0)
                               emailAddress = (string)mails[0];

                           tempADUserList.Add(new ADUser()
                           {
                               ADUserName = userId,
                               FullName = (string)sr.Properties["name"][0],
                               EmailAddress = emailAddress,
                               HubUserName = Common.Utils.TruncateWindowsUsername((string)sr.Properties["samaccountname"][0]),
                               Enabled = (userAccountControl & 0x0002) == 0
                           });
                           count++;

                           // Flushes after every MaxPageSize added users. Clearing the buffer is
                           // safe because AddRange has already copied its items into aduList.
                           if (count % MaxPageSize == 0)
                           {
                               lock (aduList)
                                   aduList.AddRange(tempADUserList);

                               tempADUserList.Clear();
                           }
                       }

                       // Flushes the remainder; with 250 users, batches of 100 and 100 go out in
                       // the loop and the last 50 go out here.
                       if (tempADUserList.Count > 0)
                       {
                           lock (aduList)
                               aduList.AddRange(tempADUserList);
                       }
                   }
                   finally
                   {
                       // The task disposes the result collection itself, because enumeration
                       // continues after this method has returned.
                       if (results != null)
                           results.Dispose();
                   }
               }, token);

                // The callback only logs when cancellation is signalled. Stopping depends on the
                // checks inside the loop.
                token.Register(() =>
               {
                   log.Info(">>>>>> Delegate Invoked\n");
               });
                // Started before returning, so callers receive a running task.
                task.Start();
                return task;
            }
            finally
            {
                // Runs as soon as the task has been started and returned, not when the task
                // finishes.
                if (domain != null)
                    domain.Dispose();

                if (directoryEntry != null)
                    directoryEntry.Dispose();

                if (directorySearcher != null)
                    directorySearcher.Dispose();
            }
        }
        #endregion GetADUsersList

        #region GetADGroupsList
        /// <summary>
        /// Gets all the groups list under AD.
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static Task GetADGroupList(string domainName, string username, string password, List<ADGroup> adGroups, CancellationToken token)
        {
            // Same pattern as GetADUsersList, for groups. The search runs synchronously, and a
            // started task copies the results into adGroups in locked batches of MaxPageSize.
            // Groups are not filtered by ValidateIdentifier and carry no enabled flag.
            Domain domain = null;
            DirectoryEntry directoryEntry = null;
            DirectorySearcher directorySearcher = null;
            SearchResultCollection results = null;

            try
            {
                domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, username, password));
                directoryEntry = domain.GetDirectoryEntry();
                directorySearcher = new DirectorySearcher(directoryEntry);
                directorySearcher.Filter = GroupQuery;
                directorySearcher.SearchScope = SearchScope.Subtree;
                directorySearcher.PageSize = MaxPageSize;
                directorySearcher.PropertiesToLoad.Add("samaccountname");
                directorySearcher.PropertiesToLoad.Add("name");
                directorySearcher.PropertiesToLoad.Add("mail");
                directorySearcher.PropertiesToLoad.Add("info");
                directorySearcher.PropertiesToLoad.Add("description");
                directorySearcher.PropertiesToLoad.Add("msExchHideFromAddressLists");

                // Errors from the search are thrown to the caller here, before any task exists.
                results = directorySearcher.FindAll();
                Task task = new Task(() =>
                {
                    try
                    {
                        var tempADGroupList = new List<ADGroup>(MaxPageSize);
                        int count = 0;
                        foreach (SearchResult sr in results)
                        {
                            // Cancellation is honoured only at batch boundaries, so adGroups only
                            // receives whole batches before a cancel.
                            if (token.IsCancellationRequested && count % MaxPageSize == 0)
                            {
                                log.Info("addGroupTask cancel detected");
                                token.ThrowIfCancellationRequested();
                            }

                            // exclude hide group
                            if (sr.Properties.Contains("msExchHideFromAddressLists") && sr.Properties["msExchHideFromAddressLists"].Count > 0 && (bool)sr.Properties["msExchHideFromAddressLists"][0])
                                continue;

                            // Description and Notes default to empty strings when the attribute is
                            // absent, while EmailAddress defaults to null.
                            var notes = string.Empty;
                            var notesValue = string.Empty;
                            if (sr.Properties.Contains("description") && sr.Properties["description"].Count > 0)
                            {
                                notes = (string)sr.Properties["description"][0];
                            }
                            if (sr.Properties.Contains("info") && sr.Properties["info"].Count > 0)
                            {
                                notesValue = (string)sr.Properties["info"][0];
                            }
                            var groupmails = sr.Properties["mail"];
                            string groupEmailAddress = null;
                            if (groupmails.Count > 0)
                                groupEmailAddress = (string)groupmails[0];

                            // GroupId and GroupName index [0] without checks; GroupQuery requires
                            // both attributes to be present.
                            tempADGroupList.Add(new ADGroup()
                            {
                                GroupId = (string)sr.Properties["samaccountname"][0],
                                GroupName = (string)sr.Properties["name"][0],
                                EmailAddress = groupEmailAddress,
                                Description = notes,
                                Notes = notesValue
                            });

                            count++;

                            // Flushes a full batch under the adGroups lock; the last partial batch
                            // is added after the loop.
                            if (count % MaxPageSize == 0)
                            {
                                lock (adGroups)
                                    adGroups.AddRange(tempADGroupList);
                                tempADGroupList.Clear();
                            }
                        }

                        if (tempADGroupList.Count > 0)
                        {
                            lock (adGroups)
                                adGroups.AddRange(tempADGroupList);
                        }
                    }
                    finally
                    {
                        // Disposal belongs to the task, because the outer finally runs once the
                        // task has started.
                        if (results != null)
                            results.Dispose();
                    }

                }, token);
                token.Register(() =>
                {
                    log.Info(">>>>>> Delegate Invoked\n");
                });
                task.Start();
                return task;
            }
            finally
            {
                if (domain != null)
                    domain.Dispose();

                if (directoryEntry != null)
                    directoryEntry.Dispose();

                if (directorySearcher != null)
                    directorySearcher.Dispose();
            }
        }

        #endregion GetADGroupsList

        #region GetADGroupMembers
        /// <summary>
        /// Gets all the Group Member list under AD.
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static ADGroupMembers GetADGroupMembers(string domainName, string groupId, string username, string password)
        {
            // Works in three steps: bind to the domain, resolve the group's distinguishedName from
            // its sAMAccountName, then list the objects whose memberOf equals that DN. Only direct
            // members are returned; nested groups come back as SubGroups for the caller to expand.
            // Missing domains or groups throw RALLEREXException with NotFound.
            Domain domain = null;
            var users = new List<ADUser>();
            var subGroups = new List<ADGroup>();
            try
            {
                try
                {
                    // When ADDomainManager knows the domain, under its plain or prefixed name, the
                    // group must be in that cached group list before any directory access. Unknown
                    // domains bind directly without that check.
                    ADDomain adDomain = GetDomainByName(domainName);
                    if (adDomain != null)
                    {

                        if (ValidateADDomainContainsListGroups(domainName, groupId, adDomain))
                        {
                            domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, username, password));
                        }
                        else
                        {
                            throw new RALLEREXException("AD domain does not contain list of domain groups.", HttpStatusCode.NotFound);
                        }
                    }
                    else
                    {
                        domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, username, password));
                    }
                }
                catch (ActiveDirectoryObjectNotFoundException)
                {
                    // Only this exception type is translated here. Other bind failures, such as
                    // bad credentials, propagate as they are.
                    throw new RALLEREXException("A connection to the target specified in context could not be made.", HttpStatusCode.NotFound);
                }

                string domainDistinguishedName = null;
                using (var directoryEntry = domain.GetDirectoryEntry())
                {
                    using (var directorySearcher = new DirectorySearcher(directoryEntry))
                    {
                        directorySearcher.SearchScope = SearchScope.Subtree;
                        directorySearcher.PropertiesToLoad.Add("distinguishedName");
                        // Matches any object with this sAMAccountName; the only requirement is
                        // that the result has a distinguishedName.
                        directorySearcher.Filter = string.Format(CultureInfo.InvariantCulture, "(sAMAccountName={0})", Encoder.LdapFilterEncode(groupId));

                        SearchResult results = null;
                        try
                        {
                            results = directorySearcher.FindOne();
                            // An object without a distinguishedName is reported as a missing
                            // group, using the same message as ValidateADDomainContainsGroup.
                            if (results == null || !results.Properties.Contains("distinguishedName") || results.Properties["distinguishedName"].Count == 0)
                            {
                                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Could not find group ID '{0}' in domain '{1}'", groupId, domainName), HttpStatusCode.NotFound);
                            }
                            domainDistinguishedName = (string)results.Properties["distinguishedName"][0];
                        }
                        finally
                        {
                            directorySearcher.Dispose();
                            directoryEntry.Dispose();

                            if (results != null)
                                results = null;
                        }
                    }
                }

                #region get domain group's direct members
                string[] loadProperties = new string[] { "samaccountname", "groupType", "name", "mail", "info", "description", "msExchHideFromAddressLists", "userAccountControl" };

                // After the lookup above succeeds this is non-empty, unless the attribute held an
                // empty string, which falls through to the exception at the end.
                if (!string.IsNullOrEmpty(domainDistinguishedName))
                {
                    using (var directoryEntry = domain.GetDirectoryEntry())
                    {
                        using (var directorySearcher = new DirectorySearcher(directoryEntry))
                        {
                            // For group DN D this builds "(&(memberOf=D)(|UserQuery GroupQuery))".
                            // memberOf matches direct membership only. The DN is escaped so that
                            // parentheses or asterisks inside it stay literal.
                            directorySearcher.Filter = string.Format(CultureInfo.InvariantCulture, "(&(memberOf={0})(|{1}{2}))", Encoder.LdapFilterEncode(domainDistinguishedName), ADUtils.UserQuery, ADUtils.GroupQuery);
                            directorySearcher.SearchScope = SearchScope.Subtree;
                            directorySearcher.PageSize = MaxPageSize;
                            directorySearcher.PropertiesToLoad.AddRange(loadProperties);

                            SearchResultCollection searchResults = null;

                            try
                            {
                                searchResults = directorySearcher.FindAll();

                                // Enumerating a paged search fetches further pages of MaxPageSize
                                // from the server as needed.
                                foreach (SearchResult sr in searchResults)
                                {
                                    // exclude hide user or group.
                                    if (sr.Properties.Contains("msExchHideFromAddressLists") && sr.Properties["msExchHideFromAddressLists"].Count > 0 && (bool)sr.Properties["msExchHideFromAddressLists"][0])
                                        continue;

                                    var mails = sr.Properties["mail"];
                                    string emailAddress = null;
                                    if (mails.Count > 0)
                                        emailAddress = (string)mails[0];

                                    #region get ad group
                                    // Only group objects carry groupType, so its presence
                                    // separates sub-groups from users.
                                    if (sr.Properties.Contains("groupType"))
                                    {
                                        string notes = string.Empty;
                                        string notesValue = string.Empty;
                                        if (sr.Properties.Contains("description") && sr.Properties["description"].Count > 0)
                                        {
                                            notes = (string)sr.Properties["description"][0];
                                        }
                                        if (sr.Properties.Contains("info") && sr.Properties["info"].Count > 0)
                                        {
                                            notesValue = (string)sr.Properties["info"][0];
                                        }

                                        subGroups.Add(new ADGroup()
                                        {
                                            GroupId = (string)sr.Properties["samaccountname"][0],
                                            GroupName = (string)sr.Properties["name"][0],
                                            EmailAddress = emailAddress,
                                            Description = notes,
                                            Notes = notesValue
                                        });
                                    }
                                    #endregion get ad group

                                    #region get ad user
                                    else
                                    {
                                        // As in GetADUsersList, a missing userAccountControl means
                                        // enabled, and bit 0x0002 marks the account as disabled.
                                        var userAccountControl = 0;
                                        if (sr.Properties.Contains("userAccountControl") && sr.Properties["userAccountControl"].Count > 0)
                                        {
                                            userAccountControl = (int)sr.Properties["userAccountControl"][0];
                                        }

                                        string userId = (string)sr.Properties["samaccountname"][0];
                                        // Invalid identifiers drop only users; sub-groups are kept
                                        // whatever their sAMAccountName.
                                        if (!Common.Utils.ValidateIdentifier(userId))
                                        {
                                            log.Info("Skip group member [" + userId + "] for invalid identifier.");
                                            continue;
                                        }

                                        users.Add(new ADUser()
                                        {
                                            ADUserName = userId,
                                            FullName = (string)sr.Properties["name"][0],
                                            EmailAddress = emailAddress,
                                            HubUserName = Common.Utils.TruncateWindowsUsername((string)sr.Properties["samaccountname"][0]),
                                            Enabled = (userAccountControl & 0x0002) == 0
                                        });
                                    }
                                    #endregion get ad user
                                }

                                // mapping for return
                                return FillModel(users, subGroups);

                            }
                            finally
                            {
                                if (searchResults != null)
                                    searchResults.Dispose();
                            }
                        }
                    }
                }
                #endregion get domain group's direct members

                // Reached only when the distinguishedName came back empty.
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Could not find the Distinguished Name of Domain: {0}.", domainName), HttpStatusCode.NotFound);
            }
            finally
            {
                // The domain object lives across both searches and is released here on every path.
                if (domain != null)
                    domain.Dispose();
            }
        }
        #endregion GetADGroupMembers

        #region FillModel
        /// <summary>
        /// Case-insensitive check that groupId is among the domain's cached groups. AdGroupList is
        /// used when it has items, otherwise GroupList. A null adDomain, or a null chosen list,
        /// returns false. The list is scanned from last to first and stops at the first match.
        /// </summary>
        public static bool ValidateADDomainContainsListGroups(string domainName, string groupId, ADDomain adDomain)
        {
            bool found = false;
            ICollection<ADGroup> adGroups = null;
            if (adDomain != null)
            {
                adGroups = (adDomain.AdGroupList.Count == 0) ? adDomain.GroupList : adDomain.AdGroupList;
            }

            if (adGroups != null)
            {
                var listOfADGroups = adGroups.ToArray();
                for (var i = listOfADGroups.Length - 1; i >= 0; i--)
                    {
                        if (string.Equals(groupId, listOfADGroups[i].GroupId, StringComparison.InvariantCultureIgnoreCase))
                        {
                            found = true;
                            break;
                        }
                    }            
            }

            return found;

        }
        /// <summary>
        /// Wraps the lists in ADGroupMembers with Count set to each list's length. For 3 users and
        /// 1 group, Members.Count is 3 and SubGroups.Count is 1. If filling throws, the error is
        /// logged and both lists are replaced by null with Count 0, so a result is still returned.
        /// </summary>
        public static ADGroupMembers FillModel(List<ADUser> users, List<ADGroup> groups)
        {
            var members = new ADGroupMembers()
            {
                Members = new ADUserList() { Count = 0, Users = users },
                SubGroups = new ADGroupList() { Count = 0, Groups = groups }
            };

            Action<List<ADUser>, ADGroupMembers, List<ADGroup>> allocateADGroupDetails = (arg1, arg, arg2) =>
            {
                FillADGroupMembers(arg1, arg, arg2);
            };

            try
            {
                allocateADGroupDetails(users, members, groups);
                return members;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // In the fallback the result has null Users and Groups.
                // GetAllADGroupUsersRecursive treats null Users as a group with no members.
                allocateADGroupDetails(null, members, null);
                return members;
            }
        }

        /// <summary>
        /// This replaces the Members and SubGroups of the given ADGroupMembers, with Count values
        /// taken from the lists passed in.
        /// </summary>
        private static void FillADGroupMembers(List<ADUser> users, ADGroupMembers members, List<ADGroup> groups)
        {
            // A null list gives Count 0 instead of a NullReferenceException, which makes the
            // fallback call in FillModel safe to repeat.
            members.Members = new ADUserList() { Count = (users == null) ? 0 : users.Count, Users = users };
            members.SubGroups = new ADGroupList() { Count = (groups == null) ? 0 : groups.Count, Groups = groups };
        }

        #endregion FillModel

        /// <summary>
        /// Deletes the directory.
        /// </summary>
        public static void DeleteDirectory(string target_dir)
        {
            // Removes a directory tree bottom-up. A missing target_dir throws from GetFiles before
            // anything is deleted.
            var files = Directory.GetFiles(target_dir);
            var dirs = Directory.GetDirectories(target_dir);

            foreach (var file in files)
            {
                // Attributes are reset to Normal first, because File.Delete fails on read-only
                // files.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (var dir in dirs)
            {
                DeleteDirectory(dir);
            }

            // Non-recursive delete; by this point the files and subdirectories have already been
            // removed.
            Directory.Delete(target_dir, false);
        }

        /// <summary>
        /// Validate given domain connectivity based on user credentials
        /// </summary>
        /// <param name="username">User name to authenticate on this domain</param>
        /// <param name="password">Password for the user</param>
        /// <param name="domainName">Domain Name for the check</param>
        /// <returns>return true or false based on authentication</returns>
        public static bool ValidateDomainCredentials(string domainName, string username, string password)
        {
            // Returns true or throws; it never returns false. The domain is located with the
            // process's own credentials, and the given username and password are then checked
            // through ValidateUserCredentials against domain.Name. Missing domains map to
            // NotFound, while authentication and credential failures map to Unauthorized.
            try
            {
                using (var domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName)))
                {
                    ValidateUserCredentials(username, password, domain.Name);
                    return true;
                }
            }
            catch (ActiveDirectoryObjectNotFoundException e)
            {
                throw new RALLEREXException(e.Message, HttpStatusCode.NotFound);
            }
            catch (AuthenticationException e)
            {
                // Trailing carriage returns and line feeds are trimmed from the message before it
                // is returned to the client.
                throw new RALLEREXException(e.Message.TrimEnd('\r', '\n'), HttpStatusCode.Unauthorized);
            }
            catch (ApplicationException e)
            {
                throw new RALLEREXException(e.Message, HttpStatusCode.Unauthorized);
            }
        }


        /// <summary>
        /// Gets all the users from the AD based on Group id given and recursive User|Group memberbs
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="groupId"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static List<ADUser> GetAllADGroupUsers(string domainName, string groupId, string username, string password)
        {
            //return users made distinct by hub user name, ad username may be same under different AD Name.
            var distinctNamedUsers = GetAllADGroupUsersRecursive(domainName, groupId, username, password, new HashSet<string>())
                             .GroupBy(x => x.HubUserName)
                             .Select(g => g.First()).ToList();

            // Traversal order decides which duplicate survives: direct members come before members
            // of nested groups, and sibling sub-groups are kept in search order.
            return distinctNamedUsers;
        }

        /// <summary>
        /// Validate given domain contain group id
        /// </summary>
        /// <param name="domainName"> Domain Name for the check</param>
        /// <param name="groupId">AD Group id</param>
        /// <param name="username">User name to authenticate on this domain</param>
        /// <param name="password">Password for the user</param>
        /// <returns>return true or false based on validation result</returns>
        public static bool ValidateADDomainContainsGroup(string domainName, string groupId, string username, string password)
        {
            // Runs outside the try, so credential failures keep their own 401 or 404 status
            // instead of becoming the group-not-found error below.
            ValidateDomainCredentials(domainName, username, password);
            string errorMsg = string.Format(CultureInfo.InvariantCulture, "Could not find group ID '{0}' in domain '{1}'", groupId, domainName);

            try
            {
                // Any failure inside this block, including a lost connection, is reported as
                // NotFound with errorMsg. The real cause goes only to the log.
                using (var domain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName, username, password)))
                {
                    using (var directoryEntry = domain.GetDirectoryEntry())
                    {

                        using (var directorySearcher = new DirectorySearcher(directoryEntry))
                        {
                            directorySearcher.SearchScope = SearchScope.Subtree;
                            directorySearcher.PropertiesToLoad.Add("distinguishedName");
                            directorySearcher.Filter = string.Format(CultureInfo.InvariantCulture, "(sAMAccountName={0})", Encoder.LdapFilterEncode(groupId));
                            var results = directorySearcher.FindOne();

                            if (results == null || !results.Properties.Contains("distinguishedName") || results.Properties["distinguishedName"].Count == 0)
                            {
                                throw new RALLEREXException(errorMsg, HttpStatusCode.NotFound);
                            }
                        }
                    }

                    // Returns true or throws; a missing group never produces false.
                    return true;
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("{0}.Reason:{1}", errorMsg, e.Message);
                throw new RALLEREXException(errorMsg, HttpStatusCode.NotFound);
            }
        }

        /// <summary>
        /// Depth-first walk over nested groups. processedGroups is shared by the whole walk, so if
        /// A contains B and B contains A, the second visit to A returns an empty list and the
        /// recursion ends. The set uses the default case-sensitive comparer, so "Sales" and "sales"
        /// are treated as different groups.
        /// </summary>
        private static List<ADUser> GetAllADGroupUsersRecursive(string domainName, string groupId, string username, string password, HashSet<string> processedGroups)
        {
            List<ADUser> users = new List<ADUser>();

            // Check if group has already been processed
            if (processedGroups.Contains(groupId))
            {
                return users; // Return empty list if group is already processed
            }

            // Mark group as processed
            processedGroups.Add(groupId);

            // Get group members
            var members = GetADGroupMembers(domainName, groupId, username, password);
            // When Users is null, as in FillModel's fallback, sub-groups are not expanded either.
            if (members != null && members.Members.Users != null)
            {
                users = new List<ADUser>(members.Members.Users);

                if (members.SubGroups.Groups != null)
                {
                    foreach (var item in members.SubGroups.Groups)
                    {
                        // The same processedGroups instance is passed down, so sibling branches
                        // also skip groups already visited.
                        users.AddRange(GetAllADGroupUsersRecursive(domainName, item.GroupId, username, password, processedGroups));
                    }
                }
            }

            return users;
        }


        /// <summary>
        /// Looks up the plain name first and then PREFIX_DOMAIN_NAME plus the name. Returns null
        /// when neither key yields a domain, which GetADGroupMembers treats as an unknown domain
        /// and binds to it directly.
        /// </summary>
        public static ADDomain GetDomainByName(string domainName)
        {
            var adDomain = ADDomainManager.Instance[domainName];
            if (adDomain == null) adDomain = ADDomainManager.Instance[PREFIX_DOMAIN_NAME + domainName];
            return adDomain;
        }
    }
}
