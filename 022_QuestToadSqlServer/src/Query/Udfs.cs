/*
 * Holds the SQL text, chosen by server version, that fills the Functions folder: the function
 * list, a function's extended properties and its grants. The 2K and 2005 texts build a statement
 * that names the target database through QUOTENAME and run it with sp_executesql. Where @Name and
 * @Owner are used, they are passed to that statement as real parameters. The PDW and Azure texts
 * read the session's own catalog instead and return the same columns.
 */
namespace Quest.Toad.SqlServer.Query
{
    /// <summary>
    /// Queries of the Functions folder. The database is the @DatabaseName parameter; the catalog of
    /// that database is read through sp_executesql so the names stay parameters. The list answers
    /// with name, owner, type code, system flag, encrypted flag and schema binding in this order.
    /// </summary>
    public static class Udfs
    {
        /// <summary>
        /// Quotes inside the N'...' literal are doubled. QUOTENAME brackets the database name
        /// before it becomes part of each three-part name. A function counts as encrypted when any
        /// of its syscomments rows has encrypted = 1. A set 0x80000000 status bit gives
        /// IsSystemObject.
        /// </summary>
        public const string UdfList2k = @"DECLARE @sql nvarchar(4000)
SET @sql = N'SELECT o.name AS Name, USER_NAME(o.uid) AS Owner, RTRIM(o.xtype) AS Type,
  CAST(CASE WHEN o.status & 0x80000000 <> 0 THEN 1 ELSE 0 END AS bit) AS IsSystemObject,
  CAST(CASE WHEN EXISTS (SELECT 1 FROM ' + QUOTENAME(@DatabaseName) + N'.dbo.syscomments c WHERE c.id = o.id AND c.encrypted = 1) THEN 1 ELSE 0 END AS bit) AS IsEncrypted,
  CAST(OBJECTPROPERTY(o.id, ''IsSchemaBound'') AS varchar(1)) AS SchemaBinding, o.crdate
FROM ' + QUOTENAME(@DatabaseName) + N'.dbo.sysobjects o
WHERE o.xtype IN (''FN'', ''IF'', ''TF''){{SysFilter}}{{Filter}}
ORDER BY o.name'
EXEC sp_executesql @sql";

        /// <summary>
        /// FS, FT and AF objects have no sql_modules row, so the LEFT JOIN leaves m NULL for them.
        /// The type test keeps those from being reported as encrypted, while a FN, IF or TF
        /// function with a NULL definition is reported as encrypted.
        /// </summary>
        public const string UdfList2005 = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT o.name AS Name, s.name AS Owner, RTRIM(o.type) AS Type, o.is_ms_shipped AS IsSystemObject,
  CAST(CASE WHEN m.definition IS NULL AND o.type IN (''FN'', ''IF'', ''TF'') THEN 1 ELSE 0 END AS bit) AS IsEncrypted,
  CAST(ISNULL(m.is_schema_bound, 0) AS varchar(1)) AS SchemaBinding, o.create_date, o.modify_date
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.objects o
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
LEFT JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.sql_modules m ON m.object_id = o.object_id
WHERE o.type IN (''FN'', ''IF'', ''TF'', ''FS'', ''FT'', ''AF''){{SysFilter}}{{Filter}}
ORDER BY o.name'
EXEC sp_executesql @sql";

        public const string PDWUdfList2005 = @"SELECT o.name AS Name, s.name AS Owner, RTRIM(o.type) AS Type, o.is_ms_shipped AS IsSystemObject,
  CAST(0 AS bit) AS IsEncrypted, '0' AS SchemaBinding, o.create_date, o.modify_date
FROM sys.objects o
JOIN sys.schemas s ON s.schema_id = o.schema_id
WHERE DB_NAME() = @DatabaseName AND o.type IN ('FN', 'IF', 'TF'){{SysFilter}}{{Filter}}
ORDER BY o.name";

