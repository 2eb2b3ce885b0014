using System;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Filter for constraints
    /// </summary>
    [Serializable]
    public sealed class ConstraintFilterInfo : DB2SqlFilterInfo
    {
		/// <summary>
		/// Constructor
		/// </summary>
	public ConstraintFilterInfo()
	{
	}

	/// <summary>
	/// Copy constructor
	/// </summary>
	/// <param name="copy">The filter to copy</param>
	public ConstraintFilterInfo(ConstraintFilterInfo copy)
		: base(copy)
	{
		// Each StringFilterInfo is cloned, not shared, so editing the copy's criteria leaves the
		// source filter unchanged; the enum is a value type and is copied by assignment.
		tableName = (StringFilterInfo)(copy.tableName.Clone());
		tableSchema = (StringFilterInfo)(copy.tableSchema.Clone());
		constraintType = copy.constraintType;
	}

	/// <summary>
	/// Deserialization constructor
	/// </summary>
	/// <param name="sinfo">Serialization info.</param>
	/// <param name="sc">Streaming context</param>
	public ConstraintFilterInfo(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc)
	{
	    // Field values are filled in by ModuleSettings.CustomDeserializer rather than here, so the
	    // field initializers are the only defaults that apply before it runs.
	    ModuleSettings.CustomDeserializer(this, sinfo, sc);
	}

	#region Column Properties
	/// <summary>
	/// Table name
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName("Table Name")]
	[SqlFilterColumn("TABNAME", "LOWER(TABNAME)")]
	public StringFilterInfo TableName
	{
	    get { return tableName; }
	}

	/// <summary>
	/// Table schema
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName("Table Owner")]
	[SqlFilterColumn("TABOWNER", "LOWER(TABOWNER)")]
	public StringFilterInfo TableSchema
	{
	    get { return tableSchema; }
	}

	/// <summary>
	/// Constraint type
	/// </summary>
	[GlobalizedCategory(" Constraint Type")]
	[GlobalizedName("Constraint Type")]
	[SqlFilterColumn("TYPE")]
	public ConstraintFilterInfoLUW.ConstraintTypeEnum ConstraintType
	{
	    get { return constraintType; }
	    set { constraintType = value; }
	}
	#endregion

	/// <summary>
	/// Get column name
	/// </summary>
	/// <returns>String containing the name of the column used in the query</returns>
	override protected string GetColumnName()
	{
	    // The case-insensitive form wraps the column in LOWER so it lines up with the LOWER column
	    // expressions given in the SqlFilterColumn attributes.
	    if (CaseSensitive)
		return "ConstName";
	    return "LOWER(ConstName)";
	}

	/// <summary>
	/// Clone
	/// </summary>
	/// <returns>Returns a copy of the current object.</returns>
	override public object Clone()
	{
	    // Clone goes through the copy constructor, so every field added to this class must also be
	    // copied there or clones will silently lose it.
	    return new ConstraintFilterInfo(this);
	}

	/// <summary>
	/// Equals
	/// </summary>
	/// <param name="obj">Object to compare to</param>
	/// <returns>True if the objects are considered equal</returns>
	override public bool Equals(object obj)
	{
	    // Base fields are compared first; an object of another type fails the cast below and is
	    // reported as not equal.
	    if (!base.Equals(obj))
		return false;
	    ConstraintFilterInfo objF = obj as ConstraintFilterInfo;
	    if (objF == null)
		return false;

	    // Any field added to the class must be added here too, or two filters differing only in
	    // that field will compare as equal.
	    return (tableName.Equals(objF.tableName)
		    && tableSchema.Equals(objF.tableSchema)
		    && constraintType.Equals(objF.constraintType));
	}

	/// <summary>
	/// Get hashcode
	/// </summary>
	/// <returns>Hash code</returns>
	override public int GetHashCode()
	{
	    // The hash is taken from the base only, which stays consistent with Equals because filters
	    // equal here are also equal in the base.
	    return base.GetHashCode();
	}

	/// <summary>
	/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data</param>
	/// <param name="context">The destination for this serialization</param>
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	    // Serialization is handed to ModuleSettings.CustomSerializer, which must stay paired with
	    // the CustomDeserializer call in the deserialization constructor.
	    ModuleSettings.CustomSerializer(this, info, context);
	}

	#region Private Variables
	private readonly StringFilterInfo tableName = new StringFilterInfo();
	private readonly StringFilterInfo tableSchema = new StringFilterInfo();
	/// <summary>
	/// Any (0) is the default, so a new filter places no restriction on constraint type.
	/// </summary>
	private ConstraintFilterInfoLUW.ConstraintTypeEnum constraintType = ConstraintFilterInfoLUW.ConstraintTypeEnum.Any;
  #endregion
    }
}
