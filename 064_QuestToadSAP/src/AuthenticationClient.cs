namespace Quest.Toad.SAP
{
    /// <summary>
    /// The Kerberos clients an ASE connection can authenticate through. The name, lower-cased, is
    /// the driver's AuthenticationClient value.
    /// </summary>
    public enum AuthenticationClient
    {
        ActiveDirectory,
        CyberSafeKerberos,
        MitKerberos
    }
}
