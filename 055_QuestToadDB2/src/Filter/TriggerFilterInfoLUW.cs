/*
 * Extends the name filter of DB2SqlFilterInfo with trigger criteria: trigger schema, table schema,
 * table name, remarks, trigger time and event. Each criterion is tagged with its SQL column, and
 * each flag value is tagged with its SQL literal. PropertyOrder sets the display order, which
 * differs from the declaration order. The trigger name column comes from GetColumnName and is
 * lowercased unless CaseSensitive is set. Copies clone the string sub-filters, and Equals adds
 * these criteria to the base comparison.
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
	public sealed class TriggerFilterInfoLUW : DB2SqlFilterInfo
	{
		#region Types
		/// <summary>
		/// Delete, Insert and Update are single bits 1, 2 and 4, so Delete | Update is 5. Any is 0
		/// and carries no literal.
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
		/// Here After is 1 and Before is 2, the reverse of TriggerFilterInfo's TrigtimeEnum, and
		/// Instead adds bit 4 with literal 'I'.
		/// </summary>
		[Serializable, Flags]
		public enum TrigtimeEnum
		{
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("After")]
            [SqlLiteral("'A'")]
            After = 1,
            [GlobalizedName("Before")]
            [SqlLiteral("'B'")]
            Before = 2,
            [GlobalizedName("Instead")]
            [SqlLiteral("'I'")]
            Instead = 4,
		}
		#endregion Types

		#region Filter Controls
		/// <summary>
		/// Shown first. The second column expression is the LOWER form used alongside the raw one.
		/// </summary>
		private readonly StringFilterInfo trigschema = new StringFilterInfo();
		[GlobalizedName("Schema")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TRIGSCHEMA", "LOWER(TRIGSCHEMA)")]
		[PropertyOrder(1)]
		public StringFilterInfo Trigschema
		{
			get { return trigschema; }
		}

		private readonly StringFilterInfo tabschema = new StringFilterInfo();
		[GlobalizedName("Table Schema")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TABSCHEMA", "LOWER(TABSCHEMA)")]
		[PropertyOrder(2)]
		public StringFilterInfo Tabschema
		{
			get { return tabschema; }
		}

		private readonly StringFilterInfo tabname = new StringFilterInfo();
		[GlobalizedName("Table Name")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TABNAME", "LOWER(TABNAME)")]
		[PropertyOrder(3)]
		public StringFilterInfo Tabname
		{
			get { return tabname; }
		}

		/// <summary>
		/// Shown fifth, after Remarks, although it is declared before it.
		/// </summary>
		private TrigtimeEnum trigtime;
		[GlobalizedName("Trigger Time")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TRIGTIME")]
		[PropertyOrder(5)]
		public TrigtimeEnum Trigtime
		{
			get { return trigtime; }
			set { trigtime = value; }
		}

		private TrigeventEnum trigevent;
		[GlobalizedName("Event")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TRIGEVENT")]
		[PropertyOrder(6)]
		public TrigeventEnum Trigevent
		{
			get { return trigevent; }
			set { trigevent = value; }
		}

		/// <summary>
		/// Order 4 places it between Tabname and Trigtime in the display.
		/// </summary>
		private readonly StringFilterInfo remarks = new StringFilterInfo();
		[GlobalizedName("Remarks")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
		[PropertyOrder(4)]
		public StringFilterInfo Remarks
		{
			get { return remarks; }
		}
		#endregion Filter Controls

		/// <summary>
		/// Uses the trigname column, wrapped in LOWER unless CaseSensitive is set.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "trigname " : "LOWER(trigname )";
		}

		#region Constructors
		public TriggerFilterInfoLUW()
		{
		}

		/// <summary>
		/// Copies the base criteria, then clones each StringFilterInfo. The enum fields are copied
		/// by value.
		/// </summary>
		public TriggerFilterInfoLUW(TriggerFilterInfoLUW copy)
			: base(copy)
		{
			trigschema = (StringFilterInfo)copy.trigschema.Clone();
			tabschema = (StringFilterInfo)copy.tabschema.Clone();
			tabname = (StringFilterInfo)copy.tabname.Clone();
			trigtime = copy.trigtime;
			trigevent = copy.trigevent;
			remarks = (StringFilterInfo)copy.remarks.Clone();
		}

		/// <summary>
		/// Restores the fields through ModuleSettings.CustomDeserializer.
		/// </summary>
		public TriggerFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new TriggerFilterInfoLUW(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Checks the base criteria first, then the six criteria added here. A null or mismatched
		/// type gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}

			TriggerFilterInfoLUW other = obj as TriggerFilterInfoLUW;
			return other != null &&
				   trigschema.Equals(other.trigschema) &&
				   tabschema.Equals(other.tabschema) &&
				   tabname.Equals(other.tabname) &&
				   trigtime.Equals(other.trigtime) &&
				   trigevent.Equals(other.trigevent) &&
				   remarks.Equals(other.remarks);
		}
		#endregion Constructors
		
		/// <summary>
		/// Writes through ModuleSettings.CustomSerializer, matching the deserialization
		/// constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
