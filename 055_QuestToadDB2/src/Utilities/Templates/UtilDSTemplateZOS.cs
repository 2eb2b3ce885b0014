namespace Quest.Toad.DB2.Utilities.Templates
{
    /// <summary>A data set a z/OS utility writes: the TEMPLATE it uses and its DD name.</summary>
    public sealed class UtilDSTemplateZOS
    {
        public string Name { get; set; }

        public string DDName { get; set; }
    }
}
