namespace Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums
{
	using Quest.Toad.GlobalizedProperties;

	/// <summary>
	/// Attribute's types
	/// </summary>
	public enum EnumObjectTypeAttributeType
	{
		/// <summary>
		/// Oracle built-in type.
		/// </summary>
		[GlobalizedName("Oracle Built-in Type")]
		OracleBuiltInDatatype,

		/// <summary>
		/// REF
		/// </summary>
		[GlobalizedName("REF")]
		Ref,

		/// <summary>
		/// Nested object
		/// </summary>
		[GlobalizedName("Nested Object")]
		NestedObject

	}

	/// <summary>
	/// Function's type: Procedure or Function
	/// </summary>
	public enum EnumProcedureOrFunction
	{
		/// <summary>
		/// Procedure.
		/// </summary>
		[GlobalizedName("Procedure")]
		Procedure,

		/// <summary>
		/// Function.
		/// </summary>
		[GlobalizedName("Function")]
		Function,

		/// <summary>
		/// Map Function.
		/// </summary>
		[GlobalizedName("Map Function")]
		MapFunction,

		/// <summary>
		/// Order Function.
		/// </summary>
		[GlobalizedName("Order Function")]
		OrderFunction
	}

	/// <summary>
	/// Parameter's mode: IN, OUT or IN OUT
	/// </summary>
	public enum EnumParameterMode
	{
		/// <summary>
		/// Mode IN.
		/// </summary>
		[GlobalizedName("In")]
		In,

		/// <summary>
		/// Mode OUT.
		/// </summary>
		[GlobalizedName("Out")]
		Out,

		/// <summary>
		/// Mode IN OUT.
		/// </summary>
		[GlobalizedName("In Out")]
		InOut
	}

	/// <summary>
	/// Method or type auto generation choice.
	/// </summary>
	public enum EnumMethodOrType
	{
		/// <summary>
		/// Method.
		/// </summary>
		[GlobalizedName("Method")]
		Method,

		/// <summary>
		/// Type.
		/// </summary>
		[GlobalizedName("Type")]
		Type
	}
}
