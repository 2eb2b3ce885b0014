namespace RALLEREXService.Common
{
    /// <summary>
    /// The object type names the hub stores in hub_objects.object_type.
    /// </summary>
    public static class RALLEREXConstants
    {
        public const string DATASET = "DATASET";
        public const string SCRIPT = "SCRIPT";
        public const string SNAPSHOT = "SNAPSHOT";
        public const string TABLE = "TABLE";
        public const string VIEW = "VIEW";
        public const string WORKBOOK = "WORKBOOK";
    }
}
