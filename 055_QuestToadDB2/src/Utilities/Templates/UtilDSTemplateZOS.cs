namespace Quest.Toad.DB2.Utilities.Templates
{
    /// <summary>A data set a z/OS utility writes: the TEMPLATE it uses and its DD name.</summary>
    public sealed class UtilDSTemplateZOS
    {
        public string Name { get; set; }

        public string DDName { get; set; }

        /// <summary>Whether the utility accepts a LIMIT (switch to another template above a size) for this data set.</summary>
        public bool LimitSupported { get; set; }

        /// <summary>The DD name of the template switched to by LIMIT (empty: the template's own LIMIT name).</summary>
        public string DDNameLimit { get; set; }
    }
}
