namespace Quest.Toad.SqlServer.Common
{
    /// <summary>
    /// Fixed texts of the plug-in's SQL: key words, SET statements and the column names its
    /// queries answer with.
    /// </summary>
    public static class ConstStrings
    {
        public const string SqlDelimiter_Blank = " ";
        public const string SqlKeyWord_DEFAULT = "DEFAULT";
        public const string SqlTrlColumnName_Name = "Name";
        public const string SqlTrlColumnName_Id = "Id";
        /// <summary>The column name of the XML plan a SET STATISTICS XML / SHOWPLAN_XML batch answers with.</summary>
        public const string SqlSysColumnName_Microsoft_SQL_Server_2005_XML_Showplan = "Microsoft SQL Server 2005 XML Showplan";
        public const string SET_SHOWPLAN_XML_ON = "SET SHOWPLAN_XML ON";
        public const string SET_SHOWPLAN_XML_OFF = "SET SHOWPLAN_XML OFF";
        public const string SET_STATISTICS_XML_ON = "SET STATISTICS XML ON";
        public const string SET_STATISTICS_XML_OFF = "SET STATISTICS XML OFF";
        public const string SET_STATISTICS_XML_ON_STM = SET_STATISTICS_XML_ON + ";";
        public const string SET_STATISTICS_XML_OFF_STM = SET_STATISTICS_XML_OFF + ";";
    }
}
