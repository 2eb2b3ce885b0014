using System;
using System.Data;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
/// <summary>
/// Filter for constraints
/// </summary>
    [Serializable]
    public sealed class ConstraintFilterInfoLUW : DB2SqlFilterInfo
    {
	/// <summary>
	/// Constructor
	/// </summary>
	public ConstraintFilterInfoLUW()
	{
	}

	/// <summary>
	/// Copy constructor
	/// </summary>
	/// <param name="copy">The filter to copy</param>
	public ConstraintFilterInfoLUW(ConstraintFilterInfoLUW copy)
		: base(copy)
	{
		// The string criteria are cloned so that the copy and the source never share mutable
		// filter objects; all the enum fields below are copied by value.
		tableName = (StringFilterInfo)(copy.tableName.Clone());
		tableSchema = (StringFilterInfo)(copy.tableSchema.Clone());
		constraintType = copy.constraintType;
		enforced = copy.enforced;
		checkExistingData = copy.checkExistingData;
		enableQueryOpt = copy.enableQueryOpt;
		tableStatus = copy.tableStatus;
		tableFKChecked = copy.tableFKChecked;
		// This list has to stay in step with the fields declared at the bottom and with the
		// comparison in Equals.
		tableCheckChecked = copy.tableCheckChecked;
	}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="sinfo">Serialization info.</param>
		/// <param name="sc">Streaming context</param>
		public ConstraintFilterInfoLUW(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc)
		{
			// Deserialization is delegated to ModuleSettings.CustomDeserializer; the field
			// initializers hold the defaults until it runs.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

  #region Column Properties
	/// <summary>
	/// Constraint type
	/// </summary>
	[GlobalizedCategory(" Constraint Type")]
	[GlobalizedName("Constraint Type")]
	[SqlFilterColumn("C.TYPE")]
	public ConstraintTypeEnum ConstraintType
	{
	    get { return constraintType; }
	    set { constraintType = value; }
	}

	/// <summary>
	/// Table name
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName(" Table Name")]
	[SqlFilterColumn("C.TABNAME", "LOWER(C.TABNAME)")]
	public StringFilterInfo TableName
	{
	    // The table and constraint columns carry a C. prefix, while status and check columns such
	    // as STATUS and CONST_CHECKED do not, so the query these map into must resolve those
	    // unprefixed names.
	    get { return tableName; }
	}

	/// <summary>
	/// Table schema
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName(" Table Schema")]
	[SqlFilterColumn("C.TABSCHEMA", "LOWER(C.TABSCHEMA)")]
	public StringFilterInfo TableSchema
	{
	    get { return tableSchema; }
	}

	/// <summary>
	/// Table status
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName("Table Status")]
	[SqlFilterColumn("STATUS")]
	public TableStatusEnum TableStatus
	{
	    get { return tableStatus; }
	    set { tableStatus = value; }
	}

	/// <summary>
	/// Table FK constraints checked
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName("Table FK Constraints Checked")]
	[SqlFilterColumn("SUBSTR(CONST_CHECKED, 1, 1)")]
	public TableConstCheckedEnum TableFKChecked
	{
	    // The FK flag is character 1 of CONST_CHECKED and the check-constraint flag is character
	    // 2, so each SUBSTR picks a single status letter to test against the TableConstCheckedEnum
	    // literals.
	    get { return tableFKChecked; }
	    set { tableFKChecked = value; }
	}

	/// <summary>
	/// Table check constraints checked
	/// </summary>
	[GlobalizedCategory(" Table")]
	[GlobalizedName("Table Check Constraints Checked")]
	[SqlFilterColumn("SUBSTR(CONST_CHECKED, 2, 1)")]
	public TableConstCheckedEnum TableCheckChecked
	{
	    get { return tableCheckChecked; }
	    set { tableCheckChecked = value; }
	}

	  #region Additional Fields
	/// <summary>
	/// Enforced
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Enforced")]
	[SqlFilterColumn("ENFORCED")]
	public YesNoAnyEnum Enforced
	{
	    get { return enforced; }
	    set { enforced = value; }
	}

	/// <summary>
	/// Check existing data
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Check Existing Data")]
	[SqlFilterColumn("CHECKEXISTINGDATA")]
	public CheckExistingDataEnum CheckExistingData
	{
	    get { return checkExistingData; }
	    set { checkExistingData = value; }
	}

	/// <summary>
	/// Enable query optimization
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Enable Query Optimization")]
	[SqlFilterColumn("ENABLEQUERYOPT")]
	public YesNoAnyEnum EnableQueryOpt
	{
	    get { return enableQueryOpt; }
	    set { enableQueryOpt = value; }
	}
	  #endregion
  #endregion

	/// <summary>
	/// Get column name
	/// </summary>
	/// <returns>String containing the name of the column used in the query</returns>
	override protected string GetColumnName()
	{
	    // Case-insensitive matching lowers the constraint name column, the same way the LOWER
	    // alternatives in the attributes do.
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
	    // Clone relies on the copy constructor, so any new field has to be copied there as well.
	    return new ConstraintFilterInfoLUW(this);
	}

	/// <summary>
	/// Equals
	/// </summary>
	/// <param name="obj">Object to compare to</param>
	/// <returns>True if the objects are considered equal</returns>
	override public bool Equals(object obj)
	{
	    if (!base.Equals(obj))
		return false;
	    ConstraintFilterInfoLUW objF = obj as ConstraintFilterInfoLUW;
	    if (objF == null)
		return false;

	    // Every criterion takes part in equality; if a new field is left out here, filters
	    // differing only in that field count as equal.
	    return (tableName.Equals(objF.tableName)
		    && tableSchema.Equals(objF.tableSchema)
		    && constraintType.Equals(objF.constraintType)
		    && enforced.Equals(objF.enforced)
		    && checkExistingData.Equals(objF.checkExistingData)
		    && enableQueryOpt.Equals(objF.enableQueryOpt)
		    && tableStatus.Equals(objF.tableStatus)
		    && tableFKChecked.Equals(objF.tableFKChecked)
		    && tableCheckChecked.Equals(objF.tableCheckChecked));
	}

	/// <summary>
	/// Get hashcode
	/// </summary>
	/// <returns>Hash code</returns>
	override public int GetHashCode()
	{
	    // Only the base hash is used; this is still consistent with Equals, because equal objects
	    // also satisfy base equality.
	    return base.GetHashCode();
	}

	/// <summary>
	/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data</param>
	/// <param name="context">The destination for this serialization</param>
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	    // Must stay paired with the CustomDeserializer call in the deserialization constructor.
	    ModuleSettings.CustomSerializer(this, info, context);
	}

	#region Enums
	/// <summary>
	/// Table status
	/// </summary>
	[Serializable, Flags]
	public enum TableStatusEnum
	{
	    /// <summary>
	    /// Any
	    /// </summary>
	    [GlobalizedName("Any")]
	    Any = 0,
	    /// <summary>
	    /// Normal
	    /// </summary>
	    [GlobalizedName("Normal")]
	    [SqlLiteral("'N'")]
	    Normal = 1 << 0,
	    /// <summary>
	    /// Check pending
	    /// </summary>
	    [GlobalizedName("Check Pending")]
	    [SqlLiteral("'C'")]
	    CheckPending = 1 << 1,
	    /// <summary>
	    /// Inoperative
	    /// </summary>
	    [GlobalizedName("Inoperative")]
	    [SqlLiteral("'X'")]
	    Inoperative = 1 << 2
	}

	/// <summary>
	/// Constraint type
	/// </summary>
	[Serializable, Flags]
	public enum ConstraintTypeEnum
	{
	    /// <summary>
	    /// Any
	    /// </summary>
	    [GlobalizedName("Any")]
	    Any = 0,
	    /// <summary>
	    /// Primary key
	    /// </summary>
	    [GlobalizedName("Primary Key")]
	    [SqlLiteral("'P'")]
	    PrimaryKey = 1 << 0,
	    /// <summary>
	    /// Unique
	    /// </summary>
	    [GlobalizedName("Unique")]
	    [SqlLiteral("'U'")]
	    Unique = 1 << 1,
	    /// <summary>
	    /// Foreign key
	    /// </summary>
	    [GlobalizedName("Foreign Key")]
	    [SqlLiteral("'F'")]
	    ForeignKey = 1 << 2,
	    /// <summary>
	    /// Check
	    /// </summary>
	    [GlobalizedName("Check")]
	    [SqlLiteral("'K'")]
	    Check = 1 << 3
	}

	/// <summary>
	/// Table FK check constraint status
	/// </summary>
	[Serializable, Flags]
	public enum TableConstCheckedEnum
	{
	    /// <summary>
	    /// Any
	    /// </summary>
	    [GlobalizedName("Any")]
	    Any = 0,
	    /// <summary>
	    /// Checked by system
	    /// </summary>
	    [GlobalizedName("Checked by System")]
	    [SqlLiteral("'Y'")]
	    System = 1 << 0,
	    /// <summary>
	    /// Checked by user
	    /// </summary>
	    [GlobalizedName("Checked by User")]
	    [SqlLiteral("'U'")]
	    User = 1 << 1,
	    /// <summary>
	    /// Check pending - checked by user
	    /// </summary>
	    [GlobalizedName("Check Pending - Checked by User")]
	    [SqlLiteral("'W'")]
	    CheckPendingByUser = 1 << 2,
	    /// <summary>
	    /// Not checked (pending)
	    /// </summary>
	    [GlobalizedName("Not Checked (Pending)")]
	    [SqlLiteral("'N'")]
	    NotChecked = 1 << 3
	}

	/// <summary>
	/// Check existing data
	/// </summary>
	[Serializable, Flags]
	public enum CheckExistingDataEnum
	{
	    /// <summary>
	    /// Any
	    /// </summary>
	    [GlobalizedName("Any")]
	    Any = 0,
	    /// <summary>
	    /// Defer checking of existing data
	    /// </summary>
	    [GlobalizedName("Defer checking of existing data")]
	    [SqlLiteral("'D'")]
	    Defer = 1 << 0,
	    /// <summary>
	    /// Immediately check existing data
	    /// </summary>
	    [GlobalizedName("Immediately check existing data")]
	    [SqlLiteral("'I'")]
	    Immediately = 1 << 1,
	    /// <summary>
	    /// Never check existing data
	    /// </summary>
	    [GlobalizedName("Never check existing data")]
	    [SqlLiteral("'N'")]
	    Never = 1 << 2
	}

	/// <summary>
	/// Yes/No/Any status
	/// </summary>
	public enum YesNoAnyEnum
	{
	    /// <summary>
	    /// Any
	    /// </summary>
	    [GlobalizedName("Any")]
	    Any = 0,
	    /// <summary>
	    /// Yes
	    /// </summary>
	    [GlobalizedName("Yes")]
	    [SqlLiteral("'Y'")]
	    Yes = 1,
	    /// <summary>
	    /// No
	    /// </summary>
	    [GlobalizedName("No")]
	    [SqlLiteral("'N'")]
	    No = 2
	}
	#endregion

	#region Private Variables
	/// <summary>
	/// All criteria start at Any (0) or an empty StringFilterInfo, so a new filter applies no
	/// restriction.
	/// </summary>
	private readonly StringFilterInfo tableName = new StringFilterInfo();
	private readonly StringFilterInfo tableSchema = new StringFilterInfo();
	private ConstraintTypeEnum constraintType = ConstraintTypeEnum.Any;
	private YesNoAnyEnum enforced = YesNoAnyEnum.Any;
	private CheckExistingDataEnum checkExistingData = CheckExistingDataEnum.Any;
	private YesNoAnyEnum enableQueryOpt = YesNoAnyEnum.Any;
	private TableStatusEnum tableStatus = TableStatusEnum.Any;
	private TableConstCheckedEnum tableFKChecked = TableConstCheckedEnum.Any;
	private TableConstCheckedEnum tableCheckChecked = TableConstCheckedEnum.Any;
#endregion
    }
}
