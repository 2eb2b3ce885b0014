/*
 * Stores run-as credentials and an execution limit for a script or workbook. Validate runs the
 * base checks, then CheckUser verifies a newly edited user against either local machine accounts
 * or an Active Directory domain, turning each failure into a RALLEREXException with an HTTP
 * status. DoProcess runs two steps in order. GetAndSetEncryptionKey rewrites the shared
 * authentication object by clearing or RSA-encrypting its password, and SaveArifactAuthentication
 * then writes that object through the DAL, reading the UserKey and EncryptionKey the first step
 * set.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Globalization;
using System.Net;
using System.Security.Authentication;
using ToadBIIdentityService;
using RALLEREXService.BLL.ActiveDirectory;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;
// using DSMemberType = System.DirectoryServices.AccountManagement.MemberType; (AccountManagement has no MemberType; the alias is unused)

namespace RALLEREXService.BLL.Artifact
{
    public class SaveArifactAuthenticationAction : BaseArtifactAction<object>
    {
        private ArifactAuthentication authentication;
        /// <summary>
        /// Set after the first encryption pass, so a second DoProcess on the same instance does not
        /// encrypt the already encrypted UserKey again.
        /// </summary>
        private bool alreadySetEncryptionKey;
        /// <summary>
        /// When false, Validate skips CheckUser and accepts the credentials without verifying them.
        /// </summary>
        internal bool isNeedToCheckUser = true;

        [InjectionConstructor]
        public SaveArifactAuthenticationAction(
            IUserContext userContext,
            IArtifactDAL artifactDal
            ) : base(userContext, null, artifactDal)
        {
            isNeedCheckLocked = false;
        }

        public void InitActionParameters(string artifactKey, ArifactAuthentication authentication)
        {
            InitBaseActionParameters(artifactKey);
            this.authentication = authentication;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string> { "SCRIPT", "WORKBOOK" };
        }

        protected override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            ArtifactUtils.IsScriptRunning(LoginUserContext, UserDal, ArtifactDal, artifactKey);

            // Short-circuits: with isNeedToCheckUser false, CheckUser is never called.
            return !isNeedToCheckUser || CheckUser(authentication);
        }

        /// <summary>
        /// Returns true without any lookup when no user is specified or the user was not edited,
        /// since then there is nothing new to verify. Otherwise Domain and UserID must be
        /// non-empty. A Domain equal to the machine name, ignoring case (for example "build01" on a
        /// machine named BUILD01), selects the local account check; any other value is treated as
        /// an Active Directory domain.
        /// </summary>
        internal bool CheckUser(ArifactAuthentication authentication)
        {
            if (!authentication.SpecifyUser)
            {
                return true;
            }
            if (!authentication.EditedUser)
            {
                return true;
            }

            var domainName = authentication.Domain;
            var userName = authentication.UserID;
            var password = authentication.UserKey;

            if (string.IsNullOrEmpty(domainName))
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture,
                    "Request parameter '{0}' must be specified",
                    "Domain"), HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(userName))
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture,
                    "Request parameter '{0}' must be specified",
                    "UserID"), HttpStatusCode.BadRequest);
            }
            if (string.Equals(domainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return CheckLocalUser(domainName, userName, password);
            }
            return CheckDomainUser(domainName, userName, password);
        }

        /// <summary>
        /// 验证域用户的登录信息
        /// </summary>
        /// <param name="domainName">域名</param>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>指定的用户和口令是否有效</returns>
        private bool CheckDomainUser(string domainName, string userName, string password)
        {
            // The catch order maps exceptions to statuses: an unknown domain gives 404,
            // authentication and application errors give 400, and anything else, caught last,
            // gives 401.
            try
            {
                // Domain.GetDomain resolves the name to a disposable domain object, and the
                // credentials are checked against its resolved Name rather than the raw input.
                using (var d = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, domainName)))
                {
                    ADUtils.ValidateUserCredentials(userName, password, d.Name);
                    return true;
                }
            }
            catch (ActiveDirectoryObjectNotFoundException ex)
            {
                throw new RALLEREXException(ex.Message, HttpStatusCode.NotFound);
            }
            catch (AuthenticationException ex)
            {
                throw new RALLEREXException(ex.Message, HttpStatusCode.BadRequest);
            }
            catch (ApplicationException ex)
            {
                throw new RALLEREXException(ex.Message, HttpStatusCode.BadRequest);
            }
            catch (Exception ex)
            {
                throw new RALLEREXException(ex.Message, HttpStatusCode.Unauthorized);
            }
        }

        /// <summary>
        /// 验证主机的登录信息
        /// </summary>
        /// <param name="domainName">主机名称</param>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        private bool CheckLocalUser(string domainName, string userName, string password)
        {
            // Returns false for any name other than the machine name; CheckUser only routes
            // matching names here.
            if (!string.Equals(domainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // A Machine context looks accounts up in the local computer's own account store, not
            // in a domain.
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                // The account is looked up first so that an unknown name gets its own message
                // instead of the generic bad-password one.
                if (UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, userName) == null)
                {
                    throw new RALLEREXException("User account '" + userName + "' not found.", HttpStatusCode.BadRequest);
                }

                bool isValid;
                try
                {
                    isValid = context.ValidateCredentials(userName, password);
                }
                catch (Exception e)
                {
                    throw new RALLEREXException(e.Message, HttpStatusCode.BadRequest);
                }

                if (!isValid)
                {
                    throw new RALLEREXException("Unknown user name or bad password.", HttpStatusCode.BadRequest);
                }
                // Reached only when isValid is true, so past the first guard this method either
                // returns true or throws.
                return isValid;
            }
        }

        protected override void DoProcess()
        {
            GetAndSetEncryptionKey();
            SaveArifactAuthentication();
        }

        private void GetAndSetEncryptionKey()
        {
            if (alreadySetEncryptionKey)
            {
                return;
            }
            // With no specified user, the identity fields are blanked so nothing from the request
            // is kept.
            if (!authentication.SpecifyUser)
            {
                authentication.UserID = String.Empty;
                authentication.UserKey = String.Empty;
                authentication.Domain = String.Empty;
            }
            if (authentication.EditedUser)
            {
                // The password is encrypted with the public key the DAL supplies. EncryptPassword
                // also returns an encryption key, which is stored alongside the ciphertext.
                string rsaPublicKey = ArtifactDal.GetRSAPublicKeyForAutomationPublishing();
                string encryptionKey = string.Empty;
                string encryptedPasscode = TDPEncryption.EncryptPassword(rsaPublicKey, authentication.UserKey, out encryptionKey);
                authentication.UserKey = encryptedPasscode;
                authentication.EncryptionKey = encryptionKey;
            }
            // Blanks UserKey again because the encryption step above may have turned the empty
            // password into ciphertext. For example, SpecifyUser false with EditedUser true ends
            // with empty UserID, Domain and UserKey but a set EncryptionKey.
            if (!authentication.SpecifyUser)
            {
                authentication.UserKey = string.Empty;
            }
            alreadySetEncryptionKey = true;
        }

        private void SaveArifactAuthentication()
        { 
            // The credential row is written only when the user was edited. Empty UserID, UserKey
            // or Domain values are stored as database nulls through GetStringDBValue.
            if (authentication.EditedUser)
            {
                ToadAutoUpdateScriptCredentialEntity ScriptCredentialEntity = new ToadAutoUpdateScriptCredentialEntity
                {
                    Owner = owner,
                    ObjectName = objectName,
                    UserID = GetStringDBValue(authentication.UserID),
                    Password = GetStringDBValue(authentication.UserKey),
                    Domain = GetStringDBValue(authentication.Domain),
                    EncryptionKey = authentication.EncryptionKey
                };
                ArtifactDal.ToadAutoUpdateScriptCredential(ScriptCredentialEntity);
            }
            // A Limit of -1 or lower leaves the execution limit untouched; any value of 0 or above
            // is written, including 0.
            if (authentication.Limit > -1)
            {
                ToadAutoUpdateScriptMaxExecutionEntity ScriptMaxExecutionEntity = new ToadAutoUpdateScriptMaxExecutionEntity
                {
                    Owner = owner,
                    ObjectName = objectName,
                    MaxExecution = authentication.Limit
                };
                ArtifactDal.ToadAutoUpdateScriptMaxExecution(ScriptMaxExecutionEntity);
            }
        }

        /// <summary>
        /// Maps null and empty strings to DBNull.Value so the column is stored as NULL rather than
        /// an empty string; any other string is returned unchanged.
        /// </summary>
        private object GetStringDBValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DBNull.Value;
            }
            return value;
        }

    }
}
