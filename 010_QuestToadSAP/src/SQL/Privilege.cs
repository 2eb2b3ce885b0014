namespace Quest.Toad.SAP.SQL
{
    /// <summary>
    /// The sysprotects action codes of the ASE privileges the scripts grant.
    /// </summary>
    public enum Privilege : int
    {
        PRIVILEGE_EXECUTE = 224
    }
}
