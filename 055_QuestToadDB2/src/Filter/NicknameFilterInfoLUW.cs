/*
 * Describes a serializable filter that adds one string criterion, bound to T.TABSCHEMA, to the
 * base DB2 filter, using t.TabName as the name column. Copy construction, Clone and Equals each
 * cover the tabschema field, and ModuleSettings handles serialization both ways.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;


namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class NicknameFilterInfoLUW : DB2SqlFilterInfo
	{
		[GlobalizedName("Schema")]
		[SqlFilterColumn("T.TABSCHEMA", "LOWER(T.TABSCHEMA)")]
		[PropertyOrder(1)]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Tabschema
		{
			get { return tabschema; }
		}

		/// <summary>
		/// Wraps the name in LOWER when CaseSensitive is false, matching the second column form in
		/// the Tabschema attribute.
		/// </summary>
		protected override string GetColumnName()
		{
			if (CaseSensitive)
				return "t.TabName";
			else
				return "LOWER(t.TabName)";
		}

		#region Data Members

		private readonly StringFilterInfo tabschema = new StringFilterInfo();
		#endregion

		#region Constructors

		public NicknameFilterInfoLUW()
		{
		}

		public NicknameFilterInfoLUW(NicknameFilterInfoLUW copy)
			: base(copy)
		{
			// Clones the sub-filter instead of sharing the reference.
			this.tabschema = (StringFilterInfo)copy.tabschema.Clone();
		}

		public NicknameFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		#endregion

		#region FilterInfo

		public override object Clone()
		{
			return new NicknameFilterInfoLUW(this);
		}

		public override int GetHashCode()
		{
			// Base-only hashing is consistent with Equals, which first requires base equality.
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			NicknameFilterInfoLUW other = obj as NicknameFilterInfoLUW;

			if (other == null)
				return false;

			return tabschema.Equals(other.tabschema);
		}

		#endregion
		#region Custom Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}

		#endregion

	}
}
