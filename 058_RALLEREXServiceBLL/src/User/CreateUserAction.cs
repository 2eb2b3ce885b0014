/*
 * Creates a user account, either local or Windows-authenticated. InitActionParameters may replace
 * the request entity with one built from Active Directory data. Validate runs the shared field
 * rules plus creation rules that read a server setting and check for an existing name. DoProcess
 * stores the user and sets its email unsubscription state from the server properties. The server
 * properties are loaded at most once per action instance and shared between validation and
 * processing.
 */
using System;
using System.Net;
using System.Reflection;
using log4net;
using Unity.Attributes;

using RALLEREXService.Common.Exception;
using RALLEREXService.BLL.ActiveDirectory;
using RALLEREXService.Entity.ActiveDirectory;
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.User;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Extensions;
using ToadBIIdentityService;

namespace RALLEREXService.BLL.User
{
    public class CreateUserAction : BaseUserAction<object>
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// When true, DoProcess switches the user store into its special-user mode before creating
        /// the account.
        /// </summary>
        private bool _useSpecialUser;
        /// <summary>
        /// Lazily filled cache behind ServerProperties; null until first read.
        /// </summary>
        private PropertyList _serverProperties;

        private ISetting SettingDal { get; set; }

        private IEmail EmailDal { get; set; }

        [InjectionConstructor]
        public CreateUserAction(IUserDAL userDal, ISetting settingDal, IUserContext userContext, IEmail emailDal)
        {
            UserDal = userDal;
            SettingDal = settingDal;
            LoginUserContext = userContext;
            EmailDal = emailDal;
        }

        public void InitActionParameters(UserEntity user, bool useSpecialUser = false)
        {
            _useSpecialUser = useSpecialUser;

            // Windows-auth requests are rebuilt from directory data: without a password the domain
            // is searched directly, and with one the logon is verified first. A null user is
            // stored unchanged so that BaseValidate rejects it.
            if (user != null)
            {
                if (user.IsWinAuth)
                {
                    if (string.IsNullOrEmpty(user.Password))
                    {
                        this.user = TranseToADUser(user);
                    }
                    else
                    {
                        this.user = GetAndTranseToADUser(user);
                    }
                    return;
                }
            }

            this.user = user;
        }

        protected override bool Validate()
        {
            BaseValidate();

            // password is required for local user as http request create local user without AD account
            if (user.IsLocalUser && string.IsNullOrEmpty(user.Password))
            {
                throw new RALLEREXException(string.Format("Request parameter '{0}' must be specified for local user.", "password"), HttpStatusCode.BadRequest);
            }

            // Reads the ui.ADUserRegistrationOnly server property; when it is true, new local
            // accounts are refused.
            if (user.IsLocalUser && IsADUserRegistrationOnly())
            {
                throw new RALLEREXException("This server does not allow new users to register with Intelligence Central credentials, so register with Active Directory (Windows) credentials.", HttpStatusCode.NotModified);
            }

            // An existing name is an error only for local users; for any other user Validate
            // returns false instead of throwing.
            if (UserUtils.CheckExists(UserDal, user.UserName))
            {
                if (user.IsLocalUser)
                {
                    throw new RALLEREXException("User with the same name already exists.", HttpStatusCode.Conflict);
                }
                else
                {
                    return false;
                }
            }

            // Local users reach this point only with a password, so in practice this catches
            // non-local users that have neither a domain nor a password.
            if (string.IsNullOrEmpty(user.WinDomain) && string.IsNullOrEmpty(user.Password))
            {
                throw new RALLEREXException(string.Format("Either field '{0}' or '{1}' is required for {2} object.", "password", "win_domain", "user"), HttpStatusCode.BadRequest);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // Both branches call Create; the flag only decides whether the store is put into
            // special-user mode first.
            if (_useSpecialUser)
            {
                UserDal.UseSpecialUser = true;
                UserDal.Create(user);
            }
            else
                UserDal.Create(user);

            // Validate reads the properties only for local users, so for non-local users the first
            // load of ServerProperties happens here.
            UserUtils.SetUserEmailUnsubscription(user.UserName, ServerProperties, EmailDal);
        }

        /// <summary>
        /// Looks the user up in the domain without credentials. If the domain is not registered
        /// under its own name, the manager is indexed with a prefixed key instead. A missing
        /// domain, a user who is not found, or a lookup error (which is logged) all return the
        /// request entity unchanged. A match returns a new entity with the directory's name, full
        /// name and email, but the request's domain and password.
        /// </summary>
        private UserEntity TranseToADUser(UserEntity user)
        {
            var domainObj = !ADDomainManager.Instance.DomainExists(user.WinDomain) ? ADDomainManager.Instance["GALMEREL1-" + user.WinDomain] : ADDomainManager.Instance[user.WinDomain];

            if (domainObj != null)
            {
                try
                {
                    var findADUser = domainObj.FindSingleADUser(user.UserName);
                    if (findADUser != null)
                    {
                        return new UserEntity()
                        {
                            UserName = findADUser.ADUserName,
                            FullName = findADUser.FullName,
                            Email = findADUser.EmailAddress,
                            WinDomain = user.WinDomain,
                            Password = user.Password
                        };
                    }

                }
                catch (Exception ex)
                {
                    log.Error("Find single AD user error.", ex);
                }
            }
            return user;
        }

        /// <summary>
        /// Verifies the supplied logon against the domain, then reads the account details with the
        /// same credentials. Any failure, including a rejected logon, is rethrown as a NotFound
        /// RALLEREXException carrying the original message.
        /// </summary>
        private UserEntity GetAndTranseToADUser(UserEntity user)
        {
            try
            {
                ADUtils.ValidateUserLogon(user.UserName, user.Password, user.WinDomain);
                var findADUser = ADUtils.GetUserDetails(user.WinDomain, user.UserName, user.Password, user.UserName);

                if (findADUser != null)
                {
                    return new UserEntity()
                    {
                        UserName = findADUser.ADUserName,
                        FullName = findADUser.FullName,
                        Email = findADUser.EmailAddress,
                        WinDomain = user.WinDomain,
                        Password = user.Password
                    };
                }
                return user;
            }
            catch (Exception ex)
            {
                throw new RALLEREXException(ex.Message, HttpStatusCode.NotFound);
            }
        }

        private bool IsADUserRegistrationOnly()
        {
            var propertyEntity = FindServerProperty("ui.ADUserRegistrationOnly");
            // A missing property counts as false, so local registration is allowed unless the
            // setting is present and true.
            return propertyEntity != null && propertyEntity.PropertyValue.ToBoolean();
        }

        private PropertyList ServerProperties
        {
            get
            {
                if (_serverProperties == null)
                {
                    // The setting store is switched to special-user mode before the first read;
                    // after that the list is cached for the action's lifetime and never refreshed.
                    SettingDal.UseSpecialUser = true;
                    _serverProperties = SettingDal.GetPropertyList(string.Empty);
                }
                return _serverProperties;
            }
        }

        private PropertyEntity FindServerProperty(string name)
        {
            // Property names match case-insensitively; Find returns null when no property matches.
            return ServerProperties.Properties.Find(x => x.PropertyName.EqualsIgnoreCase(name));
        }
    }
}
