namespace Quest.Toad.SAP.Doe.SA.View
{
    /// <summary>
    /// Codes the view permission query gives for each privilege (SYSTABLEPERM: 'N' = 0, 'Y' = 1,
    /// 'G' = 2).
    /// </summary>
    public static class Enumerations
    {
        public enum ViewGrant
        {
            Neither = 0,
            Grant = 1,
            WithGrant = 2
        }
    }
}
