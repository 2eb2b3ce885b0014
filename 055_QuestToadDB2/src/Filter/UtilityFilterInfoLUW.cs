/*
 * Holds the criteria for filtering DB2 LUW utility rows. Each public property pairs a filter value
 * with attributes that give its display name, category, display order and the SQL column it is
 * matched against. String, number and date criteria are nested filter objects created with the
 * instance. Utility type and state are plain enum values whose members carry SQL literals.
 * Copying, cloning and equality all go through the same eight fields, and serialization in both
 * directions is handed to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class UtilityFilterInfoLUW : DB2SqlFilterInfo
	{
		/// <summary>
		/// Each nested filter object is created here, so a default-constructed filter never holds
		/// null criteria; the copy constructor replaces them with clones.
		/// </summary>
		private readonly StringFilterInfo dbName = new StringFilterInfo();
		private readonly NumberFilterInfo id = new NumberFilterInfo();
		private readonly NumberFilterInfo partition = new NumberFilterInfo();
		/// <summary>
		/// Enum fields start at their zero value, Any, which is the only member of each enum
		/// without a SqlLiteral.
		/// </summary>
		private UtilityTypeEnum type;
		private UtilityStateEnum state;
		private readonly NumberFilterInfo priority = new NumberFilterInfo();
		private readonly DateTimeFilterInfo startTime = new DateTimeFilterInfo();
		private readonly StringFilterInfo description = new StringFilterInfo();

		/// <summary>
		/// DBName, ID and Partition name columns qualified by the U alias, whereas the later
		/// properties use bare column names.
		/// </summary>
		[GlobalizedNameAttribute("Database")]
		[SqlFilterColumnAttribute("U.UTILITY_DBNAME")]
		[PropertyOrderAttribute(1)]
		[GlobalizedCategoryAttribute(" Command Criteria")]
		public StringFilterInfo DBName => dbName;

        [GlobalizedNameAttribute("ID")]
		[SqlFilterColumnAttribute("U.UTILITY_ID")]
		[PropertyOrderAttribute(2)]
		[GlobalizedCategoryAttribute(" Command Criteria")]
		public NumberFilterInfo ID => id;

        [GlobalizedNameAttribute("Partition")]
		[SqlFilterColumnAttribute("U.DBPARTITIONNUM")]
		[PropertyOrderAttribute(3)]
		[GlobalizedCategoryAttribute(" Command Criteria")]
		public NumberFilterInfo Partition => partition;

        [GlobalizedNameAttribute("Type")]
		[SqlFilterColumnAttribute("UTILITY_TYPE")]
		[PropertyOrderAttribute(4)]
		[GlobalizedCategoryAttribute(" Command Criteria")]
		public UtilityTypeEnum Type 
		{
			get { return type; }
			set { type = value; }
		}

        [GlobalizedNameAttribute("State")]
		[SqlFilterColumnAttribute("UTILITY_STATE")]
		[PropertyOrderAttribute(1)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public UtilityStateEnum State 
		{
			get { return state; }
			set { state = value; }
		}

        [GlobalizedNameAttribute("Start time")]
		[SqlFilterColumnAttribute("UTILITY_START_TIME")]
		[PropertyOrderAttribute(2)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public DateTimeFilterInfo StartTime => startTime;

        [GlobalizedNameAttribute("Priority")]
		[SqlFilterColumnAttribute("UTILITY_PRIORITY")]
		[PropertyOrderAttribute(3)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public NumberFilterInfo Priority => priority;

        [GlobalizedNameAttribute("Description")]
		[SqlFilterColumnAttribute("UTILITY_DESCRIPTION")]
		[PropertyOrderAttribute(4)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StringFilterInfo Description => description;

        public UtilityFilterInfoLUW()
		{
		}

		/// <summary>
		/// Each nested filter object is replaced with the result of its own Clone call, while the
		/// two enums are copied by value.
		/// </summary>
		public UtilityFilterInfoLUW(UtilityFilterInfoLUW copy)
		{
			dbName = (StringFilterInfo) copy.dbName.Clone();
			id = (NumberFilterInfo) copy.id.Clone();
			partition = (NumberFilterInfo) copy.partition.Clone();

			type = copy.type;
			state = copy.state;

			priority = (NumberFilterInfo) copy.priority.Clone();
			startTime = (DateTimeFilterInfo) copy.startTime.Clone();
			description = (StringFilterInfo) copy.description.Clone();
		}
		
		/// <summary>
		/// Field initializers have already run when CustomDeserializer is called, so it starts from
		/// freshly created nested filter objects.
		/// </summary>
		public UtilityFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		/// <summary>
		/// Chooses the name expression by CaseSensitive: true gives Name, and false gives
		/// LOWER(Name).
		/// </summary>
		protected override string GetColumnName()
		{
			return (CaseSensitive) ? ("Name") : ("LOWER(Name)");
		}

		/// <summary>
		/// Error, Execute and Wait map to the quoted SQL strings on their attributes; Any is 0 and
		/// has no literal.
		/// </summary>
		[Serializable]
		public enum UtilityStateEnum
		{
			[SqlLiteral("'ERROR'")]
			[GlobalizedNameAttribute("Error")]
			Error = 1,

			[SqlLiteral("'EXECUTE'")]
			[GlobalizedNameAttribute("Execute")]
			Execute = 2,

			[SqlLiteral("'WAIT'")]
			[GlobalizedNameAttribute("Wait")]
			Wait = 3,

			[GlobalizedNameAttribute("Any")]
			Any = 0
		}

		/// <summary>
		/// Values 1 to 11 each map to one quoted SQL literal, including multi-word ones such as
		/// 'CRASH RECOVERY'; Any (0) has none.
		/// </summary>
		[Serializable]
		public enum UtilityTypeEnum
		{
			[SqlLiteral("'REBALANCE'")]
			[GlobalizedNameAttribute("Rebalance")]
			Rebalance = 1,

			[SqlLiteral("'BACKUP'")]
			[GlobalizedNameAttribute("Backup")]
			Backup = 2,

			[SqlLiteral("'RUNSTATS'")]
			[GlobalizedNameAttribute("Runstats")]
			Runstats = 3,

			[SqlLiteral("'REORG'")]
			[GlobalizedNameAttribute("Reorg")]
			Reorg = 4,

			[SqlLiteral("'RESTORE'")]
			[GlobalizedNameAttribute("Restore")]
			Rerstore = 5,

			[SqlLiteral("'CRASH RECOVERY'")]
			[GlobalizedNameAttribute("Crash recovery")]
			CrashRecovery = 6,

			[SqlLiteral("'ROLLFORWARD RECOVERY'")]
			[GlobalizedNameAttribute("Rollforward recovery")]
			RollforwardRecovery = 7,

			[SqlLiteral("'LOAD'")]
			[GlobalizedNameAttribute("Load")]
			Load = 8,

			[SqlLiteral("'RESTART RECREATE INDEX'")]
			[GlobalizedNameAttribute("Restart recreate index")]
			RestartRecreateIndex = 9,

			[SqlLiteral("'REDISTRIBUTE'")]
			[GlobalizedNameAttribute("Redistribute")]
			Redistribute = 10,

			[SqlLiteral("'ASYNC INDEX CLEANUP'")]
			[GlobalizedNameAttribute("Async index cleanup")]
			AsyncIndexCleanup = 11,

			[GlobalizedNameAttribute("Any")]
			Any = 0
		}
		/// <summary>
		/// Goes through the copy constructor, so the result is a separate instance with cloned
		/// nested criteria.
		/// </summary>
		public override object Clone()
		{
			return new UtilityFilterInfoLUW(this);
		}

		/// <summary>
		/// The hash comes from the base class alone, whatever the fields of this class hold.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns false for null or any other type; otherwise each of the eight fields must be
		/// equal, and nothing from the base class is compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is UtilityFilterInfoLUW copy)) return false;

			return (dbName.Equals(copy.dbName) && id.Equals(copy.id) && partition.Equals(copy.partition) && type.Equals(copy.type) && state.Equals(copy.state)
				&& priority.Equals(copy.priority) && startTime.Equals(copy.startTime) && description.Equals(copy.description));
		}

		/// <summary>
		/// Returns false for the four inherited property names below, whatever the base would
		/// decide; every other name is passed to the base implementation.
		/// </summary>
		protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "Criteria":
				case "CriteriaType":
				case "CaseSensitive":
				case "InvertSelection":
					return false;
			}
			
			return base.PropertyFilter(oProp);
		}

		/// <summary>
		/// Writing is delegated to ModuleSettings.CustomSerializer, the counterpart of the
		/// deserializing constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
