/*
 * Names the result-set columns that the trigger and transform readers look up. The shared Trigger
 * and Transform names sit at the top level, and the type columns sit in a nested class.
 */
namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// Column names of the catalog result sets the trigger and transform lists read
	/// (the names DB2 returns for the SELECT lists in those Trls).
	/// </summary>
	public static class Columns
	{
		/// <summary>
		/// These values are const, so they are copied into calling code at compile time. Changing
		/// one needs the assemblies that use it to be rebuilt.
		/// </summary>
		public const string TriggerName = "TRIGNAME";
		public const string TriggerSchema = "TRIGSCHEMA";
		public const string TriggerAlias = "ALIAS";
		public const string TableName = "TABNAME";
		public const string TableSchema = "TABSCHEMA";
		public const string TrigTime = "TRIGTIME";
		public const string TrigEvent = "TRIGEVENT";
		public const string Granularity = "GRANULARITY";
		public const string Valid = "VALID";
		public const string Secure = "SECURE";
		public const string Qualifier = "QUALIFIER";
		public const string FuncPath = "FUNC_PATH";
		public const string CreateTime = "CREATE_TIME";
		public const string Definer = "DEFINER";
		public const string Remarks = "REMARKS";
		public const string Type = "TYPE";

		/// <summary>
		/// The transform-group names are looked up by the same string keys. Each value must match a
		/// column name in the result set exactly.
		/// </summary>
		public const string TransformGroupName = "GROUPNAME";
		public const string FunctionSchema = "FUNCSCHEMA";
		public const string FunctionName = "FUNCNAME";
		public const string SpecificName = "SPECIFICNAME";
		public const string TransformType = "TRANSFORMTYPE";
		public const string Format = "FORMAT";
		public const string MaximumLength = "MAXLENGTH";
		public const string Origin = "ORIGIN";

		/// <summary>
		/// Nesting the type columns gives them their own scope. Columns.Types.Name can then exist
		/// beside a top-level name without clashing.
		/// </summary>
		public static class Types
		{
			public const string SchemaName = "TYPESCHEMA";
			public const string Name = "TYPENAME";
		}
	}
}
