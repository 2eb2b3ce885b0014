/*
 * Holds trigger filter settings: three text conditions, on the table owner, table name and column
 * name, plus four flag sets, for trigger type, triggering event, status and action type. Each
 * property carries a display name and an SqlFilterColumn naming the column it filters. The text
 * properties also give a LOWER() form. The trigger name itself is filtered through GetColumnName.
 * The copy constructor and Equals both cover the same seven fields, so a new field has to be added
 * to each.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.Oracle.Filter
{
	[Serializable]
	public sealed class TriggerFilterInfo : SqlFilterInfo
	{
		#region Fields (7)

		/// <summary>
		/// The three StringFilterInfo fields are created here and exposed without setters, so
		/// callers change them in place. The copy constructor clones them so that copies stay
		/// independent.
		/// </summary>
		private Quest.Toad.Filter.StringFilterInfo tableOwner = new Quest.Toad.Filter.StringFilterInfo();
		private Quest.Toad.Filter.StringFilterInfo tableName = new Quest.Toad.Filter.StringFilterInfo();
		private Quest.Toad.Filter.StringFilterInfo columnName = new Quest.Toad.Filter.StringFilterInfo();
		/// <summary>
		/// The enum fields start at Any (0), the value with no flags set.
		/// </summary>
		private TriggerFilterInfo.TriggerTypeEnum triggerType;
		private TriggerFilterInfo.TriggeringEventEnum triggeringEvent;
		private TriggerFilterInfo.StatusEnum status;
		private TriggerFilterInfo.ActionTypeEnum actionType;

		#endregion Fields

		#region Properties (7)

		[GlobalizedName("Trigger Type")]
		[SqlFilterColumn("b.TRIGGER_TYPE")]
		public TriggerTypeEnum TriggerType
		{
			get { return this.triggerType; }
			set { this.triggerType = value; }
		}

		[GlobalizedName("Triggering Event")]
		[SqlFilterColumn("b.TRIGGERING_EVENT")]
		public TriggeringEventEnum TriggeringEvent
		{
			get { return this.triggeringEvent; }
			set { this.triggeringEvent = value; }
		}

		/// <summary>
		/// The two-argument form gives the raw column and its LOWER() form. The enum properties use
		/// the one-argument form and have no lowercase variant.
		/// </summary>
		[GlobalizedName("Table Owner")]
		[SqlFilterColumn("b.TABLE_OWNER", "LOWER(b.TABLE_OWNER)")]
		[GlobalizedCategory("Location")]
		public StringFilterInfo TableOwner
		{
			get { return this.tableOwner; }
		}

		[GlobalizedName("Table Name")]
		[SqlFilterColumn("b.TABLE_NAME", "LOWER(b.TABLE_NAME)")]
		[GlobalizedCategory("Location")]
		public StringFilterInfo TableName
		{
			get { return this.tableName; }
		}

		[GlobalizedName("Column Name")]
		[SqlFilterColumn("b.COLUMN_NAME", "LOWER(b.COLUMN_NAME)")]
		[GlobalizedCategory("Location")]
		public StringFilterInfo ColumnName
		{
			get { return this.columnName; }
		}

		[GlobalizedName("Status")]
		[SqlFilterColumn("b.STATUS")]
		public StatusEnum Status
		{
			get { return this.status; }
			set { this.status = value; }
		}

		[GlobalizedName("Action Type")]
		[SqlFilterColumn("b.ACTION_TYPE")]
		public ActionTypeEnum ActionType
		{
			get { return this.actionType; }
			set { this.actionType = value; }
		}

		#endregion Properties

		#region Methods (5)

		// Public Methods (4) 

		public TriggerFilterInfo()
		{}

		/// <summary>
		/// Enums are copied by value. The StringFilterInfo objects are cloned, because they can be
		/// changed through their get-only properties.
		/// </summary>
		public TriggerFilterInfo(TriggerFilterInfo copy) : base(copy)
		{
			this.triggerType = copy.triggerType;
			this.triggeringEvent = copy.triggeringEvent;
			this.tableOwner = (StringFilterInfo) copy.tableOwner.Clone();
			this.tableName = (StringFilterInfo) copy.tableName.Clone();
			this.columnName = (StringFilterInfo) copy.columnName.Clone();
			this.status = copy.status;
			this.actionType = copy.actionType;
		}

		/// <summary>
		/// Deserialization Constructor.
		/// </summary>
		public TriggerFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			// Field initializers have already created fresh StringFilterInfo objects when this
			// body runs. The constructor chains to the parameterless base constructor and leaves
			// reading sinfo to ModuleSettings.CustomDeserializer.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new TriggerFilterInfo(this);
		}

		/// <summary>
		/// Hashes only the base state. Equals requires base.Equals first, so objects equal here are
		/// also base-equal and keep the same hash as long as the base pair agrees.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		public override bool Equals(object obj)
		{
			// Base state is compared first. The type check then rejects other filter kinds, and
			// after that all seven fields must match.
			if(!base.Equals(obj))
				return false;

			TriggerFilterInfo equalOther = obj as TriggerFilterInfo;
			if(equalOther == null)
				return false;

			return this.triggerType.Equals(equalOther.triggerType) && 
				this.triggeringEvent.Equals(equalOther.triggeringEvent) && 
				this.tableOwner.Equals(equalOther.tableOwner) &&
				this.tableName.Equals(equalOther.tableName) && 
				this.columnName.Equals(equalOther.columnName) &&
				this.status.Equals(equalOther.status) &&
				this.actionType.Equals(equalOther.actionType);
		}

		// Protected Methods (1) 

		protected override string GetColumnName()
		{
			// A case-sensitive filter compares TRIGGER_NAME as stored. Otherwise the column is
			// wrapped in LOWER().
			if(CaseSensitive)
				return "b.TRIGGER_NAME";
			return "LOWER(b.TRIGGER_NAME)";
		}

		#endregion Methods

		#region Nested Types (4)

		/// <summary>
		/// All four enums are flags. Their members are distinct powers of two, so they can be
		/// combined: Call | PLSQL gives 3. Any is 0, the empty combination.
		/// </summary>
		[Flags()]
		[Serializable]
		public enum ActionTypeEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Call")]
			[SqlLiteral("'CALL'")]
			Call = 0x00000001,
			/// <summary>
			/// The spaces before the closing quote are part of the literal text. Several
			/// TriggeringEventEnum literals also end in a space.
			/// </summary>
			[GlobalizedName("PL/SQL")]
			[SqlLiteral("'PL/SQL     '")]
			PLSQL = 0x00000002,
		}

		[Flags()]
		[Serializable]
		public enum StatusEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Disabled")]
			[SqlLiteral("'DISABLED'")]
			Disabled = 0x00000001,
			[GlobalizedName("Enabled")]
			[SqlLiteral("'ENABLED'")]
			Enabled = 0x00000002,
		}

		/// <summary>
		/// Seven flags, from 0x01 to 0x40. Selecting BeforeRow and AfterRow gives 0x08 | 0x01 =
		/// 0x09.
		/// </summary>
		[Flags()]
		[Serializable]
		public enum TriggerTypeEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("After each row")]
			[SqlLiteral("'AFTER EACH ROW'")]
			AfterRow = 0x00000001,
			[GlobalizedName("After")]
			[SqlLiteral("'AFTER EVENT'")]
			After = 0x00000002,
			[GlobalizedName("After statement")]
			[SqlLiteral("'AFTER STATEMENT'")]
			AfterStatement = 0x00000004,
			[GlobalizedName("Before each row")]
			[SqlLiteral("'BEFORE EACH ROW'")]
			BeforeRow =	0x00000008,
			[GlobalizedName("Before")]
			[SqlLiteral("'BEFORE EVENT'")]
			Before =	0x00000010,
			[GlobalizedName("Before statement")]
			[SqlLiteral("'BEFORE STATEMENT'")]
			BeforeStatement =	0x00000020,
			[GlobalizedName("Instead of")]
			[SqlLiteral("'INSTEAD OF'")]
			InsteadOf =	0x00000040
		}

		/// <summary>
		/// Seventeen flags, from 0x1 to 0x10000. Combined events have their own bits and literals
		/// rather than being unions of the single ones: Insert is 0x100, Update is 0x8000 and
		/// InsertUpdate is 0x200.
		/// </summary>
		[Flags()]
		[Serializable]
		public enum TriggeringEventEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Alter")]
			[SqlLiteral("'ALTER '")]
			Alter = 0x00000001,
			[GlobalizedName("Alter or rename")]
			[SqlLiteral("'ALTER OR RENAME '")]
			AlterRename	= 0x00000002,
			[GlobalizedName("Create")]
			[SqlLiteral("'CREATE '")]
			Create	= 0x00000004,
			[GlobalizedName("Create or alter")]
			[SqlLiteral("'CREATE OR ALTER '")]
			CreateAlter	= 0x00000008,
			[GlobalizedName("Delete")]
			[SqlLiteral("'DELETE'")]
			Delete	= 0x00000010,
			[GlobalizedName("Drop")]
			[SqlLiteral("'DROP '")]
			Drop	= 0x00000020,
			[GlobalizedName("Drop or truncate")]
			[SqlLiteral("'DROP OR TRUNCATE '")]
			DropTruncate = 0x00000040,
			[GlobalizedName("Error")]
			[SqlLiteral("'ERROR '")]
			Error = 0x00000080,
			[GlobalizedName("Insert")]
			[SqlLiteral("'INSERT'")]
			Insert = 0x00000100,
			[GlobalizedName("Insert or update")]
			[SqlLiteral("'INSERT OR UPDATE'")]
			InsertUpdate = 0x00000200,
			[GlobalizedName("Insert or update or delete")]
			[SqlLiteral("'INSERT OR UPDATE OR DELETE'")]
			InsertUpdateDelete = 0x00000400,
			[GlobalizedName("Logoff")]
			[SqlLiteral("'LOGOFF '")]
			Logoff = 0x00000800,
			[GlobalizedName("Shutdown")]
			[SqlLiteral("'SHUTDOWN '")]
			Shutdown = 0x00001000,
			[GlobalizedName("Startup")]
			[SqlLiteral("'STARTUP '")]
			Startup = 0x00002000,
			[GlobalizedName("Truncate")]
			[SqlLiteral("'TRUNCATE '")]
			Truncate =	0x00004000,
			[GlobalizedName("Update")]
			[SqlLiteral("'UPDATE'")]
			Update =	0x00008000,
			[GlobalizedName("Update or delete")]
			[SqlLiteral("'UPDATE OR DELETE'")]
			UpdateDelete = 0x00010000
		}
		#endregion Nested Types
	}
}
