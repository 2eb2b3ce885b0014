/*
 * Carries a SQL Server login for the login editor and scripts its creation. For Alter and other
 * non-Create actions, the constructor loads the login's properties and server roles through the
 * given trl. For a new login, the constructor's defaults stand: an enabled SQL-authentication
 * login with access and password policy on. GetScript joins CREATE LOGIN from GetCreateScript with
 * optional DISABLE, DENY CONNECT SQL and role memberships, and puts the batch separator after each
 * statement. ServerVersion chooses the role syntax.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.SqlServer.Trl.Logins;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Doe.Logins
{
    /// <summary>
    /// A SQL Server login as the login editor holds it, read from the server for an existing login
    /// (its properties and server roles) or typed in for a new one, and the statements that create
    /// it: CREATE LOGIN, then disabling, DENY CONNECT SQL and the server role memberships.
    /// </summary>
    public class LoginProperties
    {
        public LoginProperties(ITrl loginTrl, EnumActionType actionType)
        {
            ActionType = actionType;
            LoginType = "S";
            Enabled = true;
            HasAccess = true;
            CheckPolicy = true;
            ServerRoles = new List<string>();
            ScriptOptions = new ScriptOptions();
            // A Create action never reads from the server, even when a trl is given, so a new
            // login starts from the defaults above.
            if (loginTrl != null && actionType != EnumActionType.Create)
                Load(loginTrl);
        }

        public EnumActionType ActionType { get; private set; }
        public ScriptOptions ScriptOptions { get; set; }

        public string Name { get; set; }
        /// <summary>S: SQL Server authentication, U: Windows user, G: Windows group, C: certificate, K: asymmetric key.</summary>
        public string LoginType { get; set; }
        /// <summary>The password typed in (used when ShowPasswordOpenly or for a new login).</summary>
        public string Password { get; set; }
        /// <summary>The password hash read from the server (scripted HASHED when the password is not shown).</summary>
        public byte[] PasswordHash { get; set; }
        public byte[] Sid { get; set; }
        public string DefaultDatabase { get; set; }
        public string DefaultLanguage { get; set; }
        public bool CheckPolicy { get; set; }
        public bool CheckExpiration { get; set; }
        public bool MustChange { get; set; }
        public bool Enabled { get; set; }
        /// <summary>Permission to connect (false scripts DENY CONNECT SQL).</summary>
        public bool HasAccess { get; set; }
        public string Certificate { get; set; }
        public string AsymmetricKey { get; set; }
        public string Credential { get; set; }
        public List<string> ServerRoles { get; private set; }
        /// <summary>The server's major version (server roles are scripted with ALTER SERVER ROLE from 11).</summary>
        public int ServerVersion { get; set; }

        protected virtual void Load(ITrl loginTrl)
        {
            Name = loginTrl.Parser.Schema;
            // A connection without a version leaves ServerVersion at 0, which GetScript treats the
            // same as a version of 11 or later.
            ServerVersion = loginTrl.Connection.Version == null ? 0 : loginTrl.Connection.Version.Major;
            LoginPropertiesTrl properties = new LoginPropertiesTrl(loginTrl.Location + "/PROPERTIES", loginTrl.Connection);
            object data = properties.Data;
            // A failure in the properties read is rethrown, so the constructor fails rather than
            // returning a half-filled object.
            if (properties.Exception != null)
                throw properties.Exception;
            LoginType = properties.LoginType;
            Sid = properties.SID;
            PasswordHash = properties.PasswordHash as byte[];
            DefaultDatabase = properties.DefaultDatabase;
            DefaultLanguage = properties.Language;
            Enabled = properties.Enabled;
            HasAccess = properties.HasAccess;
            // A policy value the server leaves unset counts as off.
            CheckPolicy = properties.PasswordPolicyEnforced ?? false;
            CheckExpiration = properties.PasswordExpirationEnabled ?? false;
            MustChange = properties.MustChangePassword ?? false;
            Certificate = properties.Certificate;
            AsymmetricKey = properties.AsymmetricKey;
            Credential = properties.Credential;
            ServerRoles.AddRange(LoginServerRolesTrl.GetTrl(loginTrl.Connection, Name).ServerRoles);
        }

        /// <summary>
        /// Brackets the name and doubles any closing bracket, so a]b becomes [a]]b]; null becomes
        /// [].
        /// </summary>
        protected static string Quote(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        protected static string Literal(string value)
        {
            // Null becomes N'' here, unlike a SQL NULL.
            return "N'" + (value ?? string.Empty).DuplicateQuotas() + "'";
        }

        /// <summary>The CREATE LOGIN statement.</summary>
        protected virtual string GetCreateScript()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE LOGIN ").Append(Quote(Name));
            List<string> options = new List<string>();
            switch (LoginType)
            {
                case "U":
                case "G":
                    sb.Append(" FROM WINDOWS");
                    break;
                // Certificate and asymmetric-key logins return at once, so no WITH options, such
                // as default database or credential, are ever scripted for them.
                case "C":
                    sb.Append(" FROM CERTIFICATE ").Append(Quote(Certificate));
                    return sb.ToString();
                case "K":
                    sb.Append(" FROM ASYMMETRIC KEY ").Append(Quote(AsymmetricKey));
                    return sb.ToString();
                default:
                    // The typed password is used when it is to be shown or when the login is new.
                    // An existing login with no hash, and the password hidden, gets a 20-character
                    // value from GetRandomString. Otherwise the stored hash is scripted with
                    // HASHED, and MUST_CHANGE is never added to a hashed password.
                    if (ScriptOptions.ShowPasswordOpenly || PasswordHash == null)
                        options.Add("PASSWORD = " + Literal(ScriptOptions.ShowPasswordOpenly || ActionType == EnumActionType.Create ? Password : ToStringHelper.GetRandomString(20))
                            + (MustChange ? " MUST_CHANGE" : string.Empty));
                    else
                        options.Add("PASSWORD = " + ToStringHelper.ToString(PasswordHash) + " HASHED");
                    // The SID is kept only when an existing login is scripted, so a re-created
                    // login keeps its identity.
                    if (Sid != null && ActionType != EnumActionType.Create)
                        options.Add("SID = " + ToStringHelper.ToString(Sid));
                    break;
            }
            if (!string.IsNullOrEmpty(DefaultDatabase))
                options.Add("DEFAULT_DATABASE = " + Quote(DefaultDatabase));
            if (!string.IsNullOrEmpty(DefaultLanguage))
                options.Add("DEFAULT_LANGUAGE = " + Quote(DefaultLanguage));
            // Password expiry and policy options apply only to SQL-authentication logins, or when
            // no type is set.
            if (LoginType == "S" || string.IsNullOrEmpty(LoginType))
            {
                options.Add("CHECK_EXPIRATION = " + (CheckExpiration ? "ON" : "OFF"));
                options.Add("CHECK_POLICY = " + (CheckPolicy ? "ON" : "OFF"));
            }
            if (!string.IsNullOrEmpty(Credential))
                options.Add("CREDENTIAL = " + Quote(Credential));
            // Options are comma-joined after a single WITH, so a Windows login with nothing set
            // scripts just CREATE LOGIN [x] FROM WINDOWS.
            if (options.Count > 0)
                sb.Append(" WITH ").Append(string.Join(", ", options.ToArray()));
            return sb.ToString();
        }

        /// <summary>The statements that create the login as it is set, each ended by the batch separator.</summary>
        public virtual string GetScript()
        {
            if (string.IsNullOrEmpty(Name))
                throw new InvalidOperationException("The login needs a name.");
            // The separator stands on its own line between the newlines on either side of it.
            string separator = Environment.NewLine + SqlServerSettings.Instance.BatchSeparator + Environment.NewLine;
            StringBuilder sb = new StringBuilder();
            sb.Append(GetCreateScript()).Append(separator);
            if (!Enabled)
                sb.Append("ALTER LOGIN ").Append(Quote(Name)).Append(" DISABLE").Append(separator);
            if (!HasAccess)
                sb.Append("DENY CONNECT SQL TO ").Append(Quote(Name)).Append(separator);
            foreach (string role in ServerRoles)
            {
                // For versions below 11 (but not 0) the older sp_addsrvrolemember procedure is
                // used, with the names as string literals instead of bracketed identifiers.
                if (ServerVersion >= 11 || ServerVersion == 0)
                    sb.Append("ALTER SERVER ROLE ").Append(Quote(role)).Append(" ADD MEMBER ").Append(Quote(Name));
                else
                    sb.Append("EXEC master..sp_addsrvrolemember @loginame = ").Append(Literal(Name)).Append(", @rolename = ").Append(Literal(role));
                sb.Append(separator);
            }
            return sb.ToString();
        }
    }
}
