/*
 * Holds the SQL text, chosen by server version, that fills the Logins folder: a login list, one
 * login's properties and the server roles it holds. The 2K texts read master.dbo.syslogins and the
 * 2005 and later texts read sys.server_principals. The PDW and Azure variants keep the same column
 * names and put constants where their catalogs have no value. Lists carry a {{Filter}} marker
 * after their WHERE, while the property and role queries pick one login by @LoginName.
 */
namespace Quest.Toad.SqlServer.Query
{
    /// <summary>
    /// Queries of the Logins folder: the list, one login's properties and its server roles. The
    /// login is the @LoginName parameter.
    /// </summary>
    public static class Logins
    {
        /// <summary>
        /// Type comes from the two NT flags, with the group flag tested first; anything else counts
        /// as a SQL login 'S'. Enabled, IsLocked and IsExpired are constants here. Columns ending
        /// in an underscore repeat flags as 'Y'/'N' text or 0/1. The 1 = 1 gives the {{Filter}}
        /// marker a WHERE to extend, so the text stays valid when the marker is empty.
        /// </summary>
        public const string LoginList2K = @"SELECT l.name AS Name,
  CASE WHEN l.isntgroup = 1 THEN 'G' WHEN l.isntuser = 1 THEN 'U' ELSE 'S' END AS Type,
  CAST(l.sysadmin AS bit) AS IsSA, CAST(l.denylogin AS bit) AS DenyWindowsLogin, CAST(l.hasaccess AS bit) AS HasAccess,
  CAST(1 AS bit) AS Enabled, CAST(0 AS bit) AS IsLocked, CAST(0 AS bit) AS IsExpired, l.sid AS LoginSID,
  CASE WHEN l.hasaccess = 1 THEN 'Y' ELSE 'N' END AS GrantToConnect_, 1 AS Enabled_, l.createdate, l.updatedate
FROM master.dbo.syslogins l
WHERE 1 = 1{{Filter}}
ORDER BY l.name";

        /// <summary>
        /// The LEFT JOIN picks the login's CONNECT SQL permission row (type COSQ). Without that
        /// row, state is NULL, so DenyWindowsLogin and HasAccess both come out 0 and the login is
        /// still listed. A NULL from LOGINPROPERTY becomes false through ISNULL, and 'N' through
        /// the '= 1' tests.
        /// </summary>
        public const string LoginList2005 = @"SELECT p.name AS Name, p.type AS Type,
  CAST(IS_SRVROLEMEMBER('sysadmin', p.name) AS bit) AS IsSA,
  CAST(CASE WHEN sp.state = 'D' THEN 1 ELSE 0 END AS bit) AS DenyWindowsLogin,
  CAST(CASE WHEN sp.state IN ('G', 'W') THEN 1 ELSE 0 END AS bit) AS HasAccess,
  CAST(CASE WHEN p.is_disabled = 1 THEN 0 ELSE 1 END AS bit) AS Enabled,
  CAST(ISNULL(LOGINPROPERTY(p.name, 'IsLocked'), 0) AS bit) AS IsLocked,
  CAST(ISNULL(LOGINPROPERTY(p.name, 'IsExpired'), 0) AS bit) AS IsExpired,
  p.sid AS LoginSID,
  CASE WHEN sp.state IN ('G', 'W') THEN 'Y' ELSE 'N' END AS GrantToConnect_,
  CASE WHEN p.is_disabled = 1 THEN 0 ELSE 1 END AS Enabled_,
  CASE WHEN LOGINPROPERTY(p.name, 'IsLocked') = 1 THEN 'Y' ELSE 'N' END AS IsLocked_,
  CASE WHEN LOGINPROPERTY(p.name, 'IsExpired') = 1 THEN 'Y' ELSE 'N' END AS IsExpired_,
  p.create_date, p.modify_date
FROM sys.server_principals p
LEFT JOIN sys.server_permissions sp ON sp.grantee_principal_id = p.principal_id AND sp.type = 'COSQ'
WHERE p.type IN ('S', 'U', 'G', 'C', 'K'){{Filter}}
ORDER BY p.name";

