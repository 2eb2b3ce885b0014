/*
 * Holds catalog query texts for dependencies, principal grants and object permissions, one text
 * per server family. The 2K texts read the old system tables, the 2005 and later texts read the
 * sys views, and the PDW and Azure texts query the connected database directly. The texts that
 * read another database build their statement with QUOTENAME around @DatabaseName and run it
 * through sp_executesql, so every quote inside that statement is doubled once more. All variants
 * of one query return the same columns, so a caller can switch texts by server family without
 * changing how it reads the result.
 */
namespace Quest.Toad.SqlServer.Query
{
    /// <summary>
    /// Queries shared by several object kinds: dependencies, a principal's grants and the
    /// permissions on an object. The database is the @DatabaseName parameter; its catalog is read
    /// through sp_executesql so the other values stay parameters.
    /// </summary>
    public static class CommonQueries
    {
        // @DependencyType 0: the objects @Name uses; 1: the objects that use @Name.
        public const string ObjDependency2K = @"DECLARE @sql nvarchar(4000)
SET @sql = N'SELECT DISTINCT '''' AS Type, o2.name AS Name, USER_NAME(o2.uid) AS Owner,
  CAST(CASE RTRIM(o2.xtype) WHEN ''U'' THEN 1 WHEN ''V'' THEN 2 WHEN ''P'' THEN 3 WHEN ''FN'' THEN 4 WHEN ''IF'' THEN 4 WHEN ''TF'' THEN 4 WHEN ''TR'' THEN 8 ELSE 0 END AS smallint) AS ObjectType
FROM ' + QUOTENAME(@DatabaseName) + N'.dbo.sysdepends d
JOIN ' + QUOTENAME(@DatabaseName) + N'.dbo.sysobjects o1 ON o1.id = CASE WHEN @DependencyType = 0 THEN d.id ELSE d.depid END
JOIN ' + QUOTENAME(@DatabaseName) + N'.dbo.sysobjects o2 ON o2.id = CASE WHEN @DependencyType = 0 THEN d.depid ELSE d.id END
WHERE o1.name = @Name AND (@Owner = '''' OR USER_NAME(o1.uid) = @Owner)'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname, @DependencyType int', @Name, @Owner, @DependencyType";

        public const string ObjDependency2005 = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT DISTINCT '''' AS Type, o2.name AS Name, s2.name AS Owner,
  CAST(CASE RTRIM(o2.type) WHEN ''U'' THEN 1 WHEN ''V'' THEN 2 WHEN ''P'' THEN 3 WHEN ''PC'' THEN 3
    WHEN ''FN'' THEN 4 WHEN ''IF'' THEN 4 WHEN ''TF'' THEN 4 WHEN ''FS'' THEN 4 WHEN ''FT'' THEN 4
    WHEN ''TR'' THEN 8 WHEN ''SO'' THEN 12 WHEN ''SN'' THEN 13 ELSE 0 END AS smallint) AS ObjectType
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.sql_expression_dependencies d
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.objects o1 ON o1.object_id = CASE WHEN @DependencyType = 0 THEN d.referencing_id ELSE d.referenced_id END
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s1 ON s1.schema_id = o1.schema_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.objects o2 ON o2.object_id = CASE WHEN @DependencyType = 0 THEN d.referenced_id ELSE d.referencing_id END
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s2 ON s2.schema_id = o2.schema_id
WHERE o1.name = @Name AND (@Owner = '''' OR s1.name = @Owner)'
EXEC sp_executesql @sql, N'@Name sysname, @Owner sysname, @DependencyType int', @Name, @Owner, @DependencyType";

        public const string PDWObjDependency2005 = @"SELECT DISTINCT '' AS Type, o2.name AS Name, s2.name AS Owner,
  CAST(CASE RTRIM(o2.type) WHEN 'U' THEN 1 WHEN 'V' THEN 2 WHEN 'P' THEN 3 WHEN 'FN' THEN 4 WHEN 'IF' THEN 4 WHEN 'TF' THEN 4 ELSE 0 END AS smallint) AS ObjectType
FROM sys.sql_expression_dependencies d
JOIN sys.objects o1 ON o1.object_id = CASE WHEN @DependencyType = 0 THEN d.referencing_id ELSE d.referenced_id END
JOIN sys.schemas s1 ON s1.schema_id = o1.schema_id
JOIN sys.objects o2 ON o2.object_id = CASE WHEN @DependencyType = 0 THEN d.referenced_id ELSE d.referencing_id END
JOIN sys.schemas s2 ON s2.schema_id = o2.schema_id
WHERE DB_NAME() = @DatabaseName AND o1.name = @Name AND (@Owner = '' OR s1.name = @Owner)";

        /// <summary>
        /// Azure uses the PDW text unchanged.
        /// </summary>
        public const string AzureObjDependency1_0 = PDWObjDependency2005;

        public const string PrincipalGrants2005 = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT gr.name AS Grantor, ge.name AS Grantee, ge.type AS GranteeType, RTRIM(p.type) AS Privilege, p.state AS PermissionState
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.database_permissions p
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals gr ON gr.principal_id = p.grantor_principal_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals ge ON ge.principal_id = p.grantee_principal_id
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals t ON t.principal_id = p.major_id AND p.class = 4
WHERE t.name = @Name
ORDER BY ge.name'
EXEC sp_executesql @sql, N'@Name sysname', @Name";

