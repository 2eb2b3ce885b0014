/*
 * Holds two statistics enums, and both give their members explicit values starting at zero.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.Statistics
{
    public enum TypeEnum
    {
        ALL=0,
        HISTOGRAM= 1,
        SIMPLE= 2
    }
    #region CONSTRAINT

    public enum ConstraintType
    {
        Default = 0,
        QOPTIMAL = 1,
        MAXDIFF = 2
    }
    #endregion

}