        /// <summary>
        /// Same columns as LoginList2005, but the server-level flags are constants and only types
        /// S, U and G are listed.
        /// </summary>
        public const string PDWLoginList2005 = @"SELECT p.name AS Name, p.type AS Type,
  CAST(0 AS bit) AS IsSA, CAST(0 AS bit) AS DenyWindowsLogin, CAST(1 AS bit) AS HasAccess,
  CAST(CASE WHEN p.is_disabled = 1 THEN 0 ELSE 1 END AS bit) AS Enabled,
  CAST(0 AS bit) AS IsLocked, CAST(0 AS bit) AS IsExpired, p.sid AS LoginSID,
  'Y' AS GrantToConnect_, CASE WHEN p.is_disabled = 1 THEN 0 ELSE 1 END AS Enabled_,
  'N' AS IsLocked_, 'N' AS IsExpired_, p.create_date, p.modify_date
FROM sys.server_principals p
WHERE p.type IN ('S', 'U', 'G'){{Filter}}
ORDER BY p.name";

        /// <summary>
        /// Reads sys.sql_logins, so only SQL logins appear, and it has no GrantToConnect_,
        /// IsLocked_ or IsExpired_ columns.
        /// </summary>
        public const string AzureLoginList1_0 = @"SELECT p.name AS Name, p.type AS Type,
  CAST(0 AS bit) AS IsSA, CAST(0 AS bit) AS DenyWindowsLogin, CAST(1 AS bit) AS HasAccess,
  CAST(CASE WHEN p.is_disabled = 1 THEN 0 ELSE 1 END AS bit) AS Enabled,
  CAST(0 AS bit) AS IsLocked, CAST(0 AS bit) AS IsExpired, p.sid AS LoginSID,
  CASE WHEN p.is_disabled = 1 THEN 0 ELSE 1 END AS Enabled_, p.create_date, p.modify_date
FROM sys.sql_logins p
WHERE 1 = 1{{Filter}}
ORDER BY p.name";

        /// <summary>
        /// Flags come back as one-character strings, so callers compare them against '0' and '1'.
        /// IsSystemObject is '1' only for the login named sa.
        /// </summary>
        public const string LoginProperties2K = @"SELECT l.sid AS SID, NULL AS PrincepalID, l.name AS Name, l.language AS Language, l.language AS LanguageName,
  l.dbname AS DefaultDatabase, CAST(l.denylogin AS varchar(1)) AS DenyWindowsLogin, 0 AS WindowsLoginAccessType,
  CAST(l.hasaccess AS varchar(1)) AS HasAccess, l.createdate AS DateCreated, l.updatedate AS DateModified,
  CASE WHEN l.isntgroup = 1 THEN 'G' WHEN l.isntuser = 1 THEN 'U' ELSE 'S' END AS LoginType,
  '1' AS Enabled, CASE WHEN l.name = 'sa' THEN '1' ELSE '0' END AS IsSystemObject, CAST(l.password AS nvarchar(256)) AS PasswordHash
FROM master.dbo.syslogins l
WHERE l.name = @LoginName";

        /// <summary>
        /// Every join is LEFT, so a login still returns its one row when it has no sql_logins
        /// entry, credential, certificate, key or permission row; those columns are then NULL.
        /// IsSystemObject is '1' below principal_id 256: 255 gives '1' and 256 gives '0'.
        /// </summary>
        public const string LoginProperties2005 = @"SELECT p.sid AS SID, p.principal_id AS PrincepalID, p.name AS Name, p.default_language_name AS Language,
  p.default_language_name AS LanguageName, p.default_database_name AS DefaultDatabase,
  CASE WHEN sp.state = 'D' THEN '1' ELSE '0' END AS DenyWindowsLogin, 0 AS WindowsLoginAccessType,
  CASE WHEN sp.state IN ('G', 'W') THEN '1' ELSE '0' END AS HasAccess,
  p.create_date AS DateCreated, p.modify_date AS DateModified, p.type AS LoginType,
  CASE WHEN p.is_disabled = 1 THEN '0' ELSE '1' END AS Enabled,
  CASE WHEN p.principal_id < 256 THEN '1' ELSE '0' END AS IsSystemObject,
  sl.password_hash AS PasswordHash, c.name AS Credential,
  CAST(sl.is_policy_checked AS varchar(1)) AS PasswordPolicyEnforced,
  CAST(sl.is_expiration_checked AS varchar(1)) AS PasswordExpirationEnabled,
  CAST(LOGINPROPERTY(p.name, 'IsLocked') AS varchar(1)) AS IsLocked,
  CAST(LOGINPROPERTY(p.name, 'IsExpired') AS varchar(1)) AS IsExpired,
  CAST(LOGINPROPERTY(p.name, 'IsMustChange') AS varchar(1)) AS MustChangePassword,
  cer.name AS Certificate, NULL AS CertificateOwner, ak.name AS AsymmetricKey, NULL AS AsymmetricKeyOwner
FROM sys.server_principals p
LEFT JOIN sys.sql_logins sl ON sl.principal_id = p.principal_id
LEFT JOIN sys.server_permissions sp ON sp.grantee_principal_id = p.principal_id AND sp.type = 'COSQ'
LEFT JOIN sys.credentials c ON c.credential_id = p.credential_id
LEFT JOIN master.sys.certificates cer ON cer.sid = p.sid
LEFT JOIN master.sys.asymmetric_keys ak ON ak.sid = p.sid
WHERE p.name = @LoginName";