        /// <summary>
        /// Works like PrincipalGrants2005, but has no database switch and no ORDER BY, so rows come
        /// back in no fixed order.
        /// </summary>
        public const string PDWPrincipalGrants2005 = @"SELECT gr.name AS Grantor, ge.name AS Grantee, ge.type AS GranteeType, RTRIM(p.type) AS Privilege, p.state AS PermissionState
FROM sys.database_permissions p
JOIN sys.database_principals gr ON gr.principal_id = p.grantor_principal_id
JOIN sys.database_principals ge ON ge.principal_id = p.grantee_principal_id
JOIN sys.database_principals t ON t.principal_id = p.major_id AND p.class = 4
WHERE DB_NAME() = @DatabaseName AND t.name = @Name";

        public const string AzurePrincipalGrants1_0 = PDWPrincipalGrants2005;

        // @ServerOrDb 'S': the server permissions of the login or server role @Name; 'D': the
        // database permissions granted to the principal @Name.
        public const string ObjectPermissions2K = @"DECLARE @sql nvarchar(4000)
SET @sql = N'SELECT RTRIM(o.xtype) AS ObjectType, USER_NAME(o.uid) AS SchemaName, o.name AS ObjectName, '''' AS ColumnName,
  USER_NAME(p.grantor) AS Grantor,
  CASE p.action WHEN 193 THEN ''SL'' WHEN 195 THEN ''IN'' WHEN 196 THEN ''DL'' WHEN 197 THEN ''UP'' WHEN 224 THEN ''EX'' WHEN 26 THEN ''RF'' ELSE CAST(p.action AS varchar(10)) END AS Privilege,
  CASE p.protecttype WHEN 204 THEN ''W'' WHEN 205 THEN ''G'' ELSE ''D'' END AS PermissionState
FROM ' + QUOTENAME(@DatabaseName) + N'.dbo.sysprotects p
JOIN ' + QUOTENAME(@DatabaseName) + N'.dbo.sysobjects o ON o.id = p.id
WHERE USER_NAME(p.uid) = @Name AND @ServerOrDb = ''D'''
EXEC sp_executesql @sql, N'@Name sysname, @ServerOrDb char(1)', @Name, @ServerOrDb";

        /// <summary>
        /// Server permissions are read straight from the server catalog with no database switch,
        /// while the database branch goes through sp_executesql. Both branches return the same
        /// seven columns, so the reader need not know which one ran. In the database branch, class
        /// 0 shows as DATABASE and class 3 as SCHEMA. A schema permission takes its ObjectName from
        /// the second schemas join, and a column permission finds its column through minor_id.
        /// </summary>
        public const string ObjectPermissions2005 = @"IF @ServerOrDb = 'S'
  SELECT 'SERVER' AS ObjectType, '' AS SchemaName, '' AS ObjectName, '' AS ColumnName, gr.name AS Grantor,
    RTRIM(p.type) AS Privilege, p.state AS PermissionState
  FROM sys.server_permissions p
  JOIN sys.server_principals gr ON gr.principal_id = p.grantor_principal_id
  JOIN sys.server_principals ge ON ge.principal_id = p.grantee_principal_id
  WHERE ge.name = @Name
ELSE
BEGIN
  DECLARE @sql nvarchar(max)
  SET @sql = N'SELECT CASE p.class WHEN 0 THEN ''DATABASE'' WHEN 3 THEN ''SCHEMA'' ELSE RTRIM(o.type) END AS ObjectType,
    ISNULL(s.name, '''') AS SchemaName, ISNULL(o.name, ISNULL(sc.name, '''')) AS ObjectName, ISNULL(c.name, '''') AS ColumnName,
    gr.name AS Grantor, RTRIM(p.type) AS Privilege, p.state AS PermissionState
  FROM ' + QUOTENAME(@DatabaseName) + N'.sys.database_permissions p
  JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals gr ON gr.principal_id = p.grantor_principal_id
  JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.database_principals ge ON ge.principal_id = p.grantee_principal_id
  LEFT JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.objects o ON p.class = 1 AND o.object_id = p.major_id
  LEFT JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
  LEFT JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas sc ON p.class = 3 AND sc.schema_id = p.major_id
  LEFT JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.columns c ON p.class = 1 AND c.object_id = p.major_id AND c.column_id = p.minor_id
  WHERE ge.name = @Name'
  EXEC sp_executesql @sql, N'@Name sysname', @Name
END";

        /// <summary>
        /// The 2012 servers use the 2005 text unchanged.
        /// </summary>
        public const string ObjectPermissions2012 = ObjectPermissions2005;

        public const string PDWObjectPermissions2005 = @"SELECT CASE p.class WHEN 0 THEN 'DATABASE' WHEN 3 THEN 'SCHEMA' ELSE RTRIM(o.type) END AS ObjectType,
  ISNULL(s.name, '') AS SchemaName, ISNULL(o.name, '') AS ObjectName, '' AS ColumnName,
  gr.name AS Grantor, RTRIM(p.type) AS Privilege, p.state AS PermissionState
FROM sys.database_permissions p
JOIN sys.database_principals gr ON gr.principal_id = p.grantor_principal_id
JOIN sys.database_principals ge ON ge.principal_id = p.grantee_principal_id
LEFT JOIN sys.objects o ON p.class = 1 AND o.object_id = p.major_id
LEFT JOIN sys.schemas s ON s.schema_id = o.schema_id
WHERE DB_NAME() = @DatabaseName AND @ServerOrDb = 'D' AND ge.name = @Name";

        public const string AzureObjectPermissions1_0 = PDWObjectPermissions2005;
    }
}
