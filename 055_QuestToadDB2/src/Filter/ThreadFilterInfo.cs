/*
 * Holds the criteria for a command-based thread listing as displayed properties rather than SQL:
 * GetSql returns null, ToString returns an empty string and IncludeTrl returns false.
 * PropertyFilter and TypeFilter use the major version of the attached Connection to decide which
 * fields and Type values are offered. They also hide Location and LUWid against each other. Edits
 * to those two sub-filters are forwarded through threadFilterInfo_PropertiesUpdated so the display
 * can recheck them. Equals compares every criterion but Connection, and Unfiltered compares
 * against a fresh instance.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public class ThreadFilterInfo : FilterInfo
	{
		/// <summary>
		/// Starts with the All criteria, unlike the other command sub-filters, so the fresh
		/// instance that Unfiltered compares against carries All here.
		/// </summary>
		private readonly CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS connectionName = new CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS(CmdStringFilter_ZOS.CmdStringCriteriaType1_ZOS.All);

		/// <summary>
		/// ActivePlus is the default, so Unfiltered can only be true while Type is still
		/// ActivePlus.
		/// </summary>
		private TypeEnum type = TypeEnum.ActivePlus;

		private readonly CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS location = new CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS();

		private readonly CmdStringFilter_ZOS.CmdStringFilterInfo2_ZOS luwid = new CmdStringFilter_ZOS.CmdStringFilterInfo2_ZOS();

		private readonly CmdStringFilter_ZOS.CmdStringFilterInfo3_ZOS rrsurid = new CmdStringFilter_ZOS.CmdStringFilterInfo3_ZOS();

		private readonly NumberFilterInfo limitCount = new NumberFilterInfo();

		/// <summary>
		/// Hidden from display and from XML. TypeFilter and PropertyFilter read its major version,
		/// and Equals leaves it out.
		/// </summary>
		[Browsable(false),XmlIgnore]
		public IConnection Connection { get; set; }

		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Connection name(s)")]
		[PropertyOrder(1)]
		public CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS ConnectionName
		{
			get { return connectionName; } 
		}

		private  ScopeEnum scope;
		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Scope")]
		[PropertyOrder(2)]
		public ScopeEnum Scope
		{
			get { return scope; }
			set { scope = value; }
		}

		/// <summary>
		/// Named in the EnumFilter attribute on Type to decide which values are offered. Any value
		/// passes when Connection has major version 9 or later. Otherwise, including when
		/// Connection is null, Proc and System are dropped: with version 8 the list lacks both.
		/// </summary>
		public bool TypeFilter(TypeEnum threadType)
		{
			if (Connection != null && Connection.Version.Major >= 9)
			{
				return true;
			}

			if ((threadType == TypeEnum.Proc) || (threadType == TypeEnum.System))
				return false;

			return true;
		}
		
		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Type")]
		[PropertyOrder(3)]
		[EnumFilter("TypeFilter")]
		[TypeConverter(typeof(EnumFilteredConverter))]
		public TypeEnum Type
		{
			get { return type; }
			set { type = value; }
		}		

		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Location name(s)")]
		[PropertyOrder(4)]
		public CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS Location
		{
			get
			{
				return location;
			}
		}

		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("LUW ID(s)")]
		[PropertyOrder(5)]
		public CmdStringFilter_ZOS.CmdStringFilterInfo2_ZOS LUWid
		{
			get
			{
				return luwid;
			}
		}

		private YesNoEnum detail;
		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Detail")]
		[PropertyOrder(6)]
		public YesNoEnum Detail
		{
			get { return detail; }
			set { detail = value; }
		}
		
		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("RRSUR ID(s)")]
		[PropertyOrder(7)]
		public CmdStringFilter_ZOS.CmdStringFilterInfo3_ZOS RRSURid
		{
			get
			{
				return rrsurid;
			}
		}

		private LimitEnum limitType;
		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Output line limit")]
		[PropertyOrder(8)]
		[PropertyChange(true)]
		public LimitEnum LimitType
		{
			get { return limitType; }
			set { limitType = value; }
		}

		[GlobalizedCategory("Command Criteria")]
		[GlobalizedName("Line limit count")]
		[PropertyOrder(9)]
		public NumberFilterInfo LimitCount
		{
			get
			{
				return limitCount;
			}
		}
		
		/// <summary>
		/// True when every field that Equals compares matches a newly constructed filter, e.g.
		/// connection names with All criteria and Type ActivePlus.
		/// </summary>
		[Browsable(false)]
		public override bool Unfiltered
		{
			get { return Equals(new ThreadFilterInfo()); }
		}

		public override string GetSql()
		{
			return null;
		}

		public override string ToString()
		{
			return string.Empty;
		}

		public override void FromString(string str)
		{	
		}

		public override bool IncludeTrl(ITrl trl)
		{
			return false;
		}

		/// <summary>
		/// Subscribes to luwid and location, whose text decides in PropertyFilter whether the other
		/// one is shown.
		/// </summary>
		public ThreadFilterInfo()
		{						
			luwid.PropertiesUpdated += threadFilterInfo_PropertiesUpdated;
			location.PropertiesUpdated += threadFilterInfo_PropertiesUpdated;
		}

		/// <summary>
		/// Clones each sub-filter so that editing the copy leaves the original untouched, but
		/// shares the same Connection. The handlers are attached to the copy's own luwid and
		/// location clones.
		/// </summary>
		public ThreadFilterInfo(ThreadFilterInfo copy)
		{
			connectionName = (CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS)copy.connectionName.Clone();	 
			scope = copy.scope;
			type = copy.type;			
			location = (CmdStringFilter_ZOS.CmdStringFilterInfo1_ZOS)copy.location.Clone();			
			luwid = (CmdStringFilter_ZOS.CmdStringFilterInfo2_ZOS)copy.luwid.Clone();
			detail = copy.detail;
			rrsurid = (CmdStringFilter_ZOS.CmdStringFilterInfo3_ZOS)copy.rrsurid.Clone();
			limitType = copy.limitType;
			limitCount = (NumberFilterInfo)copy.limitCount.Clone();
			Connection = copy.Connection;
			luwid.PropertiesUpdated += threadFilterInfo_PropertiesUpdated;
			location.PropertiesUpdated += threadFilterInfo_PropertiesUpdated;
		}

		public override object Clone()
		{
			return new ThreadFilterInfo(this);
		}

		/// <summary>
		/// Fills the object through ModuleSettings.CustomDeserializer, the counterpart of
		/// GetObjectData.
		/// </summary>
		public ThreadFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// A null or non-thread object gives false. Because Connection is not compared, filters
		/// with the same criteria on different connections are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			ThreadFilterInfo other = obj as ThreadFilterInfo;
			return other != null &&
				connectionName.Equals(other.connectionName) &&
				scope.Equals(other.scope) &&
				type.Equals(other.type) &&
				location.Equals(other.location) && 
				luwid.Equals(other.luwid) &&
				detail.Equals(other.detail) &&
				rrsurid.Equals(other.rrsurid) &&
				limitType.Equals(other.limitType) &&
				limitCount.Equals(other.limitCount);
		}

		/// <summary>
		/// Returns whether a property is shown. Location and LUWid exclude each other: once one has
		/// text, the other is hidden.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "Location":
					//hide if LUW ID entered
					return string.IsNullOrEmpty(luwid.ToString());
				case "LUWid":
					//hide if Location entered
					return string.IsNullOrEmpty(location.ToString());
				case "LimitType":
					//v8 has no keyword
					return Connection != null && Connection.Version.Major >= 9;
				case "LimitCount":
					//v8 has no syntax
					return Connection != null && Connection.Version.Major >= 9 && limitType ==LimitEnum.Specified;
				// Scope, Type, Detail, RRSURid, ConnectionName and any other property fall back to
				// the base class rule.
				default:
					return base.PropertyFilter(oProp);
			}

		}

		/// <summary>
		/// Re-raises the change as this filter's own update, with this filter as sender and null
		/// event data.
		/// </summary>
		protected void threadFilterInfo_PropertiesUpdated(object sender, EventArgs e)
		{
			OnPropertiesUpdated(this, null);
		}

		/// <summary>
		/// The first three values carry display names, but None does not.
		/// </summary>
		[Serializable]
		public enum LimitEnum
		{
			[GlobalizedName("Default")]
			Default,
			[GlobalizedName("All")]
			All,
			[GlobalizedName("Specified limit")]
			Specified,
			// names the DB2 plug-in uses
			None,
		}
		
		[Serializable]
		public enum ScopeEnum
		{
			[GlobalizedName("Local")]
			Local,
			[GlobalizedName("Group")]
			Group
		}
		
		/// <summary>
		/// TypeFilter hides Proc and System unless the connection has major version 9 or later.
		/// </summary>
		[Serializable]
		public enum TypeEnum
		{
			[GlobalizedName("Active")]
			Active,
			[GlobalizedName("Active, Indoubt, Postponed and System in V9")]
			ActivePlus,
			[GlobalizedName("Indoubt")]
			Indoubt,
			[GlobalizedName("Inactive")]
			Inactive,
			[GlobalizedName("Postponed")]
			Postponed,
			[GlobalizedName("Stored Procedure and UDF")]
			Proc,
			[GlobalizedName("System")]
			System
		}		
		/// <summary>
		/// Writes through ModuleSettings.CustomSerializer; the deserialization constructor reads
		/// the same data back.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
