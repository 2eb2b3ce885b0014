using System;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Filter for databases
    /// </summary>
    [Serializable]
    public sealed class DatabaseFilterInfo : DB2SqlFilterInfo
    {
		/// <summary>
		/// Constructor
		/// </summary>
		public DatabaseFilterInfo() { }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="copy">The filter to copy</param>
		public DatabaseFilterInfo(DatabaseFilterInfo copy)
			: base(copy)
		{
			// Each criterion object is cloned so the copy shares nothing mutable with the source;
			// the type enum is copied by value.
			databaseCreator = (StringFilterInfo)(copy.databaseCreator.Clone());
			storageGroup = (StringFilterInfo)(copy.storageGroup.Clone());
			tablespaceBufferpool = (StringFilterInfo)(copy.tablespaceBufferpool.Clone());
			indexBufferpool = (StringFilterInfo)(copy.indexBufferpool.Clone());
			databaseCreatedBy = (StringFilterInfo)(copy.databaseCreatedBy.Clone());
			defaultSBCS_CCSID = (NumberFilterInfo)(copy.defaultSBCS_CCSID.Clone());
			createdTS = (DateTimeFilterInfo)(copy.createdTS.Clone());
			alteredTS = (DateTimeFilterInfo)(copy.alteredTS.Clone());
			type = copy.type;
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="sinfo">Serialization info.</param>
		/// <param name="sc">Streaming context</param>
		public DatabaseFilterInfo(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc)
		{
			// ModuleSettings.CustomDeserializer fills in the fields; until it runs they hold their
			// initializer defaults.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

	#region Column Properties

		/// <summary>
		/// Databasem Creator
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Creator")]
		[SqlFilterColumn("Creator", "LOWER(Creator)")]
		[PropertyOrder(1)]
		public StringFilterInfo DatabaseCreator
		{
		    get { return databaseCreator; }
		}

		/// <summary>
		/// Storage group
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Storage Group")]
		[SqlFilterColumn("STGROUP", "LOWER(STGROUP)")]
		[PropertyOrder(2)]
		public StringFilterInfo StorageGroup
		{
		    get { return storageGroup; }
		}

		/// <summary>
		/// Default tablespace bufferpool
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Bufferpool of the tablespace;")]
		[SqlFilterColumn("BPOOL", "LOWER(BPOOL)")]
		[PropertyOrder(3)]
		public StringFilterInfo BufferPool
		{
		    // The property is named BufferPool but returns tablespaceBufferpool, so the field, not
		    // the property name, is the one to use in the copy constructor and in Equals.
		    get { return tablespaceBufferpool; }
		}

		/// <summary>
		/// Default index tablespace bufferpool
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Bufferpool of the index tablespace")]
		[SqlFilterColumn("INDEXBP", "LOWER(INDEXBP)")]
		[PropertyOrder(4)]
		public StringFilterInfo IndexBufferpool
		{
		    get { return indexBufferpool; }
		}

		/// <summary>
		/// Created by
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Created by")]
		[SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
		[PropertyOrder(5)]
		public StringFilterInfo CreatedBy
		{
		    get { return databaseCreatedBy; }
		}

		/// <summary>
		/// Type
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Type")]
		[SqlFilterColumn("TYPE")]
		[PropertyOrder(6)]
		public TypeEnum TypeT_W
		{
		    // CREATEDTS, ALTEREDTS, SBCS_CCSID and TYPE are not character columns, so no LOWER
		    // variant is given for them.
		    get { return type; }
		    set { type = value; }
		}

		/// <summary>
		/// Default SBCS CCSID of the database
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Default SBCS CCSID")]
		[SqlFilterColumn("SBCS_CCSID")]
		[PropertyOrder(7)]
		public NumberFilterInfo DefaultSBCS_CCSID
		{
		    get { return defaultSBCS_CCSID; }
		}


		/// <summary>
		/// Timestamp when the database was created
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Created")]
		[SqlFilterColumn("CREATEDTS")]
		[PropertyOrder(8)]
		public DateTimeFilterInfo CreatedTS
		{
		    get { return createdTS; }
		}

		/// <summary>
		/// Latest timestamp when the database was altered
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Altered")]
		[SqlFilterColumn("ALTEREDTS")]
		[PropertyOrder(9)]
		public DateTimeFilterInfo AlteredTS
		{
		    get { return alteredTS; }
		}
	#endregion

		#region Enums
		/// <summary>
		/// Databse type
		/// </summary>
		[Serializable, Flags]
		public enum TypeEnum
		{
			/// <summary>
			/// Any
			/// </summary>
			[GlobalizedName("Any")]
			Any = 0,
			/// <summary>
			/// Not work file or TEMP database
			/// </summary>
			[GlobalizedName("Not work file or TEMP database")]
			[SqlLiteral("' '")]
			NotWorkOrTemp = 1 << 0,
			/// <summary>
			/// TEMP database
			/// </summary>
			[GlobalizedName("TEMP database")]
			[SqlLiteral("'T'")]
			Temp = 1 << 1,
			/// <summary>
			/// Work file database
			/// </summary>
			[GlobalizedName("Work file database")]
			[SqlLiteral("'W'")]
			WorkFile = 1 << 2,
		}
	#endregion


	/// <summary>
	/// Get column name
	/// </summary>
	/// <returns>String containing the name of the column used in the query</returns>
	override protected string GetColumnName()
	{
	    // The database name column is lowered when matching is case-insensitive, in line with the
	    // LOWER expressions on the string criteria.
	    if (CaseSensitive)
		return "name";
	    return "LOWER(name)";
	}

	/// <summary>
	/// Clone
	/// </summary>
	/// <returns>Returns a copy of the current object.</returns>
	override public object Clone()
	{
	  // Clone works through the copy constructor, so that constructor has to copy every field.
	  return new DatabaseFilterInfo(this);
	}

	/// <summary>
	/// Get hash code
	/// </summary>
	/// <returns>Hash code</returns>
	override public int GetHashCode()
	{
	    // The hash comes only from the base, which stays consistent with Equals because equality
	    // here requires base equality.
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
	    DatabaseFilterInfo objF = obj as DatabaseFilterInfo;
	    if (objF == null)
		return false;
	    // Every field, including the enum, must be compared here; a field missing from this list
	    // is ignored when filters are compared.
	    return (databaseCreator.Equals(objF.databaseCreator)
		    && storageGroup.Equals(objF.storageGroup)
		    && tablespaceBufferpool.Equals(objF.tablespaceBufferpool)
		    && indexBufferpool.Equals(objF.indexBufferpool)
		    && databaseCreatedBy.Equals(objF.databaseCreatedBy)
		    && defaultSBCS_CCSID.Equals(objF.defaultSBCS_CCSID)
		    && createdTS.Equals(objF.createdTS)
		    && alteredTS.Equals(objF.alteredTS)
		    && type.Equals(objF.type));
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
	private readonly StringFilterInfo databaseCreator = new StringFilterInfo();
	private readonly StringFilterInfo storageGroup = new StringFilterInfo();
	private readonly StringFilterInfo tablespaceBufferpool = new StringFilterInfo();
	private readonly StringFilterInfo indexBufferpool = new StringFilterInfo();
	private readonly StringFilterInfo databaseCreatedBy = new StringFilterInfo();
	private readonly NumberFilterInfo defaultSBCS_CCSID = new NumberFilterInfo();
	private readonly DateTimeFilterInfo createdTS = new DateTimeFilterInfo();
	private readonly DateTimeFilterInfo alteredTS = new DateTimeFilterInfo();
	/// <summary>
	/// Any (0) is the default, so a new filter places no restriction on database type.
	/// </summary>
	private TypeEnum type = TypeEnum.Any;
#endregion

    }
}
