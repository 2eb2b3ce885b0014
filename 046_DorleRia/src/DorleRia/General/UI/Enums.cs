/*
 * Defines the UI layer's enumerations for hosts, check-box states, connection kinds, database
 * kinds, compare filters, image indexes, license kinds, styles and wizard modes. Some members are
 * aliases sharing an earlier member's value, and two enums are [Flags] whose values combine
 * bitwise.
 */
using System;

namespace DorleRia.General.UI
{
	public enum ApplicationInd
	{
		Unknown = -1,
		TOAD = 0,
		Console = 1,
		Add_In = 2,
		Plugins = 3,
		/// <summary>
		/// UNDEF and SC share the values of Unknown and Console, so they compare equal, and which
		/// name ToString gives for such a value is not fixed.
		/// </summary>
		UNDEF = Unknown,
		SC = Console,
		ATI_ENTERPRISE = 4
	}

	public enum CheckStateAdv
	{
		NoIcon = 0,
		Unchecked = 1,
		Checked = 2,
		GreyUnchecked = 3,
		GreyChecked = 4,
		Disabled = 5,
		GrayDisabled = 6,
		GreyCheckedDisabled = 7,
		CheckedDisabled = 8,
		/// <summary>
		/// Mixed shares the value 4 with GreyChecked, so the two cannot be told apart at run time.
		/// </summary>
		Mixed = GreyChecked
	}

	public enum ConnectDialogFillStatus
	{
		NotFilled = 0,
		Filled = 1,
		/// <summary>
		/// No member has the value 2; EmptySchema is 3.
		/// </summary>
		EmptySchema = 3
	}

	/// <summary>
	/// Each member is its own bit, so types combine: Snapshot | FullConnect is 3, and None (0)
	/// means no bit is set.
	/// </summary>
	[Flags]
	public enum ConnectType
	{
		None = 0,
		Snapshot = 1,
		FullConnect = 2,
		CatalogConnect = 4,
		RegisteredConnect = 8,
		NoConnection = 16,
		DDLConnect = 32
	}

	public enum DBTypeInd
	{
		Unknown = 0,
		MSSQL = 1,
		Oracle = 2,
		MySQL = 4,
		DB2 = 8
	}

	[Flags]
	public enum FilterOptions
	{
		Identical = 1,
		Different = 2,
		Missing = 4,
		Addition = 8,
		/// <summary>
		/// NoneEqual is 14 = Different | Missing | Addition (2+4+8), every option except Identical;
		/// All is 15, all four bits.
		/// </summary>
		NoneEqual = 14,
		All = 15
	}

	public enum ImageType
	{
		Custom = 0,
		Properties = 1,
		Property = 2,
		Server = 3,
		Packages = 4,
		Package = 5,
		PackageSteps = 6,
		PackageStep = 7,
		PackageTasks = 8,
		PackageTask = 9,
		Connections = 10,
		Connection = 11,
		Variables = 12,
		Variable = 13,
		Users = 14,
		User = 15,
		Roles = 16,
		Role = 17,
		Operators = 18,
		Operator = 19,
		Jobs = 20,
		Job = 21,
		JobSteps = 22,
		JobStep = 23,
		JobSchedules = 24,
		JobSchedule = 25,
		Alerts = 26,
		Alert = 27,
		Configuration = 28,
		LinkedServer = 29,
		RemoteServer = 30,
		MemberOf = 31,
		DB = 32,
		Added = 33,
		Modified = 34,
		Deleted = 35,
		Filter = 36
	}

	/// <summary>
	/// Values 1 to 31 match the same-named ImageType members; only 0 is named differently
	/// (ClosedFolder against Custom), and ImageType goes on to 36.
	/// </summary>
	public enum ImageTypeObj
	{
		ClosedFolder = 0,
		Properties = 1,
		Property = 2,
		Server = 3,
		Packages = 4,
		Package = 5,
		PackageSteps = 6,
		PackageStep = 7,
		PackageTasks = 8,
		PackageTask = 9,
		Connections = 10,
		Connection = 11,
		Variables = 12,
		Variable = 13,
		Users = 14,
		User = 15,
		Roles = 16,
		Role = 17,
		Operators = 18,
		Operator = 19,
		Jobs = 20,
		Job = 21,
		JobSteps = 22,
		JobStep = 23,
		JobSchedules = 24,
		JobSchedule = 25,
		Alerts = 26,
		Alert = 27,
		Configuration = 28,
		LinkedServer = 29,
		RemoteServer = 30,
		MemberOf = 31
	}

	public enum ImageTypeTool
	{
		Save = 0,
		Open = 1,
		Compare = 2,
		Refresh = 3,
		Filter = 4,
		Synchronize = 5,
		Application = 6,
		Properties = 7,
		Print = 8,
		ToRight = 9,
		ToLeft = 10,
		Different = 11,
		Idential = 12,
		Missing = 13
	}

	public enum LicType
	{
		Release = 0,
		Beta = 1,
		Trial = 2
	}

	public enum LookAndFeelExStyle
	{
		Style3D = 0,
		Flat = 1,
		UltraFlat = 2,
		XP = 3,
		Office2003 = 4,
		MixedXP = 5
	}

	public enum MigrationModeInd
	{
		None = 0,
		Entry = 1,
		MigrateObjectLists = 2,
		MigrateObjects = 3,
		OpenProject = 4,
		CompareObjectLists = 5,
		CompareObjects = 6,
		CompareDDLToLiveObjects = 7,
		/// <summary>Extract the DDL of objects (the wizard opened on its own, with no mode set).</summary>
		ReverseEngineering = 8,
		/// <summary>The mode the compare and migration wrappers start the wizard in: they open a saved project.</summary>
		DB2ToSQL = OpenProject,
		// The names the desktop program's entries use for the modes above.
		NotSet = None,
		Migration = Entry,
		ObjectList = MigrateObjectLists,
		ObjectListComparing = CompareObjectLists,
		Tool = MigrateObjects,
		ToolComparing = CompareObjects,
		DDLComparing = CompareDDLToLiveObjects
	}

	public enum ProcessingModeInd
	{
		/// <summary>
		/// Numbering starts at 1, so default(ProcessingModeInd), which is 0, matches no named
		/// member.
		/// </summary>
		WaitingUser = 1,
		Processing = 2,
		Finished = 3,
		Refreshing = 4,
		Executing = 5
	}
}
