namespace Quest.Toad.DB2.ProviderCommon
{
    /// <summary>
    /// None is the default value of this enum, so an unassigned field reads as no installation
    /// found.
    /// </summary>
    public enum DB2InstallationType
    {
        None,
        DataServerClient,
        DataServerDriverPackage,
        DataServerDriverForJDBC,
        DataServerDriverForODBC,
        DataServerRuntimeClient,
        /// <summary>A cloud connection: no local client catalog to read.</summary>
        Cloud,
        // members the DB2 plug-in (055) uses
        DB2_11xz = 8,
        WAS = 9,
        DotNetDataProvider = 10,
        LocalClient = 11,
    }
}
