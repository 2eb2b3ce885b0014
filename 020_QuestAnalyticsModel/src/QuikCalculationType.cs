namespace Quest.Analytics.Model
{
    #region ADODOCOUT_QUIKCALC
    /// <summary>
    /// PCTDifference is the difference shown as a percentage.
    /// </summary>
    public enum QuikCalculationType
    {
        Sum,
        Difference,
        PCTDifference,
        // Used by the dimensional viewer (004).
        MDCALC
    }
    #endregion
}
