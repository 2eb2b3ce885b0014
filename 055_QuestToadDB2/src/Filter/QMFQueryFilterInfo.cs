/*
 * Filters QMF query objects by name, with extra owner and object-name string sub-filters.
 * GetColumnName picks name or LOWER(name) by case sensitivity. The copy constructor deep-clones
 * both sub-filters for Clone, Equals adds them to the base comparison, and serialization runs
 * through ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class QMFQueryFilterInfo : DB2SqlFilterInfo
	{
		private readonly StringFilterInfo owner = new StringFilterInfo();

		private readonly StringFilterInfo tbname = new StringFilterInfo();

		[GlobalizedName("Owner")]
		[SqlFilterColumn("OWNER", "LOWER(OWNER)")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(1)]
		public StringFilterInfo Owner => owner;

		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Object Name")]
		[PropertyOrder(4)]
		[SqlFilterColumn("TBNAME", "LOWER(TBNAME)")]
		public StringFilterInfo Tbname => tbname;

		protected override string GetColumnName()
		{
			if (base.CaseSensitive)
			{
				return "name";
			}
			return "LOWER(name)";
		}

		public QMFQueryFilterInfo()
		{
		}

		/// <summary>
		/// Clones both sub-filters so the copy and the source can be edited independently.
		/// </summary>
		public QMFQueryFilterInfo(QMFQueryFilterInfo copy)
			: base((SqlFilterInfo)copy)
		{
			owner = (StringFilterInfo)((FilterInfo)copy.owner).Clone();
			tbname = (StringFilterInfo)((FilterInfo)copy.tbname).Clone();
		}

		public QMFQueryFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new QMFQueryFilterInfo(this);
		}

		/// <summary>
		/// Only base state feeds the hash; owner and tbname are checked in Equals alone.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}
			return obj is QMFQueryFilterInfo other && owner.Equals(other.owner) && tbname.Equals(other.tbname);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
