using System;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// This class defines every help topic within the help file of the plug-in.  The help
	/// files are organized as follows: TSXXX.chm, where XXX represents the plug-in.
	/// </summary>
	static public class Ts340Chm
	{
		/// <summary>
		/// IDs here belong to TS340.chm and start at 200, so they stay clear of the 1 to 181 and
		/// 1000-band IDs in Ts90Chm. They must still be passed with this file name, not TS90.chm.
		/// </summary>
		public const String FileName = "TS340.chm";
		#region - Constants found in the TS340.chnm file -

		public const String DC_ComparisonDefault_Opt = "200";			// ComparisonDefaultOptions dialog
		/// <summary>
		/// This is declared before 201 to 203 although its value is 204. Lookups go by value, so
		/// declaration order carries no meaning.
		/// </summary>
		public const String SCH_Snapshot = "204";				// DB2 Schema Compare Form 
		public const String DC_Welcome = "201";				// Welcome page
		public const String DC_ViewResults = "202";			// Summary Page of the comparison results
		public const String DC_General_Opt = "203";			// Options dialog
		public const String SCH_Welcome = "205";				// Welcome page
		public const String SCH_ViewResults = "206";			// 	Search/Filter page
		public const String DC_Create_DataComp = "217";	// Create Data comparison project
		public const String DC_Sync_wizard = "218";		// Details of the result of the data comparison in the wizard
		public const String SCH_Sync_wizard = "219";
		public const String SCH_New_Compare = "220";		// Create Schema Comparison Project
		public const String SCH_Messages = "221";		// messages notifying the user to include a missing file or other notifications
		public const String SCH_DB2_compare_opt = "222";	// DB2 compare options in editable grid 
		public const String ObC_Create = "227";				// Object Migration, Create
		public const String OBC_Customize = "228";			// Object Migration, Customize
		public const String OBC_ReviewObjects_for_comparison="229";		// Object Migration, filter 
		public const String OBC_TranformRules = "230";		// Object Migration, transform
		public const String OBC_ExecutionOpt = "231";		// Object Migration, execution options
		public const String OBC_MonitorProcess = "232";		// Object Migration, monitor
		public const String OBC_Complete = "233";			// Tranfer Completion Page
		public const String OBC_ReviewResult = "234";     // Tranfer Completion Page
		public const String MIGR_Create = "235";			// MIGR file, Create
		public const String MIGR_Customize = "236";			// MIGR file, Customize
		public const String MIGR_ReviewObjects = "237";		// MIGR file, filter 
		public const String MIGR_ResolveConflicts = "238";	// MIGR file, Resolve Conflicts
		public const String MIGR_ExecutionOpt = "239";		// MIGR file, execution options
		public const String MIGR_MonitorProcess = "240";	// MIGR file, monitor
		public const String MIGR_CompleteMigr = "241";      // Migration complete page
		public const String MIGR_OBC_SaveProject = "243";      // Messages that come up from Migration while saving project
		public const String Compare_DB_DBM = "244";      // Message that comes while comparing DB/DBM configuration parameters
		#endregion
	}
}