        public const string AzureUdfList1_0 = @"SELECT o.name AS Name, s.name AS Owner, RTRIM(o.type) AS Type, o.is_ms_shipped AS IsSystemObject,
  CAST(CASE WHEN m.definition IS NULL THEN 1 ELSE 0 END AS bit) AS IsEncrypted,
  CAST(ISNULL(m.is_schema_bound, 0) AS varchar(1)) AS SchemaBinding, o.create_date, o.modify_date
FROM sys.objects o
JOIN sys.schemas s ON s.schema_id = o.schema_id
LEFT JOIN sys.sql_modules m ON m.object_id = o.object_id
WHERE DB_NAME() = @DatabaseName AND o.type IN ('FN', 'IF', 'TF'){{SysFilter}}{{Filter}}
ORDER BY o.name";

        public const string UdfExtProperties2K = @"SELECT CAST(p.name AS nvarchar(128)) AS Name, p.value AS Value
FROM ::fn_listextendedproperty(NULL, 'user', @Owner, 'function', @Name, NULL, NULL) p";

        /// <summary>
        /// The USE inside the dynamic batch changes the database only for that batch, so the
        /// caller's current database is the same afterwards.
        /// </summary>
        public const string UdfExtProperties2005 = @"DECLARE @sql nvarchar(max)
SET @sql = N'USE ' + QUOTENAME(@DatabaseName) + N';
SELECT CAST(p.name AS nvarchar(128)) AS Name, p.value AS Value
FROM sys.fn_listextendedproperty(NULL, ''SCHEMA'', @Owner, ''FUNCTION'', @Name, NULL, NULL) p'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        /// <summary>
        /// The CASE turns sysprotects action and protecttype codes into letters. An action with no
        /// mapping shows as its number in text, and any protecttype other than the two listed
        /// becomes 'D'. GranteeType is always 'U'.
        /// </summary>
        public const string UdfGrants2K = @"DECLARE @sql nvarchar(4000)
SET @sql = N'SELECT USER_NAME(p.grantor) AS Grantor, USER_NAME(p.uid) AS Grantee, ''U'' AS GranteeType,
  CASE p.action WHEN 224 THEN ''EX'' WHEN 193 THEN ''SL'' WHEN 26 THEN ''RF'' ELSE CAST(p.action AS varchar(10)) END AS Privilege,
  CASE p.protecttype WHEN 204 THEN ''W'' WHEN 205 THEN ''G'' ELSE ''D'' END AS PermissionState
FROM ' + QUOTENAME(@DatabaseName) + N'.dbo.sysprotects p
JOIN ' + QUOTENAME(@DatabaseName) + N'.dbo.sysobjects o ON o.id = p.id
WHERE o.name = @Name AND USER_NAME(o.uid) = @Owner'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        /// <summary>
        /// p.class = 1 keeps only object-level permissions, so matching major_id against
        /// sys.objects finds the function and not some other securable.
        /// </summary>
        public const string UdfGrants2005 = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT gr.name AS Grantor, ge.name AS Grantee, ge.type AS GranteeType, RTRIM(p.type) AS Privilege, p.state AS PermissionState
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.database_permissions p
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals gr ON gr.principal_id = p.grantor_principal_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals ge ON ge.principal_id = p.grantee_principal_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.objects o ON o.object_id = p.major_id AND p.class = 1
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
WHERE o.name = @Name AND s.name = @Owner
ORDER BY ge.name'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname', @Name, @Owner";

        public const string PDWUdfGrants2005 = @"SELECT gr.name AS Grantor, ge.name AS Grantee, ge.type AS GranteeType, RTRIM(p.type) AS Privilege, p.state AS PermissionState
FROM sys.database_permissions p
JOIN sys.database_principals gr ON gr.principal_id = p.grantor_principal_id
JOIN sys.database_principals ge ON ge.principal_id = p.grantee_principal_id
JOIN sys.objects o ON o.object_id = p.major_id AND p.class = 1
JOIN sys.schemas s ON s.schema_id = o.schema_id
WHERE DB_NAME() = @DatabaseName AND o.name = @Name AND s.name = @Owner";

        public const string AzureUdfGrants1_0 = PDWUdfGrants2005;
    }
}
