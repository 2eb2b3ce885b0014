namespace Quest.Analytics.StringResources
{
    // Texts the model uses as constants (switch labels on a validation rule's action, the
    // placeholder of a domain column's source value).
    public partial class Resources
    {
        public const string LBL_SOURCECOLUMNVALUE = "Source Column Value";
        public const string LBL_DELETE_ROW = "Delete row";
        public const string LBL_DELETE_LOG_ROW = "Delete row and log row to file";
        public const string LBL_UPDATE_COLUMN = "Update column";
        public const string LBL_UPDATE_COLUMN_LOG_ROW = "Update column and log row to file";
        public const string LBL_LOG_ROW_TO_FILE = "Log row to file";
    }
}
