namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    /// <summary>
    /// HANA table storage kind, row store or column store.
    /// </summary>
    public enum Table_Type
    {
        /// <summary>
        /// ROW
        /// </summary>
        ROW,

        /// <summary>
        /// COLUMN
        /// </summary>
        COLUMN
    }
}
