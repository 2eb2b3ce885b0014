namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
    /// <summary>Property names SERVERPROPERTY() answers (the enum name is the property name).</summary>
    public enum EnumServerPropertySPParameters
    {
        MachineName,
        ServerName,
        InstanceName,
        Edition,
        EngineEdition,
        ProductVersion,
        ProductLevel,
        Collation,
        IsClustered,
        IsFullTextInstalled,
        IsIntegratedSecurityOnly,
        IsHadrEnabled
    }
}
