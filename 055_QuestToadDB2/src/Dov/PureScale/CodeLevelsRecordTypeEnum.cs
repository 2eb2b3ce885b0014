namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>
    /// Represents an information of some record type
    /// </summary>
    public enum CodeLevelsRecordTypeEnum
    {
        /// <summary>Record 'INSTANCE' type</summary>
        Instance,
        /// <summary>Record 'MEMBER' type</summary>
        Member,
        /// <summary>Record 'CF' type</summary>
        CachingFacility,
        /// <summary>Record has unknown type</summary>
        Unknown
    }
}
