/*
 * Names a compiled HTML Help file and a large set of numeric identifiers, kept as strings and
 * named after product features. It also declares two small enums whose first member is 0. Each
 * identifier is a verbatim string literal, so callers receive text rather than integers. The
 * numbers fall into three ranges, 1 to 33, 50 to 113 and 1000 to 1117. They are not listed in
 * numeric order, so check the whole class before picking a number for a new entry.
 */
namespace Quest.Toad.DB2
{
    /// <summary>
    /// Specific values from DB2Resources.pm, converted to C#
    /// </summary>
    public static class ToadChm
    {
        /// <summary>
        /// This is a bare file name with no directory part; the path it is resolved against is up
        /// to the caller.
        /// </summary>
        public const string FileName = @"Toad.chm";

        /// <summary>
        /// First low range, 1 to 17; it continues at 18 further down with Collaboration.
        /// </summary>
        public const string Add_Notes = @"1";
        public const string Flush_and_Reset = @"2";
        public const string Session_Info = @"3";
        public const string Session_Monitor = @"4";
        public const string Automation = @"5";
        public const string Background_Processes = @"6";
        public const string Connection_Manager = @"7";
        public const string Create_Access_Connections = @"8";
        public const string Create_DB2_Connections = @"9";
        public const string Create_Excel_Connections = @"10";
        public const string Create_MySQL_Connections = @"11";
        public const string Create_ODBC_Connections = @"12";
        public const string Create_Oracle_Connections = @"13";
        public const string Create_SQLServer_Connection = @"14";
        public const string Migrate_Security_Settings = @"15";
        public const string Compare_Differences_in_Data = @"16";
        public const string Edit_Data_in_ReadOnly_Grids = @"17";

        /// <summary>
        /// Block starting at 1000 and running to 1060. Number 1057 is skipped here and is assigned
        /// later to Configuration_Wizard.
        /// </summary>
        public const string Create_Sybase_Connections = @"1000";
        public const string Show_Hide_Data = @"1001";
        public const string Data = @"1002";
        public const string Database_Explorer = @"1003";
        public const string Define_Obj_Lists = @"1004";
        public const string Edit_Duplicate_Data = @"1005";
        public const string Fiiter_Schemas = @"1006";
        public const string Navigate_Obj_Editors = @"1007";
        public const string Obj_Explorer = @"1008";
        public const string Object_Search = @"1009";
        public const string SQL_Script = @"1010";
        public const string Call_Stacks = @"1011";
        public const string Debugger = @"1012";
        public const string Global_Watches = @"1013";
        public const string Local_Watches = @"1014";
        public const string Set_Breakpoints = @"1015";
        public const string Set_Start_Parameters = @"1016";
        public const string Watches = @"1017";
        public const string Compare_File_Differences = @"1018";
        public const string Code_Snippets = @"1019";
        public const string Define_Code_Snippet_Properties = @"1020";
        public const string Editor = @"1021";
        public const string Find_Replace_In_Files = @"1022";
        public const string Find_Replace_Text = @"1023";
        public const string Group_Execute = @"1024";
        public const string Navigate_Code = @"1025";
        public const string Explain_Plan = @"1026";
        public const string Result_Sets = @"1027";
        public const string Script_Output = @"1028";
        public const string Set_Bind_Variables = @"1029";
        public const string Recall_SQL = @"1030";
        public const string View_Obj_at_Cursor = @"1031";
        public const string ER_Diagram = @"1032";
        public const string Config_External_Tools = @"1033";
        public const string Master_Detail_Browser = @"1034";
        public const string Obj_Details = @"1035";
        public const string Output = @"1036";
        public const string Proj_Mgr = @"1037";
        public const string Add_Subqueries = @"1038";
        public const string Add_Or_Conditions = @"1039";
        public const string Query_Builder = @"1040";
        public const string Calculated_Columns = @"1041";
        public const string Find_Lookup_Table = @"1042";
        public const string Generated_Query = @"1043";
        public const string Join_Tables = @"1044";
        public const string Set_Having_Conditions = @"1045";
        public const string Set_Where_Conditions = @"1046";
        public const string Data_Reports = @"1047";
        public const string Create_Charts = @"1048";
        public const string Schema_Reports = @"1049";
        public const string Reports_Mgr = @"1050";
        public const string Pivot_and_Chart = @"1051";
        public const string Set_Up_Pivot_Grid = @"1052";
        public const string Security_Server_Side_Obj = @"1053";
        public const string Toad_Security = @"1054";
        public const string FTP = @"1055";
        public const string Service_Mgr = @"1056";
        /// <summary>
        /// Support_Bundles takes 1058 directly after 1056 because 1057 belongs to
        /// Configuration_Wizard.
        /// </summary>
        public const string Support_Bundles = @"1058";
        public const string Version_Control = @"1059";
        public const string Web_Browser = @"1060";

