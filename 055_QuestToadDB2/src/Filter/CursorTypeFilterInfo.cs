using System;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Filter for cursor types
    /// </summary>
    [Serializable]
    public sealed class CursorTypeFilterInfo : DB2SqlFilterInfo
    {
		/// <summary>
		/// Constructor
		/// </summary>
		public CursorTypeFilterInfo() { }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="copy">The filter to copy</param>
		public CursorTypeFilterInfo(CursorTypeFilterInfo copy)
			: base(copy)
		{
			// Each criterion object is cloned so that editing the copy never changes the source
			// filter.
			typeschema = (StringFilterInfo)(copy.typeschema.Clone());
			sourceschema = (StringFilterInfo)(copy.sourceschema.Clone());
			sourcename = (StringFilterInfo)(copy.sourcename.Clone());
			length = (NumberFilterInfo)(copy.length.Clone());
			remarks = (StringFilterInfo)(copy.remarks.Clone());
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="sinfo">Serialization info.</param>
		/// <param name="sc">Streaming context</param>
		public CursorTypeFilterInfo(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc)
		{
			// Values are restored by ModuleSettings.CustomDeserializer; until then the field
			// initializers supply the defaults.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

	#region Column Properties

	/// <summary>
	/// Schema name
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Schema")]
	[SqlFilterColumn("TYPESCHEMA", "LOWER(TYPESCHEMA)")]
	[PropertyOrder(1)]
	public StringFilterInfo Typeschema
	{
		// PropertyOrder 1 to 5 sets the display order of these criteria within the Additional
		// Fields category.
		get { return typeschema; }
	}

	/// <summary>
	/// Source schema name
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Source Schema")]
	[SqlFilterColumn("SOURCESCHEMA", "LOWER(SOURCESCHEMA)")]
	[PropertyOrder(2)]
	public StringFilterInfo Sourceschema
	{
		get { return sourceschema; }
	}

	/// <summary>
	/// Source name
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Source Name")]
	[SqlFilterColumn("SOURCENAME", "LOWER(SOURCENAME)")]
	[PropertyOrder(3)]
	public StringFilterInfo Sourcename
	{
		get { return sourcename; }
	}

	/// <summary>
	/// Length of type
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Length")]
	[SqlFilterColumn("LENGTH")]
	[PropertyOrder(4)]
	public NumberFilterInfo Length
	{
		// LENGTH is numeric, so only one column expression is given, with no LOWER variant for
		// case-insensitive matching.
		get { return length; }
	}

	/// <summary>
	/// Remarks
	/// </summary>
	[GlobalizedCategory("Additional Fields")]
	[GlobalizedName("Remarks")]
	[SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
	[PropertyOrder(5)]
	public StringFilterInfo Remarks
	{
		get { return remarks; }
	}
	
    #endregion

	/// <summary>
	/// Get column name
	/// </summary>
	/// <returns>String containing the name of the column used in the query</returns>
	protected override string GetColumnName()
	{
	    // The type name column is lowered when matching is case-insensitive, in line with the
	    // LOWER expressions on the string criteria.
	    if (CaseSensitive)
		return "TypeName";
	    return "LOWER(TypeName)";
	}

	/// <summary>
	/// Clone
	/// </summary>
	/// <returns>Returns a copy of the current object.</returns>
	override public object Clone()
	{
	  // Any field added later must be copied in the copy constructor, because Clone depends on it.
	  return new CursorTypeFilterInfo(this);
	}

	/// <summary>
	/// Get hash code
	/// </summary>
	/// <returns>Hash code</returns>
	override public int GetHashCode()
	{
	    // The hash comes only from the base, which stays valid because objects equal here are also
	    // equal in the base.
	    return base.GetHashCode();
	}

	/// <summary>
	/// Equals
	/// </summary>
	/// <param name="obj">Object to compare to</param>
	/// <returns>True if the objects are considered equal</returns>
	public override bool Equals(object obj)
	{
	    if (!base.Equals(obj))
		return false;
	    CursorTypeFilterInfo objF = obj as CursorTypeFilterInfo;
	    if (objF == null)
		return false;
	    // This list must cover every field; one left out means two filters differing only in it
	    // compare as equal.
	    return (typeschema.Equals(objF.typeschema)
		    && sourceschema.Equals(objF.sourceschema)
		    && sourcename.Equals(objF.sourcename)
		    && length.Equals(objF.length)
		    && remarks.Equals(objF.remarks));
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

#region Private Variables
	private readonly StringFilterInfo typeschema = new StringFilterInfo();
	private readonly StringFilterInfo sourceschema = new StringFilterInfo();
	private readonly StringFilterInfo sourcename = new StringFilterInfo();
	private readonly NumberFilterInfo length = new NumberFilterInfo();
	private readonly StringFilterInfo remarks = new StringFilterInfo();
#endregion
    }
}
