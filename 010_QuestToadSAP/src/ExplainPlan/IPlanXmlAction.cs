/*
 * Contract for objects that render themselves as plan XML text.
 */
namespace Quest.Toad.SAP.ExplainPlan
{
    #region interface IPlanXMlAction
    public interface IPlanXMlAction
    {
        string ToPlanXml();
    } 
    #endregion
}
