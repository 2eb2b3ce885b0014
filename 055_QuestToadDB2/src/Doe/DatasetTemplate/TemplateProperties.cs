/*
 * Holds the general settings of a dataset template: disposition, storage management classes,
 * retention, general allocation values, and a Switching limit with its replacement template. Each
 * setting is a field exposed through an attributed property. PropertyFilter drops the retention
 * value that does not match RetentionType, and drops the Switching group when the connection's
 * Version is below Constants.Versions.V91. The connection must be set before filtering or before
 * reading TemplateList, because both dereference it. Clone copies all fields through the full
 * constructor.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.DatasetTemplate;

namespace Quest.Toad.DB2.Doe.DatasetTemplate
{	
	public sealed class TemplateProperties : FilteredObject, ICloneable
	{
		private Quest.Toad.Db.IConnection connection;
		private String name;
		private String creator;
		private InitialDispositionEnum initialEnum;
		private TerminationDispositionEnum normalEnum;
		private TerminationDispositionEnum abnormalEnum;
		private String dataClass;
		private String managementClass;
		private String storageClass;
		private RetentionEnum retentionType;
		private short retentionPeriod;
		private DateTime retentionExpirationDate;
		private String unit;
		private short buffers;
		private short volumeCount;
		private String modelDCB;
		private short gdgLimit;
		private int limitMax;
		private LimitUnitEnum limitUnit;
		/// <summary>
		/// Template chosen for LimitNew; the setter compares its Location with that of an incoming
		/// value.
		/// </summary>
		private ITrl limitNew;

		/// <summary>
		/// Leaves connection null and every field at its default; XmlSerializer needs this public
		/// parameterless constructor to rebuild the object.
		/// </summary>
		public TemplateProperties() {}

		public TemplateProperties(Quest.Toad.Db.IConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// Parameters follow field order, and Clone passes its fields in this same order, so both
		/// must change together.
		/// </summary>
		public TemplateProperties(
			Quest.Toad.Db.IConnection connection, 
			String name, 
			String creator, 
			InitialDispositionEnum initialEnum, 
			TerminationDispositionEnum normalEnum, 
			TerminationDispositionEnum abnormalEnum, 
			String dataClass, 
			String managementClass, 
			String storageClass, 
			RetentionEnum retentionType, 
			short retentionPeriod, 
			DateTime retentionExpirationDate, 
			String unit, 
			short buffers, 
			short volumeCount, 
			String modelDCB, 
			short gdgLimit, 
			int limitMax, 
			LimitUnitEnum limitUnit, 
			ITrl limitNew)
		{
			this.connection = connection;
			this.name = name;
			this.creator = creator;
			this.initialEnum = initialEnum;
			this.normalEnum = normalEnum;
			this.abnormalEnum = abnormalEnum;
			this.dataClass = dataClass;
			this.managementClass = managementClass;
			this.storageClass = storageClass;
			this.retentionType = retentionType;
			this.retentionPeriod = retentionPeriod;
			this.retentionExpirationDate = retentionExpirationDate;
			this.unit = unit;
			this.buffers = buffers;
			this.volumeCount = volumeCount;
			this.modelDCB =modelDCB;
			this.gdgLimit = gdgLimit;
			this.limitMax = limitMax;
			this.limitUnit = limitUnit;
			this.limitNew = limitNew;
		}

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
		/// Browsable(false) only keeps Name and Creator out of the grid; unlike Connection they
		/// carry no XmlIgnore.
		/// </summary>
		[ Browsable(false)]
		public String Name
		{
			get { return name; }
			set { name = value; }
		}
		
		[ Browsable(false)]
		public String Creator
		{
			get { return creator; }
			set { creator = value; }
		}

		[
			GlobalizedCategory("\t\t\t\tDisposition"), 
			GlobalizedName("Initial allocation"),
			PropertyOrder(1)
		]
		public InitialDispositionEnum InitialEnum
		{
			get { return initialEnum; }
			set { initialEnum = value; }
		}
		
		[
			GlobalizedCategory("\t\t\t\tDisposition"), 
			GlobalizedName("Normal termination"),
			PropertyOrder(2)
		]
		public TerminationDispositionEnum NormalEnum
		{
			get { return normalEnum; }
			set { normalEnum = value; }
		}

		[
			GlobalizedCategory("\t\t\t\tDisposition"), 
			GlobalizedName("Abnormal termination"),
			PropertyOrder(3)
		]
		public TerminationDispositionEnum AbnormalEnum
		{
			get { return abnormalEnum; }
			set { abnormalEnum = value; }
		}

		[
			GlobalizedCategory("\t\t\tStorage Management"),
			GlobalizedName("Data class"),
			PropertyOrder(1)
		]
		public String DataClass
		{
			get { return dataClass; }
			set { dataClass = value; }
		}

		[
			GlobalizedCategory("\t\t\tStorage Management"),
			GlobalizedName("Management class"),
			PropertyOrder(2)
		]
		public String ManagementClass
		{
			get { return managementClass; }
			set { managementClass = value; }
		}

		[
			GlobalizedCategory("\t\t\tStorage Management"),
			GlobalizedName("Storage class"),
			PropertyOrder(3)
		]
		public String StorageClass
		{
			get { return storageClass; }
			set { storageClass = value; }
		}

		/// <summary>
		/// Period or Date decides which of RetentionPeriod and RetentionExpirationDate passes
		/// PropertyFilter; any other value drops both.
		/// </summary>
		[
			GlobalizedCategory("\t\tRetention"),
			GlobalizedName("Type"),
			PropertyChange(true),
			PropertyOrder(1)
		]
		public RetentionEnum RetentionType
		{
			get { return retentionType; }
			set { retentionType = value; }
		}

		[
			GlobalizedCategory("\t\tRetention"),
			GlobalizedName("Period"),
			PropertyChange(true),
			PropertyOrder(2)
		]
		public short RetentionPeriod
		{
			get { return retentionPeriod; }
			set { retentionPeriod = value; }
		}

		[
			GlobalizedCategory("\t\tRetention"),
			GlobalizedName("Expiration date"),
			PropertyChange(true),
			PropertyOrder(3)
		]
		public DateTime RetentionExpirationDate
		{
			get { return retentionExpirationDate; }
			set { retentionExpirationDate = value; }
		}
		
		[
			GlobalizedCategory("\tGeneral"),
			GlobalizedName("Unit"),
			PropertyOrder(1)
		]
		public String Unit
		{
			get { return unit; }
			set { unit = value; }
		}

		[
			GlobalizedCategory("\tGeneral"),
			GlobalizedName("Buffers"),
			PropertyOrder(2)
		]
		public short Buffers
		{
			get { return buffers; }
			set { buffers = value; }
		}

		[
			GlobalizedCategory("\tGeneral"),
			GlobalizedName("Volume count"),
			PropertyOrder(3)
		]
		public short VolumeCount
		{
			get { return volumeCount; }
			set { volumeCount = value; }
		}

		[
			GlobalizedCategory("\tGeneral"),
			GlobalizedName("Model DCB"),
			PropertyOrder(4)
		]
		public String ModelDCB
		{
			get { return modelDCB; }
			set { modelDCB = value; }
		}

		[
			GlobalizedCategory("\tGeneral"),
			GlobalizedName("GDG entry limit"),
			PropertyOrder(5)
		]
		public short GdgLimit
		{
			get { return gdgLimit; }
			set { gdgLimit = value; }
		}
		
		/// <summary>
		/// LimitMax, LimitUnit and LimitNew make up the Switching group, which PropertyFilter drops
		/// for connections whose Version is below V91.
		/// </summary>
		[
			GlobalizedCategory("\tSwitching"), 
			GlobalizedName("Limit"),
			PropertyOrder(1),
			PropertyChange(true)
		]
		public int LimitMax
		{
			get { return limitMax; }
			set { limitMax = value; }
		}

		[
			GlobalizedCategory("\tSwitching"), 
			GlobalizedName("Limit unit"),
			PropertyOrder(2)
		]
		public LimitUnitEnum LimitUnit
		{
			get { return limitUnit; }
			set { limitUnit = value; }
		}

		/// <summary>
		/// Builds a new DatasetTemplateListTrl on every read, located at
		/// Connection.TypeTrl.Location followed by TEMPLATES, so Connection must already be set.
		/// The TrlEditor attribute on LimitNew names this property as a string.
		/// </summary>
		[
			Browsable(false)
		]
		public ITrl TemplateList
		{
			get
			{ 
				return new DatasetTemplateListTrl(Connection.TypeTrl.Location + "TEMPLATES", Connection); 
			}
		}

		/// <summary>
		/// The first TrlEditor argument is the text TemplateList, the name of the property above,
		/// so renaming that property means changing this string too.
		/// </summary>
		[
			TrlEditor("TemplateList", TrlDisplayType.Description, false, false), 
			Required(typeof(TrlEditor)), 
			Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
			GlobalizedName("New template"),
			GlobalizedCategory("\tSwitching"), 
			GlobalizedDescription("New limit template."), 
			PropertyChange(false), 
			PropertyOrder(2)
		]
		public ITrl LimitNew
		{
			get { return limitNew; }
			// Assigns when either side is null or the Locations differ, and otherwise keeps the
			// existing instance. Example: current Location X and a new object also at X leaves the
			// old object in place. A new object at Y replaces it, and null always clears it.
			set 
			{
				if (limitNew == null || value == null || limitNew.Location != value.Location)
				{
					limitNew = value; 
				}
			}
		}
		
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return this.PropertyFilter(oProp.Name);
		}

		/// <summary>
		/// Returns false to drop a property and true otherwise; a null name or an unlisted one
		/// passes. Trace: RetentionType Period keeps RetentionPeriod and drops
		/// RetentionExpirationDate, and Date does the reverse.
		/// </summary>
		private bool PropertyFilter(String name)
		{
			if (name != null)
			{
				switch (name)
				{
					case "RetentionPeriod":
						if (this.RetentionType != RetentionEnum.Period) return false;
						break;
					case "RetentionExpirationDate":
						if (this.RetentionType != RetentionEnum.Date) return false;
						break;
					case "LimitMax":
						// A connection at V91 or later keeps all three Switching properties; the
						// same comparison repeats for LimitUnit and LimitNew.
						if (this.connection.Version < Constants.Versions.V91) return false;
						break;
					case "LimitUnit":
						if (this.connection.Version < Constants.Versions.V91) return false;
						break;
					case "LimitNew":
						if (this.connection.Version < Constants.Versions.V91) return false;
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies every field through the full constructor; limitNew and connection are shared by
		/// reference, so the clone points at the same template and connection objects as the
		/// original.
		/// </summary>
		public object Clone()
		{
			return new TemplateProperties(
				this.connection, 
				this.name, 
				this.creator,
				this.initialEnum,
				this.normalEnum,
				this.abnormalEnum,
				this.dataClass,
				this.managementClass,
				this.storageClass,
				this.retentionType, 
				this.retentionPeriod, 
				this.retentionExpirationDate,
				this.unit,
				this.buffers,
				this.volumeCount,
				this.modelDCB,
				this.gdgLimit,
				this.limitMax,
				this.limitUnit,
				this.limitNew);
		}
	}
}