        /// <summary>
        /// Runs 1061 to 1090 without a gap, except that XML_Schemas, listed at the end of this
        /// group, takes 1115.
        /// </summary>
        public const string Service_Broker = @"1061";
        public const string Event_Notifications = @"1062";
        public const string Transmission_Queues = @"1063";
        public const string Certificate_Properties = @"1064";
        public const string Certificate_Backup = @"1065";
        public const string Certificate_General = @"1066";
        public const string Certificate_Options = @"1067";
        public const string Certificate_PrivateKey = @"1068";
        public const string Certificate_Source = @"1069";
        public const string Contracts = @"1070";
        public const string Converation_Properties = @"1071";
        public const string Conversations = @"1072";
        public const string Create_Certificates = @"1073";
        public const string End_Conversations = @"1074";
        public const string Endpoint_Prop_Options = @"1075";
        public const string Event_Notification_Properties = @"1076";
        public const string Event_Notification_Properties_Queue = @"1077";
        public const string Event_Notification_Properties_SQL = @"1078";
        public const string Event_Notification_Properties_Trace = @"1079";
        public const string Event_Notification = @"1080";
        public const string Message_Types = @"1081";
        public const string Queues = @"1082";
        public const string Queues_Activation = @"1083";
        public const string Queues_General = @"1084";
        public const string Remote_Serv_Bindings = @"1085";
        public const string Routes = @"1086";
        public const string Send_Messages = @"1087";
        public const string Services = @"1088";
        public const string Set_Endpoint_Prop = @"1089";
        public const string Set_ServBrok_Prop = @"1090";
        /// <summary>
        /// 1115 sits outside this group's 1061 to 1090 range, between the 1114 and 1116 entries
        /// assigned further down.
        /// </summary>
        public const string XML_Schemas = @"1115";

        /// <summary>
        /// Runs 1092 to 1098. The skipped 1091 is taken by Customize_Toolbars_and_Menus just below.
        /// </summary>
        public const string Obj_Explorer_Cloud = @"1092";
        public const string Viewer_Data_Sources = @"1093";
        public const string Map_Data_Source = @"1094";
        public const string Copy_Table_Cloud = @"1095";
        public const string Map_Remote_Data = @"1096";
        public const string Data_Hub_Deployment_Wizard = @"1097";
        public const string Amazon_EC2_Tool = @"1098";

        /// <summary>
        /// Fills the 1091 gap left between Set_ServBrok_Prop (1090) and Obj_Explorer_Cloud (1092).
        /// </summary>
        public const string Customize_Toolbars_and_Menus = @"1091";

        /// <summary>
        /// Continues the low range from 18 to 33 after Edit_Data_in_ReadOnly_Grids (17).
        /// </summary>
        public const string Collaboration = @"18";
        public const string Connections_Window = @"19";
        public const string Filter_Data = @"20";
        public const string Export_Data = @"21";
        public const string Import_Data = @"22";
        public const string Drop_Objects = @"23";
        public const string Debug_Traces = @"24";
        public const string Editor_GoToLine = @"25";
        public const string VC_CompareRevisions = @"26";
        public const string Welcome_to_Toad = @"27";
        public const string Run_Automation_Scripts = @"28";
        public const string Save_Automation_Templates = @"29";
        public const string Use_Database_Automation_Activities = @"30";
        public const string Use_File_Automation_Activities = @"31";
        public const string Use_System_Automation_Activities = @"32";
        public const string Use_Variables_In_Automation = @"33";

