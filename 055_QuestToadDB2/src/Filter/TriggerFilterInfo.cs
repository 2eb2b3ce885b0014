/*
 * Extends the name filter of DB2SqlFilterInfo with trigger criteria: schema, owner, creator,
 * remarks, timing, event and granularity. Each criterion is tagged with the SQL column it applies
 * to. Each value of the flag enums is tagged with the SQL literal it stands for. The trigger name
 * column comes from GetColumnName and is lowercased unless CaseSensitive is set. Copies clone the
 * string sub-filters, and Equals adds these criteria to the base comparison.
 */
using System;
using Quest.Toad.DB2.GlobalizedProperties;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{	
	[Serializable]
	public sealed class TriggerFilterInfo : DB2SqlFilterInfo
	{
		#region Types
		/// <summary>
		/// Any is 0 and sets no bit, while Row and Statement are separate bits, so both can be held
		/// together as 3.
		/// </summary>
		[Serializable, Flags]
		public enum GranularityEnum
		{
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Row")]
            [SqlLiteral("'R'")]
            Row = 1,
            [GlobalizedName("Statement")]
            [SqlLiteral("'S'")]
            Statement = 2,
		}

		/// <summary>
		/// Delete, Insert and Update are single bits 1, 2 and 4, so Insert | Update is 6. Any is 0
		/// and has no literal.
		/// </summary>
		[Serializable, Flags]
		public enum TrigeventEnum
		{
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Delete")]
            [SqlLiteral("'D'")]
            Delete = 1,
            [GlobalizedName("Insert")]
            [SqlLiteral("'I'")]
            Insert = 2,
            [GlobalizedName("Update")]
            [SqlLiteral("'U'")]
            Update = 4,
		}

		/// <summary>
		/// Before and After are bits 1 and 2, and Any is 0 with no literal.
		/// </summary>
		[Serializable, Flags]
		public enum TrigtimeEnum
		{
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Before")]
            [SqlLiteral("'B'")]
            Before = 1,
            [GlobalizedName("After")]
            [SqlLiteral("'A'")]
            After = 2,
		}
		#endregion Types

		#region Filter Controls
		/// <summary>
		/// Each string criterion names the raw column and a LOWER form of it, as GetColumnName does
		/// for the name column.
		/// </summary>
		private readonly StringFilterInfo schema = new StringFilterInfo();
		[GlobalizedName("Schema")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("SCHEMA", "LOWER(SCHEMA)")]
		public StringFilterInfo Schema
		{
			get { return schema; }
		}

		private readonly StringFilterInfo owner = new StringFilterInfo();
		[GlobalizedName("Owner")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("OWNER", "LOWER(OWNER)")]
		public StringFilterInfo Owner
		{
			get { return owner; }
		}

		private readonly StringFilterInfo createdby = new StringFilterInfo();
		[GlobalizedName("Created By")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
		public StringFilterInfo Createdby
		{
			get { return createdby; }
		}

		/// <summary>
		/// Enum criteria name only the raw column; their values carry SQL literals instead.
		/// </summary>
		private TrigtimeEnum trigtime;
		[GlobalizedName("Trigger Time")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TRIGTIME")]
		public TrigtimeEnum Trigtime
		{
			get { return trigtime; }
			set { trigtime = value; }
		}

		private TrigeventEnum trigevent;
		[GlobalizedName("Trigger Event")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TRIGEVENT")]
		public TrigeventEnum Trigevent
		{
			get { return trigevent; }
			set { trigevent = value; }
		}

		private GranularityEnum granularity;
		[GlobalizedName("Granularity")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("GRANULARITY")]
		public GranularityEnum Granularity
		{
			get { return granularity; }
			set { granularity = value; }
		}

		private readonly StringFilterInfo remarks = new StringFilterInfo();
		[GlobalizedName("Remarks")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
		public StringFilterInfo Remarks
		{
			get { return remarks; }
		}
		#endregion Filter Controls

		/// <summary>
		/// Uses "name" when CaseSensitive is set and "LOWER(name)" otherwise.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "name" : "LOWER(name)";
		}

		#region Constructors
		public TriggerFilterInfo()
		{
		}

		/// <summary>
		/// Copies the base criteria first, then clones each StringFilterInfo so the copy is
		/// independent. The enum fields are copied by value.
		/// </summary>
		public TriggerFilterInfo(TriggerFilterInfo copy)
			: base(copy)
		{
			schema = (StringFilterInfo)copy.schema.Clone();
			owner = (StringFilterInfo)copy.owner.Clone();
			createdby = (StringFilterInfo)copy.createdby.Clone();
			trigtime = copy.trigtime;
			trigevent = copy.trigevent;
			granularity = copy.granularity;
			remarks = (StringFilterInfo)copy.remarks.Clone();
		}

		/// <summary>
		/// Restores the fields through ModuleSettings.CustomDeserializer.
		/// </summary>
		public TriggerFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new TriggerFilterInfo(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Checks the base criteria first, then every criterion this class adds. A null or
		/// non-trigger object gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			TriggerFilterInfo other = obj as TriggerFilterInfo;
			return other != null &&
				   schema.Equals(other.schema) &&
				   owner.Equals(other.owner) &&
				   createdby.Equals(other.createdby) && 
				   trigtime.Equals(other.trigtime) &&
				   trigevent.Equals(other.trigevent) &&
				   granularity.Equals(other.granularity) && 
				   remarks.Equals(other.remarks);
		}
		#endregion Constructors
	}
}
