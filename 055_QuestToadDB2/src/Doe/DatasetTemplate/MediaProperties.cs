/*
 * Holds the media settings of a dataset template and exposes them as attributed properties with a
 * Browsable flag, category, display name and order. Template is a flat record of every template
 * field. MediaProperties wraps the media-related subset. MediaProperties overrides PropertyFilter
 * so that the properties it offers depend on current values, first TypeEnum and then
 * DiskSpaceTypeEnum. That way disk-only and tape-only options pass only for the matching media.
 * Clone copies every field through the full constructor, so the field order there and in Clone
 * must stay in step.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Doe.DatasetTemplate
{
	/// <summary>
	/// Plain record with public fields only: it repeats every field of TemplateProperties except
	/// connection and the Switching fields (limitMax, limitUnit, limitNew), then every field of
	/// MediaProperties except connection, with the same names and types.
	/// </summary>
	public class Template : DBObject
	{
		public String name;
		public String creator;
		public String DSNMask;
		public String description;
		public InitialDispositionEnum initialEnum;
		public TerminationDispositionEnum normalEnum;
		public TerminationDispositionEnum abnormalEnum;
		public String dataClass;
		public String managementClass;
		public String storageClass;
		public RetentionEnum retentionType;
		public short retentionPeriod;
		/// <summary>
		/// DateTime is a value type, so a new Template holds DateTime.MinValue here until it is
		/// assigned.
		/// </summary>
		public DateTime retentionExpirationDate;
		public String unit;
		public short buffers;
		public short volumeCount;
		public String modelDCB;
		public short gdgLimit;
		public MediaEnum typeEnum;
		public DiskSpaceAllocationEnum diskSpaceTypeEnum;
		public short percentPrimary;
		public short percentSecondary;
		public int maximumPrimary;
		public UnitEnum unitsEnum;
		public int primary;
		public int secondary;
		public short unitCount;
		public StackEnum stack;
		public String jes3DD;
		public TrackRecordingEnum trackRecordingEnum;
		public String volumes;
	}

	/// <summary>
	/// Implements ICloneable with a field-by-field copy, so editing a clone leaves the original's
	/// values untouched.
	/// </summary>
	public sealed class MediaProperties : FilteredObject, ICloneable
	{
		private Quest.Toad.Db.IConnection connection;
		private MediaEnum typeEnum;
		private DiskSpaceAllocationEnum diskSpaceTypeEnum;
		private short percentPrimary;
		private short percentSecondary;
		private int maximumPrimary;
		private UnitEnum unitsEnum;
		private int primary;
		private int secondary;
		private short unitCount;
		private StackEnum stack;
		private String jes3DD;
		private TrackRecordingEnum trackRecordingEnum;
		private String volumes;

		/// <summary>
		/// Leaves every field at its default: connection and strings null, numbers zero, enums at
		/// their zero value. XmlSerializer also needs a public parameterless constructor to rebuild
		/// the object.
		/// </summary>
		public MediaProperties() {}

		public MediaProperties(Quest.Toad.Db.IConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// Takes every field in declaration order; Clone depends on this list, so a new field has
		/// to be added both here and in the call in Clone.
		/// </summary>
		public MediaProperties(
			Quest.Toad.Db.IConnection connection, 
			MediaEnum typeEnum, 
			DiskSpaceAllocationEnum diskSpaceTypeEnum, 
			short percentPrimary, 
			short percentSecondary, 
			int maximumPrimary, 
			UnitEnum unitsEnum, 
			int primary, 
			int secondary, 
			short unitCount, 
			StackEnum stack, 
			String jes3DD, 
			TrackRecordingEnum trackRecordingEnum, 
			String volumes
			)
		{
			this.connection = connection;
			this.typeEnum = typeEnum;
			this.diskSpaceTypeEnum = diskSpaceTypeEnum;
			this.percentPrimary = percentPrimary;
			this.percentSecondary = percentSecondary;
			this.maximumPrimary = maximumPrimary;
			this.unitsEnum =unitsEnum;
			this.primary = primary;
			this.secondary = secondary;
			this.unitCount = unitCount;
			this.stack = stack;
			this.jes3DD = jes3DD;
			this.trackRecordingEnum = trackRecordingEnum;
			this.volumes = volumes;
		}

		/// <summary>
		/// Browsable(false) keeps the connection out of the property grid, and XmlIgnore stops
		/// XmlSerializer from writing it.
		/// </summary>
		[
			Browsable(false),
			XmlIgnore()
		]
		public Quest.Toad.Db.IConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		/// <summary>
		/// Category names start with different numbers of tabs: four here, three for Disk Space
		/// Allocation, two for Tape Options and one for Volumes. A tab sorts before any letter, so
		/// sorting category names alphabetically puts Media Type first and Volumes last. Changing
		/// TypeEnum changes what PropertyFilter returns for the disk, tape and volume properties.
		/// </summary>
		[
			GlobalizedCategory("\t\t\t\tMedia Type"), 
			GlobalizedName("Type"),
			PropertyChange(true),
			PropertyOrder(1)
		]
		public MediaEnum TypeEnum
		{
			get { return typeEnum; }
			set { typeEnum = value;	}
		}

		/// <summary>
		/// Marked Browsable(false), yet its value still gates UnitsEnum, Primary and Secondary,
		/// which pass PropertyFilter only when it is Absolute.
		/// </summary>
		[
			Browsable(false),
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Type"),
			PropertyChange(true),
			PropertyOrder(1)
		]
		public DiskSpaceAllocationEnum DiskSpaceTypeEnum
		{
			get { return diskSpaceTypeEnum; }
			set { diskSpaceTypeEnum = value; }
		}

		/// <summary>
		/// PercentPrimary, PercentSecondary and MaximumPrimary are rejected by PropertyFilter for
		/// every media type; their values are still stored and cloned.
		/// </summary>
		[
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Percent Primary"),
			PropertyChange(true),
			PropertyOrder(2)
		]
		public short PercentPrimary
		{
			get { return percentPrimary; }
			set { percentPrimary = value; }
		}
		
		[
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Percent Secondary"),
			PropertyChange(true),
			PropertyOrder(3)
		]
		public short PercentSecondary
		{
			get { return percentSecondary; }
			set { percentSecondary = value;	}
		}

		[
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Maximum Primary (mb)"),
			PropertyChange(true),
			PropertyOrder(4)
		]
		public int MaximumPrimary
		{
			get { return maximumPrimary; }
			set { maximumPrimary = value; }
		}
		
		[ 
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Units"),
			PropertyChange(true),
			PropertyOrder(5)
		]
		public UnitEnum UnitsEnum
		{
			get { return unitsEnum; }
			set { unitsEnum = value; }
		}

		[
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Primary"),
			PropertyChange(true),
			PropertyOrder(6)
		]
		public int Primary
		{
			get { return primary; }
			set { primary = value; }
		}

		[
			GlobalizedCategory("\t\t\tDisk Space Allocation"), 
			GlobalizedName("Secondary"),
			PropertyChange(true),
			PropertyOrder(7)
		]
		public int Secondary
		{
			get { return secondary; }
			set { secondary = value; }
		}

		[ 
			GlobalizedCategory("\t\tTape Options"), 
			GlobalizedName("Unit count"),
			PropertyChange(true),
			PropertyOrder(1)
		]
		public short UnitCount
		{
			get { return unitCount; }
			set { unitCount = value; }
		}
		
		[
			GlobalizedCategory("\t\tTape Options"), 
			GlobalizedName("Stack"),
			PropertyChange(true),
			PropertyOrder(2)
		]
		public StackEnum Stack
		{
			get { return stack; }
			set { stack = value; }
		}

		[
			GlobalizedCategory("\t\tTape Options"), 
			GlobalizedName("JES3DD"),
			PropertyChange(true),
			PropertyOrder(3)
		]
		public String Jes3DD
		{
			get { return jes3DD; }
			set { jes3DD = value; }
		}

		[
			GlobalizedCategory("\t\tTape Options"), 
			GlobalizedName("Track recording"),
			PropertyChange(true),
			PropertyOrder(3)
		]
		public TrackRecordingEnum TrackRecording
		{
			get { return trackRecordingEnum; }
			set { trackRecordingEnum = value; }
		}

		[
			GlobalizedCategory("\tVolumes"), 
			GlobalizedName("Disk/Tape volumes"),
			PropertyChange(true),
			PropertyOrder(1)
		]
		public String Volumes
		{
			get { return volumes; }
			set	{ volumes = value; }
		}

		/// <summary>
		/// Filters by descriptor name only, so each case label below must match a property name
		/// exactly, such as TrackRecording rather than the field trackRecordingEnum. A renamed
		/// property whose label is not updated passes unconditionally.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return this.PropertyFilter(oProp.Name);
		}

		/// <summary>
		/// Returns false to drop a property and true otherwise; a null name or an unlisted one such
		/// as TypeEnum or Connection falls through to true. Trace: Disk with Absolute passes
		/// DiskSpaceTypeEnum, UnitsEnum, Primary, Secondary and Volumes and drops the tape ones.
		/// Tape passes UnitCount, Stack, Jes3DD, TrackRecording and Volumes. Unspecified drops all
		/// of these.
		/// </summary>
		private bool PropertyFilter(String name)
		{
			if (name != null)
			{
				switch (name)
				{
					case "DiskSpaceTypeEnum":
						if (this.TypeEnum != MediaEnum.Disk) return false;
						break;
					case "PercentPrimary":
						return false;
					case "PercentSecondary":
						return false;
					case "MaximumPrimary":
						return false;
					case "UnitsEnum":
						// Both conditions must hold: disk media with a non-Absolute allocation
						// type still drops UnitsEnum, and likewise Primary and Secondary below.
						if (this.TypeEnum != MediaEnum.Disk || this.DiskSpaceTypeEnum != DiskSpaceAllocationEnum.Absolute) return false;
						break;
					case "Primary":
						if (this.TypeEnum != MediaEnum.Disk || this.DiskSpaceTypeEnum != DiskSpaceAllocationEnum.Absolute) return false;
						break;
					case "Secondary":
						if (this.TypeEnum != MediaEnum.Disk || this.DiskSpaceTypeEnum != DiskSpaceAllocationEnum.Absolute) return false;
						break;
					case "UnitCount":
						if (this.TypeEnum != MediaEnum.Tape) return false;
						break;
					case "Stack":
						if (this.TypeEnum != MediaEnum.Tape) return false;
						break;
					case "Jes3DD":
						if (this.TypeEnum != MediaEnum.Tape) return false;
						break;
					case "TrackRecording":
						if (this.TypeEnum != MediaEnum.Tape) return false;
						break;
					case "Volumes":
						// Volumes needs only some media type chosen, so it passes for both disk
						// and tape.
						if (this.TypeEnum == MediaEnum.Unspecified) return false;
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Builds a new instance through the full constructor. The strings and the connection
		/// reference are shared rather than duplicated; strings cannot change in place, and both
		/// copies use the same connection object.
		/// </summary>
		public object Clone()
		{
			return new MediaProperties(
				this.connection, 
				this.typeEnum, 
				this.diskSpaceTypeEnum, 
				this.percentPrimary, 
				this.percentSecondary, 
				this.maximumPrimary, 
				this.unitsEnum, 
				this.primary, 
				this.secondary, 
				this.unitCount, 
				this.stack, 
				this.jes3DD, 
				this.trackRecordingEnum, 
				this.volumes
				);
		}
	}
}