        /// <summary>
        /// Options block from 50 to 113, ending at VC_Obj_Opt. Numbers 34 to 49 are not used
        /// anywhere in the class.
        /// </summary>
        public const string Toad_Options = @"50";
        public const string Cache = @"51";
        public const string Database_Gen = @"52";
        public const string DB2 = @"53";
        public const string DB2_Adv_Admin = @"54";
        public const string DB2_LUW_DataPreservation = @"55";
        public const string DB2_LUW_EXPORT = @"56";
        public const string DB2_LUW_General = @"57";
        public const string DB2_LUW_LOAD = @"58";
        public const string DB2_LUW_RUNSTATS = @"59";
        public const string DB2_LUW_SET_INTEGRITY = @"60";
        public const string DB2_LUW_Space_Excp = @"61";
        public const string DB2_LUW_SpaceMgmt = @"62";
        public const string DB2_zOS_CheckData = @"63";
        public const string DB2_zOS_Image_Copy = @"64";
        public const string DB2_zOS_LOAD = @"65";
        public const string DB2_zOS_LOAD_UNLOAD = @"66";
        public const string DB2_zOS_Remote_Exe = @"67";
        public const string DB2_zOS_REORG = @"68";
        public const string DB2_zOS_RUNSTATS = @"69";
        public const string Diagramming_Opt = @"70";
        public const string Modeling_Opt = @"71";
        public const string MySQL_Opt = @"72";
        public const string ODBC_Opt = @"73";
        public const string Oracle_Opt = @"74";
        public const string Script_Result_Opt = @"75";
        public const string SQL_Dictionary = @"76";
        public const string SQL_Server_Opt = @"77";
        public const string Sybase_Opt = @"78";
        public const string Timeout_Opt = @"79";
        public const string DB2_Debug_Opt = @"80";
        public const string General_Debug_Opt = @"81";
        public const string Autoreplace_Opt = @"82";
        public const string Drag_Drop_Opt = @"83";
        public const string Editor_Gen_Opt = @"84";
        public const string Embedded_SQL_Opt = @"85";
        public const string Formatter_Opt = @"86";
        public const string Highlighting_Opt = @"87";
        public const string Printing_Opt = @"88";
        public const string Code_Completion_Opt = @"89";
        public const string Tool_Opt = @"90";
        public const string Collaboration_Opt = @"91";
        public const string Confirmation_Opt = @"92";
        public const string ConnMgr_Opt = @"93";
        public const string Desktop_Opt = @"94";
        public const string Env_Gen_Opt = @"95";
        public const string Extension_Opt = @"96";
        public const string Grid_Opt = @"97";
        public const string Interface_Opt = @"98";
        public const string Keyboard_Opt = @"99";
        public const string NetworkShare_Opt = @"100";
        public const string One_Click_Exp_Opt = @"101";
        public const string Password_Opt = @"102";
        public const string Quick_Search_Opt = @"103";
        public const string Explorer_Gen_Opt = @"104";
        public const string Obj_Opt = @"105";
        public const string Tadpole_Opt = @"106";
        public const string Adv_Job_Opt = @"107";
        public const string Job_Opt = @"108";
        public const string Known_App_Opt = @"109";
        public const string VC_Default_Opt = @"110";
        public const string VC_Gen_Opt = @"111";
        public const string VC_Location_Opt = @"112";
        public const string VC_Obj_Opt = @"113";

        /// <summary>
        /// Resumes the high range at 1099, right after Amazon_EC2_Tool (1098), and runs to 1104.
        /// </summary>
        public const string View_Abstract_Plans_Sybase = @"1099";
        public const string View_Encrypted_Data_Sybase = @"1100";
        public const string Group_Sessions_Sybase = @"1101";
        public const string Monitor_Sessions_Sybase = @"1102";
        public const string Create_Sybase_Connections_Sybase = @"1103";
        public const string Legal_Notices = @"1104";

        /// <summary>
        /// Runs 1105 to 1114. XML_Schemas above already holds 1115, which is why Table_Browser
        /// below takes 1116.
        /// </summary>
        public const string Amazon_EC2_KeyPairs = @"1105";
        public const string Amazon_EC2_ElasticIP = @"1106";
        public const string Amazon_EC2_SecurityGroups = @"1107";
        public const string Amazon_EC2_Tags = @"1108";
        public const string Amazon_EC2_Volumes = @"1109";
        public const string Amazon_EC2_NewInstance = @"1110";
        public const string Cleanse_and_Transform_Data = @"1111";
        public const string Visualize_Data = @"1112";
        public const string Browse_Data = @"1113";
        public const string Create_CrossConnection_Queries = @"1114";
        /// <summary>
        /// Takes 1057, the number skipped between Service_Mgr (1056) and Support_Bundles (1058).
        /// </summary>
        public const string Configuration_Wizard = @"1057";
        public const string Table_Browser = @"1116";

        /// <summary>
        /// At 1117 this is the highest number in the class, so the next free high value is 1118.
        /// </summary>
        public const string RivotGrid_Condition_Styles = @"1117";
    }

    /// <summary>
    /// CommandsUtilities and TemporaryTables are pinned to 0 and 1. Unset has no initializer and so
    /// takes 2. The default value of this enum is therefore CommandsUtilities, not Unset, and an
    /// unset field must be given Unset explicitly.
    /// </summary>
    public enum PreserveDataMethodEnum
    {
        CommandsUtilities = 0,
        TemporaryTables = 1,
        // names the DB2 plug-in uses
        Unset,
    }

    /// <summary>
    /// The explicit int base matches the default underlying type. Members count up from 0, so
    /// Database is 1 and Connection is 2, and default(DefaultTemplateOptions) is ObjectType.
    /// </summary>
    public enum DefaultTemplateOptions : int
    {
        ObjectType = 0,
        Database,
        Connection
    }
}
