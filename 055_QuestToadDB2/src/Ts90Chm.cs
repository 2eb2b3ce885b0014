/*
 * Holds the help file name and one string ID per help topic as public constants. Most IDs rise by
 * one in declaration order from 1 to 181; Variable is declared late with 32, and the last two,
 * 1000 and 1001, sit outside the region. Because these are const, their values are copied into
 * every compiled caller, so changing one takes effect only after callers are rebuilt.
 */
using System;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// This class defines every help topic within the help file of the plug-in.  The help
	/// files are organized as follows: TSXXX.chm, where XXX represents the plug-in.
	/// </summary>
	static public class Ts90Chm
	{
		/// <summary>
		/// FileName is the only member that is not a topic ID. Ts340Chm keeps its own ID set, whose
		/// values such as 200 appear nowhere here.
		/// </summary>
		public const String FileName = "TS90.chm";

		#region - Constants found in the resource (ts90ex.cs) -
		/// <summary>
		/// IDs start at 1 and increase by one per line through 31; the 32 slot is filled later by
		/// Variable.
		/// </summary>
		public const String Define_Alias_Properties = "1";
		public const String Applications = "2";
		public const String zOS_Create_Auxiliary_Table_Indexes = "3";
		public const String zOS_Create_Auxiliary_Tables_and_Associated_Objects = "4";
		public const String Define_Buffer_Pool_Properties = "5";
		public const String Configuration_Parameters = "6";
		public const String Define_Constraint_Properties = "7";
		public const String Create_or_Alter_Cursor_Types = "8";
		public const String Create_Template_for_a_Database_Object_Type = "9";
		/// <summary>
		/// IDs are strings, not numbers: compared ordinally, "9" sorts after "10" because '9' is
		/// above '1', so parse them to int if order matters.
		/// </summary>
		public const String Activate_Deactivate_LUW_Database = "10";
		public const String Add_Storage_Paths = "11";
		public const String Backup_Database_Tablespace = "12";
		public const String Create_LUW_Database = "13";
		public const String Database = "14";
		public const String Drop_DB2_LUW_Database = "15";
		public const String Edit_AUTOCONFIGURE_Values = "16";
		public const String Edit_Database_Comment = "17";
		public const String HADR_LUW_Database = "18";
		public const String Monitor_database = "19";
		public const String Quiesce_or_Unquiesce_a_DB2_for_LUW_Database = "20";
		public const String Restore_Database_Tablespace = "21";
		public const String Roll_Forward_Database_Tablespace = "22";
		public const String View_Space_Usage = "23";
		/// <summary>
		/// The five IDs 24 to 28 all carry the zOS_ prefix.
		/// </summary>
		public const String zOS_Databases = "24";
		public const String zOS_Define_Database_Properties = "25";
		public const String zOS_DISPLAY_Databases = "26";
		public const String zOS_START_Databases = "27";
		public const String zOS_STOP_Databases = "28";
		public const String z_OS_Set_Up_for_Utility_Parallel_Processing = "29";
		public const String zOS_Define_Dataset_Template_Properties = "30";
		public const String Defining_Distinct_Type_Properties = "31";
		/// <summary>
		/// Numbering resumes at 33 after 31, since 32 belongs to Variable further down.
		/// </summary>
		public const String Define_Event_Filters = "33";
		public const String Define_Event_Monitor_Properties = "34";
		public const String Identify_Target_Tables = "35";
		/// <summary>
		/// Server, wrapper and mapping topics sit together at 36 to 40.
		/// </summary>
		public const String Create_or_Alter_Servers = "36";
		public const String Create_or_Alter_Wrappers = "37";
		public const String Function_Mappings = "38";
		public const String Type_Mappings = "39";
		public const String User_Mappings = "40";
		public const String Define_Function_Input_Parameters = "41";
		public const String Define_Function_Properties = "42";
		public const String Define_Function_SQL = "43";
		public const String Define_Returned_Table_Properties = "44";
		public const String Define_Returned_Value_Properties = "45";
		public const String Transform = "46";
		public const String Create_or_Alter_Histogram_Templates = "47";
		/// <summary>
		/// These two index topics are distinct, with IDs 48 and 49, despite their similar names.
		/// </summary>
		public const String define_index_properties_2 = "48";
		public const String Defining_Index_Properties = "49";
		public const String RG_Reorganize_Indexes = "50";
		public const String zOS_Defining_Index_Storage_Space = "51";
		public const String zOS_RB_IX_Rebuild_Indexes = "52";
		public const String Adding_Methods = "53";
		public const String Module = "54";
		public const String Defining_MQTable_Properties = "55";
		public const String Refreshing_MQTables = "56";
		public const String Define_Nickname_Properties = "57";
		public const String Define_Object_Lists = "58";
		public const String Alter_Packages = "59";
		public const String Define_Bind_or_Rebind_Properties_for_the_Package = "60";
		public const String Perform_Quick_Rebinds_of_Multiple_Packages = "61";
		public const String PLSQL_Packages = "62";
		public const String zOS_Deploy_a_Native_SQL_Procedure_Version = "63";
		public const String Redistribute_Data = "64";
		public const String Specify_the_Partitions_in_the_Partition_Group = "65";
		public const String zOS_Define_Bind_or_Rebind_Properties_for_the_Plan = "66";
		public const String zOS_Enable_or_Disable_Connections_for_the_Plan_or_Package = "67";
		public const String zOS_Identify_the_DBRMs_and_Packages_in_the_Plan = "68";
		/// <summary>
		/// Procedure-related topics run 69 to 76, including the zOS_ native SQL procedure topics at
		/// 74 to 76.
		/// </summary>
		public const String Compile_SQL_Procedures = "69";
		public const String Define_Procedure_Properties = "70";
		public const String Define_the_SQL_Body = "71";
		public const String Rebind_Packages_for_Routines = "72";
		public const String Specify_Procedure_Parameters = "73";
		public const String zOS_Activate_a_Native_SQL_Procedure_Version = "74";
		public const String zOS_Define_Build_Options_SQL_procs = "75";
		public const String zOS_Regenerate_Native_SQL_Procedure_Versions = "76";
		public const String Create_or_Alter_Row_Types = "77";
		public const String Real_Time_Stats_Advisor_for_DB2_for_ZOS_Report = "78";
		public const String Defining_Schema_Properties = "79";
		public const String Audit_Policies = "80";
		public const String Edit_Object_Privileges = "81";
		public const String Editing_Object_Privileges_for_Users_and_Groups = "82";
		public const String Security_labels = "83";
		public const String Trusted_Context = "84";
		public const String Defining_Sequence_Properties = "85";
		public const String Apply_Histogram_Templates = "86";
		public const String Create_or_Alter_Services_Classes = "87";
		public const String Analyze_Table_or_IX_Compression = "88";
		public const String Calculate_Space_DB2_LUW = "89";
		public const String Space_Exceptions_for_DB2_for_LUW_Report = "90";
		public const String Define_Storage_Group_Properties = "91";
		public const String Defining_Structured_Datatype_Properties = "92";
		public const String Setting_Attributes = "93";
		public const String zOS_Subsystem = "94";
		public const String zOS_Defining_Synonym_Properties = "95";
		/// <summary>
		/// From 96 the IDs cover table options and partitions, and from 120 tablespace and
		/// container topics.
		/// </summary>
		public const String Adding_Datalink_Options = "96";
		public const String Analyze_Table_Partitions = "97";
		public const String ATTACH_Attach_or_Detach_Data_Partitions = "98";
		public const String Define_Data_Partitions = "99";
		public const String Define_the_Clustering_Range = "100";
		public const String Defining_Table_Columns = "101";
		public const String Defining_Table_Dimensions = "102";
		public const String Defining_Table_Properties = "103";
		public const String Edit_Catalog_Statistics_for_Tables = "104";
		public const String EXP_Define_Object_Specific_Options = "105";
		public const String EXP_Specify_General_Command_Options = "106";
		public const String Generate_Test_Data = "107";
		public const String IMP_Define_General_Command_Options = "108";
		public const String IMP_Define_object_specific_options = "109";
		public const String IndexExtension = "110";
		public const String INTEGRITY_Define_Object_Specific_Options = "111";
		public const String LOAD_Define_Object_Specific_Options = "112";
		public const String LOAD_Specify_General_Command_Options = "113";
		public const String RG_Define_Object_Specific_Options_Tables = "114";
		public const String RNST_Define_Object_Specific_Options = "115";
		public const String RNST_Specify_General_Command_Options = "116";
		public const String TRUNCATE_Define_General_Command_Options = "117";
		public const String zOS_Defining_Table_Partitions = "118";
		public const String zOS_LOAD_Load_Tables_or_Tablespaces = "119";
		public const String Alter_a_Container_Size = "120";
		public const String Defining_Tablespace_Properties = "121";
		public const String Estimate_Average_Row_Length = "122";
		public const String Estimate_Required_Space = "123";
		public const String Lower_High_Water_Mark = "124";
		public const String Rebalance_Containers = "125";
		public const String Reduce_Containers = "126";
		public const String Specifying_Tablespace_Containers = "127";
		public const String View_Current_Space_Usage_DB2_LUW = "128";
		public const String View_Current_Space_Usage_DB2_zOS = "129";
		/// <summary>
		/// IDs 130 to 140 all carry the zOS_ prefix.
		/// </summary>
		public const String zOS_COPY_Copy_Tablespaces = "130";
		public const String zOS_COPY_Define_Copy_Options = "131";
		public const String zOS_Defining_Tablespace_Storage = "132";
		public const String zOS_QU_CheckData_Tablespaces = "133";
		public const String zOS_QU_Quiesce_Tablespaces = "134";
		public const String zOS_RCVR_Define_Recover_Options = "135";
		public const String zOS_RCVR_Recover_Tablespaces_and_Indexes = "136";
		public const String zOS_RG_Define_Object_Specific_Options = "137";
		public const String zOS_RG_Specify_General_Command_Options = "138";
		public const String zOS_RNST_Define_Object_Specific_Options = "139";
		public const String zOS_RNST_Specify_General_Command_Options = "140";
		public const String Threads_Cancel_DB2_zOS = "141";
		public const String zOS_Threads = "142";
		public const String Create_or_Alter_Activity_Thresholds = "143";
		public const String Defining_the_Trigger_Body = "144";
		public const String Defining_Trigger_Properties = "145";
		public const String Set_Impact_Priority_for_Utilities = "146";
		public const String Utilities = "147";
		public const String Defining_View_Properties = "148";
		public const String RNST_Collect_Statistics_on_Views = "149";
		public const String Create_or_Alter_Work_Action_Sets = "150";
		public const String Define_Work_Actions = "151";
		public const String Create_or_Alter_Work_Class_Sets = "152";
		public const String Create_or_Alter_Workloads = "153";
		public const String Identify_Connection_Attributes = "154";
		public const String Advanced_ALTER_Feature = "155";
		public const String Execute_SQL_Script_Jobs_on_Remote_DB2_for_LUW_Servers = "156";
		public const String Execute_SQL_Script_Jobs_on_Remote_z_OS_Systems = "157";
		public const String Extract_DDL = "158";
		public const String Rebuild_Indexes_Triggers_Views = "159";
		public const String SQL_tab = "160";
		public const String Transfer_Ownership_of_Objects = "161";
		public const String Volume = "162";
		/// <summary>
		/// Each ID must keep matching its topic in the help file, so renumbering an existing
		/// constant would send compiled callers to a different page.
		/// </summary>
		public const String RowPermission = "163";
		public const String Mask = "164";
		public const String Usage_list = "165";
		public const String Table_Periods = "166";
		/// <summary>
		/// Declared after 166 but holding 32, the number skipped between
		/// Defining_Distinct_Type_Properties and Define_Event_Filters.
		/// </summary>
		public const String Variable = "32";

		/// <summary>
		/// New topics go at the end with a fresh number, leaving every earlier value unchanged.
		/// </summary>
		public const String zOS_Repair_Utility = "167";
		public const String zOS_Table_HashKey = "168";

		/// <summary>
		/// Lowercase string and String name the same System.String type, so the mixed spelling
		/// changes nothing.
		/// </summary>
		public const string WLM_Statistics = "169";
		public const String Admin_Move_Table = "170";
		public const String Admin_Move_Table_Util = "171";

		public const String zOS_Dynamic_Statement_Cache = "172";

		public const string Global_Temporary_Table = "173";
		public const string Clone_Table = "174";

		public const String Space_History = "178";

		public const String Rotate_Partition = "179";

		public const String Install_zOS_Components = "180";

		public const String Define_Function_Authorization = "181";
		public const String Define_Function_State_Variables = "181";

		#endregion

		/// <summary>
		/// Outside the region and in a separate thousands range, so these two values cannot collide
		/// with the sequential IDs above.
		/// </summary>
		public const String Purescale_Members = "1000";
		public const String Check_Index_Util = "1001";
	}
}
