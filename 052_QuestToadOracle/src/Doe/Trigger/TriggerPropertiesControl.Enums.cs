namespace Quest.Toad.Oracle.Doe.Trigger
{
	using Quest.Toad.GlobalizedProperties;


	/// <summary>
	/// Enum contains all trigger "for each" clause options
	/// </summary>
	public enum TriggerForEachEnum
	{
		/// <summary>
		/// Trigger executes when row is inserted, deleted or updated.
		/// </summary>
		[GlobalizedName("Row")]
		Row,

		/// <summary>
		/// Trigger executes when insert, delete or update operator is performed.
		/// </summary>
		[GlobalizedName("Statement")]
		Statement,
		Empty
	}

	/// <summary>
	/// Enum contains all trigger "event" options for DDL clause
	/// </summary>
	public enum TriggerOnEventEnum
	{
		/// <summary>
		/// Database events.
		/// </summary>
		[GlobalizedName("Database")]
		Database,

		/// <summary>
		/// DDL operator events.
		/// </summary>
		[GlobalizedName("DDL")]
		DDL,
		Empty
	}

	/// <summary>
	/// Enum contains all trigger "on" clause options
	/// </summary>
	public enum TriggerOnEnum
	{
		/// <summary>
		/// Table or MaterializedView
		/// </summary>
		[GlobalizedName("Table")]
		Table,

		/// <summary>
		/// View
		/// </summary>
		[GlobalizedName("View")]
		View,

		/// <summary>
		/// NestedTable of View
		/// </summary>
		[GlobalizedName("NestedTableOfView")]
		NestedTableOfView,

		/// <summary>
		/// Database
		/// </summary>
		[GlobalizedName("Database")]
		Database,

		/// <summary>
		/// Schema
		/// </summary>
		[GlobalizedName("Schema")]
		Schema,
		Empty
	}

	/// <summary>
	/// Enum contains all trigger "when" clause option
	/// </summary>
	public enum TriggerWhenEnum
	{
		/// <summary>
		/// Before operator execution
		/// </summary>
		[GlobalizedName("Before")]
		Before,

		/// <summary>
		/// After operator execution
		/// </summary>
		[GlobalizedName("After")]
		After
	}

	/// <summary>
	/// Enum contains all trigger action type options
	/// </summary>
	public enum TriggerActionTypeEnum
	{
		/// <summary>
		/// Defines PL/SQL statements as trigger body.
		/// </summary>
		[GlobalizedName("PL/SQL")]
		PlSql,

		/// <summary>
		/// Clause CALL, must contain the name of a procedure that is coded in a language other than PL/SQL, such as C or Java.
		/// </summary>
		[GlobalizedName("Call")]
		Call
	}
}
