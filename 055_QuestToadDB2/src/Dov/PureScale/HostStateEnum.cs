namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>
    /// Inapplicable is a state of its own, apart from Active and Inactive.
    /// </summary>
    public enum HostStateEnum
    {
        /// <summary>Host is up and running</summary>
        Active,
        /// <summary>Host is not running</summary>
        Inactive,
        /// <summary>Inapplicable status</summary>
        Inapplicable
    }
}