        public const string LoginProperties2008 = LoginProperties2005;

        public const string PDWLoginProperties2008 = @"SELECT p.sid AS SID, p.principal_id AS PrincepalID, p.name AS Name, p.default_language_name AS Language,
  p.default_language_name AS LanguageName, p.default_database_name AS DefaultDatabase, 0 AS WindowsLoginAccessType,
  '1' AS HasAccess, p.create_date AS DateCreated, p.modify_date AS DateModified, p.type AS LoginType,
  CASE WHEN p.is_disabled = 1 THEN '0' ELSE '1' END AS Enabled,
  CASE WHEN p.principal_id < 256 THEN '1' ELSE '0' END AS IsSystemObject,
  sl.password_hash AS PasswordHash,
  CAST(sl.is_policy_checked AS varchar(1)) AS PasswordPolicyEnforced,
  CAST(sl.is_expiration_checked AS varchar(1)) AS PasswordExpirationEnabled
FROM sys.server_principals p
LEFT JOIN sys.sql_logins sl ON sl.principal_id = p.principal_id
WHERE p.name = @LoginName";

        /// <summary>
        /// Language, default database and both password policy flags are NULL, and HasAccess is
        /// always '1'.
        /// </summary>
        public const string AzureLoginProperties1_0 = @"SELECT p.sid AS SID, p.principal_id AS PrincepalID, p.name AS Name, NULL AS Language, NULL AS LanguageName,
  NULL AS DefaultDatabase, 0 AS WindowsLoginAccessType, '1' AS HasAccess,
  p.create_date AS DateCreated, p.modify_date AS DateModified, p.type AS LoginType,
  CASE WHEN p.is_disabled = 1 THEN '0' ELSE '1' END AS Enabled, '0' AS IsSystemObject,
  p.password_hash AS PasswordHash, NULL AS PasswordPolicyEnforced, NULL AS PasswordExpirationEnabled
FROM sys.sql_logins p
WHERE p.name = @LoginName";

        public const string LoginServerRoles2K = @"SELECT v.name AS Name, 1 AS IsFixedRole
FROM master.dbo.spt_values v
JOIN master.dbo.syslogins l ON l.name = @LoginName
WHERE v.type = 'SRV' AND v.number > 0 AND (l.xstatus & v.number) <> 0";

        /// <summary>
        /// IsFixedRole is always 1 here, whereas LoginServerRoles2012 reads is_fixed_role, so roles
        /// that are not fixed show 0 there.
        /// </summary>
        public const string LoginServerRoles2005 = @"SELECT r.name AS Name, 1 AS IsFixedRole
FROM sys.server_role_members m
JOIN sys.server_principals r ON r.principal_id = m.role_principal_id
JOIN sys.server_principals l ON l.principal_id = m.member_principal_id
WHERE l.name = @LoginName
ORDER BY r.name";

        public const string LoginServerRoles2012 = @"SELECT r.name AS Name, CAST(r.is_fixed_role AS int) AS IsFixedRole
FROM sys.server_role_members m
JOIN sys.server_principals r ON r.principal_id = m.role_principal_id
JOIN sys.server_principals l ON l.principal_id = m.member_principal_id
WHERE l.name = @LoginName
ORDER BY r.name";

        public const string PDWLoginServerRoles2005 = LoginServerRoles2005;
    }
}
