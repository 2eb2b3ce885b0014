namespace Quest.DataCompare.PL.Enumerators
{
    /// <summary>The kinds of server the compare engine has a back end for.</summary>
    public enum ServerType
    {
        SERVER_UNKNOWN = 0,
        SERVER_TERADATA
    }
}
