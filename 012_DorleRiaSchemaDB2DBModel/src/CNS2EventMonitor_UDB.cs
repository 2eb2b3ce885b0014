/*
 * Models a DB2 UDB event monitor as a schema node: where it writes (table, unformatted event
 * table, file or pipe), its buffer, write and I/O options, the event types it records, and one
 * target table per logical group. NeedAlterTo and NeedRecreateTo compare this node with a desired
 * state to choose between ALTER and DROP/CREATE, with recreate checks depending on target type,
 * monitor type and server version. CopyTo deep-copies the event and table lists, and rebinds each
 * table to the new node because table and tablespace lookups go through the owning node. The
 * nested Event class scripts one event type with its filter, converting change-history filter text
 * to and from an enum list. The nested EventTable class scripts one group's table options and, for
 * general monitors, builds INCLUDES or EXCLUDES lists from version-keyed column catalogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
	using System.Runtime.Serialization;

	/// <summary>
	/// KnownType lists both nested types so the DataContract serializer accepts the Event and
	/// EventTable items held in the serialized list fields.
	/// </summary>
	[DataContract]
	[KnownType(typeof (Event))]
	[KnownType(typeof (EventTable))]
	public class CNS2EventMonitor_UDB : CNS2NodeWithParentLink
	{
		#region EventMonitorTypeInd enum

		/// <summary>
		/// Monitor kinds, taken from Event.Type. The EventMonitorType property falls back to
		/// General when the monitor does not hold exactly one event.
		/// </summary>
		public enum EventMonitorTypeInd
		{
			General,
			Database,
			Tables,
			Deadlocks,
			DeadlocksWithDetails,
			DeadlocksWithDetailsHistory,
			DeadlocksWithDetailsHistoryValues,
			Tablespaces,
			Bufferpools,
			Connections,
			Statements,
			Transactions,
			Activities,
			ChangeHistory,
			Locking,
			PackageCache,
			PackageCacheDetailed,
			Statistics,
			ThresholdViolations,
			UnitOfWork,
			/// <summary>
			/// Alias with the same underlying value as Tablespaces, so both names compare equal and
			/// a switch cannot list both as separate cases.
			/// </summary>
			TableSpaces = Tablespaces,
		}

		#endregion

		#region ChangeHistoryEventInd enum

		/// <summary>
		/// Change-history event kinds. Event.Keyword turns each into its SQL keyword by uppercasing
		/// the name, with UtillAll as the one exception.
		/// </summary>
		public enum ChangeHistoryEventInd
		{
			All,
			Backup,
			CfgAll,
			DbCfg,
			DbCfgValues,
			DbmCfg,
			DbmCfgValues,
			DdlAll,
			DdlData,
			DdlFederated,
			DdlMonitor,
			DdlSecurity,
			DdlSql,
			DdlStorage,
			DdlWlm,
			DdlXml,
			Load,
			MoveTable,
			Redistribute,
			RegVar,
			RegVarValues,
			Reorg,
			Restore,
			RollForward,
			Runstats,
			/// <summary>
			/// Its keyword is written as UTILALL, not the uppercased name, so the Keyword method
			/// and the parsing dictionary handle it separately.
			/// </summary>
			UtillAll,
		}

		#endregion

		#region TargetTypeInd enum

		/// <summary>
		/// Where the monitor writes. NeedRecreateTo and EventTable.Script branch on this value:
		/// File and Pipe share one path, Table and UnformattedEventTable share another.
		/// </summary>
		public enum TargetTypeInd
		{
			Table,

			/// <summary>
			/// The attribute supplies a display name that differs from the identifier; the enum
			/// value itself is unchanged.
			/// </summary>
			[GlobalizedName("Unformatted Event Table")]
			UnformattedEventTable,

			File,
			Pipe,
		}

		#endregion

		#region WriteModeInd enum

		public enum WriteModeInd
		{
			APPEND,
			REPLACE,
			/// <summary>
			/// Alias of APPEND with the same value, so code may use either spelling and comparisons
			/// treat them as equal.
			/// </summary>
			Append = APPEND,
		}

		#endregion

		#region IOModeInd enum

		public enum IOModeInd
		{
			BLOCKED,
			NONBLOCKED,
			/// <summary>
			/// Alias of BLOCKED with the same value; both names compare equal.
			/// </summary>
			Blocked = BLOCKED,
		}

		#endregion

		#region MonScopeInd enum

		public enum MonScopeInd
		{
			/// <summary>
			/// Local, Global, Blank and TSExists take the implicit values 0 to 3, so the explicit
			/// Database = 4 continues that sequence and Node = 5 follows it.
			/// </summary>
			Local,
			Global,
			Blank,
			TSExists,
			// members the DB2 plug-in (055) uses
			Database = 4,
			Node = 5,
		}

		#endregion

		#region GroupValuesInd enum

		/// <summary>
		/// Logical groups used as EventTable.LogicalGroup and as keys of the column catalogs. Only
		/// some members have an entry in GroupColumnsFrom, so asking GetGroupColumns for any other
		/// group throws from the dictionary indexer.
		/// </summary>
		public enum GroupValuesInd
		{
			Unformatted,

			Control,

			Db,
			Dbmemuse,
			Table,

			Connheader,

			Deadlock,
			Dlconn,
			Dllock,

			Stmthist,
			Stmtvals,

			Tablespace,
			Bufferpool,
			Conn,
			Connmemuse,
			Stmt,
			Subsection,
			Xact,

			Activity,
			Activitymetrics,
			Activitystmt,
			Activityvals,

			Qstats,

			Scstats,
			Scmetrics,

			Wcstats,

			Wlstats,
			Wlmetrics,

			Histogrambin,
			Thresholdviolations,

			Lock,
			Lock_Participants,
			Lock_Participant_Activities,
			Lock_Activity_Values,

			Pkgcache,
			Pkgcache_Metrics,
			Pkgcache_Stmt_Args,

			Uow,
			Uow_Metrics,
			Uow_Package_List,
			Uow_Executable_List,

			Changesummary,

			Evmonstart,
			Txncompletion,
			Ddlstmtexec,

			Dbdbmcfg,
			Regvar,

			Utilstart,
			Utilstop,
			Utilphase,
			Utillocation
		}

		#endregion

		/// <summary>
		/// Holds BufferSize, which has no DataMember of its own, so this field is the serialized
		/// value; a newly constructed monitor starts with 4.
		/// </summary>
		[DataMember] private int bufferSize = 4;
		/// <summary>
		/// Holds Autostarted; it is serialized through this field and a new monitor starts out
		/// autostarted.
		/// </summary>
		[DataMember] private bool _autostarted = true;

		/// <summary>
		/// Event list, read by EventMonitorType and compared by type in NeedRecreateTo. CopyTo can
		/// set it to null when the source list is null.
		/// </summary>
		[DataMember] private List<Event> _events = new List<Event>();
		/// <summary>
		/// One entry per logical group. Both comparison methods pair the entries by LogicalGroup,
		/// so each group is expected at most once.
		/// </summary>
		[DataMember] private List<EventTable> _tables = new List<EventTable>();

		public CNS2EventMonitor_UDB()
		{
		}

		/// <summary>
		/// Gets the type of the event monitor.
		/// </summary>
		/// <value>
		/// The type of the event monitor.
		/// </value>
		public EventMonitorTypeInd EventMonitorType
		{
			// Example: one Deadlocks event gives Deadlocks; an empty list or a list holding Tables
			// and Connections gives General.
			get
			{
				if (_events.Count == 1)
					return _events[0].Type;

				return EventMonitorTypeInd.General;
			}
		}

		/// <summary>
		/// Determines whether other CNS node is different from current one in a way that requires ALTER.
		/// </summary>
		public override bool NeedAlterTo(ICNSNode newState)
		{
			// newState must be a CNS2EventMonitor_UDB or the cast throws. The private overload
			// runs only when the base comparison has not already asked for ALTER.
			return base.NeedAlterTo(newState)
			       || NeedAlterTo((CNS2EventMonitor_UDB) newState);
		}

		/// <summary>
		/// Pairs this monitor's tables (first member) with the target's tables (second member) by
		/// LogicalGroup. A pair whose first member is null is a group that only the target has, and
		/// that alone asks for ALTER; removed or changed groups are left to NeedRecreateTo.
		/// </summary>
		private bool NeedAlterTo(CNS2EventMonitor_UDB oNodeTarget)
		{
			var newS =
				PairCollector.CollectPairs(_tables, oNodeTarget._tables,
				                           t => t.LogicalGroup,
				                           (t1, t2) => new {t1, t2});
			return newS.Any(tabPair => tabPair.t1 == null);
		}

		/// <summary>
		/// Determines whether other CNS node is different from current one in a way that requires DROP/CREATE.
		/// </summary>
		public override bool NeedRecreateTo(ICNSNode newState)
		{
			// Same cast rule as NeedAlterTo. When the base asks for recreate, the
			// event-monitor-specific checks are skipped.
			return base.NeedRecreateTo(newState)
			       || NeedRecreateTo((CNS2EventMonitor_UDB) newState);
		}

		/// <summary>
		/// Checks in order: target type and autostart, then the event sets, then options that
		/// depend on the target type. It returns true at the first difference, so later checks only
		/// run when everything before them matches.
		/// </summary>
		private bool NeedRecreateTo(CNS2EventMonitor_UDB oNodeTarget)
		{
			if (oNodeTarget.TargetType != TargetType
			    || oNodeTarget.Autostarted != Autostarted)
			{
				return true;
			}

			// The argument order is the reverse of NeedAlterTo: e1 comes from the target and e2
			// from this monitor. A type present on only one side, or a matching pair whose
			// IsEquals fails, forces recreate; any change to the event set is handled this way.
			var events = PairCollector.CollectPairs(oNodeTarget._events, _events,
			                                        e => e.Type,
			                                        (e1, e2) => new {e1, e2});
			if (events.Any(p => p.e1 == null || p.e2 == null || !p.e1.IsEquals(p.e2)))
				return true;

			// The option checks branch on this monitor's TargetType. The first check has already
			// returned when the target's type differs, so both sides share it here.
			switch (TargetType)
			{
				case TargetTypeInd.File:
				case TargetTypeInd.Pipe:
					// File and Pipe share one case so the TargetName and partition checks below
					// apply to both. This block holds the options that only file targets carry.
					if (TargetType == TargetTypeInd.File)
					{
						if (oNodeTarget.MaxFiles != MaxFiles
						    || oNodeTarget.MaxFileSize != MaxFileSize)
						{
							return true;
						}

						// Buffer size and I/O mode only matter for file monitors when
						// EventMonitorType.IsGeneral() holds; for other file monitors a difference
						// in them is ignored.
						if (EventMonitorType.IsGeneral())
						{
							if (oNodeTarget.BufferSize != BufferSize
							    || oNodeTarget.IOMode != IOMode)
							{
								return true;
							}
						}

						// WriteMode is compared only for file monitors that are general or of the
						// Activities type. Example: a Deadlocks file monitor that changes from
						// APPEND to REPLACE does not trigger recreate through this check.
						if ((EventMonitorType.IsGeneral() ||
						     EventMonitorType == EventMonitorTypeInd.Activities)
						    && oNodeTarget.WriteMode != WriteMode)
						{
							return true;
						}
					}

					if (oNodeTarget.TargetName != TargetName)
						return true;

					// Extra options depend on the monitor type. Deadlock variants compare scope
					// and partition, the four types listed next compare neither, and every other
					// type compares the partition number.
					switch (EventMonitorType)
					{
						case EventMonitorTypeInd.Deadlocks:
						case EventMonitorTypeInd.DeadlocksWithDetails:
						case EventMonitorTypeInd.DeadlocksWithDetailsHistory:
						case EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues:
							if (oNodeTarget.MonScope != MonScope)
							{
								return true;
							}
							if (oNodeTarget.DbPartitionNum != DbPartitionNum)
							{
								return true;
							}
							break;
						// No scope or partition comparison for these types.
						case EventMonitorTypeInd.ChangeHistory:
						case EventMonitorTypeInd.Locking:
						case EventMonitorTypeInd.PackageCache:
						case EventMonitorTypeInd.UnitOfWork:
							break;
						default:
							if (oNodeTarget.DbPartitionNum != DbPartitionNum)
							{
								return true;
							}
							break;
					}
					break;
				// Table-based targets. The buffer and I/O options matter only for general,
				// Statistics and ThresholdViolations monitors, and the per-group tables are
				// compared below.
				case TargetTypeInd.Table:
				case TargetTypeInd.UnformattedEventTable:
					if (EventMonitorType.IsGeneral()
					    || EventMonitorType == EventMonitorTypeInd.Statistics
					    || EventMonitorType == EventMonitorTypeInd.ThresholdViolations)
					{
						if (oNodeTarget.BufferSize != BufferSize
						    || oNodeTarget.IOMode != IOMode)
						{
							return true;
						}
					}

					// t1 is the target's table and t2 this monitor's. Recreate happens when this
					// monitor lacks a group the target has, when a group the target dropped
					// belongs to a Table target on a server with major version below 10, or when
					// both sides have the group and IsEquals fails. Note that IsEquals sorts both
					// column lists in place.
					var tables =
						PairCollector.CollectPairs(oNodeTarget._tables, _tables,
						                           t => t.LogicalGroup,
						                           (t1, t2) => new {t1, t2});
// ReSharper disable SimplifyConditionalTernaryExpression
// ReSharper disable CompareOfFloatsByEqualityOperator
					if (tables.Any(p => p.t1 == null
					                    || (p.t2 == null
					                        && TargetType == TargetTypeInd.Table
					                        && Connection.ServerVersion.Major < 10)
					                    || (p.t2 != null && !p.t1.IsEquals(p.t2))
					                   ))
					{
						return true;
					}
					// Reached only when every table pair passed, so control falls to the final
					// false.
					break;
			}

// ReSharper restore CompareOfFloatsByEqualityOperator
// ReSharper restore SimplifyConditionalTernaryExpression
			return false;
		}

		#region Properties

		/// <summary>
		/// Type of target
		/// </summary>
		[DataMember]
		public TargetTypeInd TargetType { get; set; }

		/// <summary>
		/// Optional file name or table
		/// </summary>
		[DataMember]
		public string TargetName { get; set; }

		/// <summary>
		/// Sets a limit on the number of files that the event monitor can create
		/// </summary>
		[DataMember]
		public int MaxFiles { get; set; }

		/// <summary>
		/// The maximum file size corresponding to a maximum number of pages to be
		/// written into each log file of an event monitor
		/// </summary>
		[DataMember]
		public int MaxFileSize { get; set; }

		/// <summary>
		/// The size of the event monitor buffers, in pages
		/// </summary>
		public int BufferSize
		{
			get { return bufferSize; }
			set { bufferSize = value; }
		}

		/// <summary>
		/// Mode to write to file or pipe event monitor output buffers
		/// </summary>
		[DataMember]
		public IOModeInd IOMode { get; set; }

		/// <summary>
		/// Mode to write a file/a table event monitor
		/// </summary>
		[DataMember]
		public WriteModeInd WriteMode { get; set; }

		/// <summary>
		/// Specfies whether an event monitor is to be executed automatically whenever the database is activated.
		/// </summary>
		public bool Autostarted
		{
			get { return _autostarted; }
			set { _autostarted = value; }
		}

		/// <summary>
		/// Database partition number of the event monitor.
		/// </summary>
		[DataMember]
		public short DbPartitionNum { get; set; }

		/// <summary>
		/// Specify the scope of a deadlock event monitor
		/// </summary>
		[DataMember]
		public MonScopeInd MonScope { get; set; }

		public List<Event> Events
		{
			get { return _events; }
		}

		public List<EventTable> Tables
		{
			get { return _tables; }
		}

		/// <summary>
		/// Copied by CopyTo, but neither comparison in this class reads it, so a change in it alone
		/// asks for neither ALTER nor recreate here.
		/// </summary>
		[DataMember] private bool isActive;
		public bool IsActive
		{
			set { isActive = value; }
			get { return isActive; }
		}

		#endregion

		/// <summary>
		/// Fixed object kind for all instances of this node type.
		/// </summary>
		public override SQLObject ItemType
		{
			get { return SQLObject.EventMonitor; }
		}

		/// <summary>
		/// Fixed database kind for all instances of this node type.
		/// </summary>
		public override DBInd DBType
		{
			get { return DBInd.UDB; }
		}

		/// <summary>
		/// The base copy runs first, then this class's fields. The target must be a
		/// CNS2EventMonitor_UDB or the cast throws.
		/// </summary>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			var oNodeTarget = (CNS2EventMonitor_UDB) iNodeTarget;
			oNodeTarget.TargetType = TargetType;
			oNodeTarget.TargetName = TargetName;
			oNodeTarget.MaxFiles = MaxFiles;
			oNodeTarget.MaxFileSize = MaxFileSize;
			oNodeTarget.BufferSize = BufferSize;
			oNodeTarget.IOMode = IOMode;
			oNodeTarget.WriteMode = WriteMode;
			oNodeTarget.Autostarted = Autostarted;
			oNodeTarget.DbPartitionNum = DbPartitionNum;
			oNodeTarget.MonScope = MonScope;

			// Each event is cloned into a new list, so later edits to the copy's events do not
			// change this node's. A null source list is carried over as null.
			if (_events != null)
			{
				oNodeTarget._events = new List<Event>();
				foreach (var e in _events)
				{
					oNodeTarget._events.Add(e.Clone());
				}
			}
			else
			{
				oNodeTarget._events = null;
			}

			// As with _events, a fresh list receives each cloned table.
			if (_tables != null)
			{
				oNodeTarget._tables = new List<EventTable>();
				foreach (var e in _tables)
				{
					// Each table is cloned with oNodeTarget as its parent, so the copy's Table,
					// Tablespace and Script resolve names through the target node and not through
					// this one.
					oNodeTarget._tables.Add(e.Clone(oNodeTarget));
				}
			}
			else
			{
				oNodeTarget._tables = null;
			}

			// Copied through the field, which has the same effect as the IsActive setter.
			oNodeTarget.isActive = isActive;
		}

		#region Event class

		/// <summary>
		/// One monitored event type with its optional filter. For ChangeHistory the filter is kept
		/// as a list of ChangeHistoryEventInd values; for every other type it is kept as text.
		/// </summary>
		[DataContract]
		public class Event
		{
			/// <summary>
			/// Reverse of Keyword, built once from every enum value, so the Filter setter can turn
			/// SQL keywords back into values. Example: "DBCFGVALUES" maps to DbCfgValues and
			/// "UTILALL" maps to UtillAll.
			/// </summary>
			private static readonly Dictionary<string, ChangeHistoryEventInd> DictChangeHistoryEventInd =
				((IEnumerable<ChangeHistoryEventInd>) Enum.GetValues(typeof (ChangeHistoryEventInd)))
					.ToDictionary(e => Keyword(e),
					              e => e);

			/// <summary>
			/// The SQL keyword written for a change-history event value.
			/// </summary>
			private static string Keyword(ChangeHistoryEventInd e)
			{
				// Example: DdlSecurity gives "DDLSECURITY" and UtillAll gives "UTILALL". The
				// getter and setter of Filter both depend on this mapping, so changing it changes
				// what is scripted and what is parsed.
				return e == ChangeHistoryEventInd.UtillAll ? "UTILALL" : e.ToString().ToUpperInvariant();
			}

			[DataMember] private readonly EventMonitorTypeInd _type;

			/// <summary>
			/// Null for ChangeHistory events, which hold their filter in ChangeHistoryValues. That
			/// is why Clone checks it before copying.
			/// </summary>
			[DataMember] private readonly TextStorage _filter;

			/// <summary>
			/// The filter storage exists only for non-ChangeHistory types, so the type must be
			/// known at construction and cannot change later.
			/// </summary>
			public Event(EventMonitorTypeInd type)
			{
				_type = type;
				if(type != EventMonitorTypeInd.ChangeHistory)
					_filter = new TextStorage();
			}

			/// <summary>
			/// Parses the type name with ParseEventMonitorTypeInd and then uses the enum
			/// constructor, so the same filter rule applies.
			/// </summary>
			public Event(string type) : this(type.ParseEventMonitorTypeInd())
			{
			}

			/// <summary>
			/// Event monitor type
			/// </summary>
			public EventMonitorTypeInd Type
			{
				get { return _type; }
			}

			/// <summary>
			/// Matching historical events for "type" "CHANGE HISTORY"
			/// </summary>
			[DataMember]
			public List<ChangeHistoryEventInd> ChangeHistoryValues { get; set; }

			/// <summary>
			/// See monitor type
			/// </summary>
			public string Filter
			{
				get
				{
					// For any type other than ChangeHistory the stored text is returned as is, and
					// may be null or empty.
					if(_type != EventMonitorTypeInd.ChangeHistory)
						return _filter.Text;

					// Example: [Backup, UtillAll] gives "EVENT IN (BACKUP, UTILALL)". With no
					// list, str is null and concatenation treats it as empty, so the result is
					// "EVENT IN ()" and is never empty for ChangeHistory.
					var str = ChangeHistoryValues == null
						          ? null
						          : string.Join(", ",
						                        ChangeHistoryValues.Select(e => Keyword(e)).ToArray());
					return "EVENT IN (" + str + ")";
				}
				set {
					if (_type != EventMonitorTypeInd.ChangeHistory)
					{
						_filter.Text = value;
						return;
					}

					// A null value clears the list, after which the getter returns "EVENT IN ()".
					if(value == null)
					{
						ChangeHistoryValues = null;
						return;
					}

					// The parse starts at the first '(' so that the leading words, such as EVENT
					// IN, are not looked up. A value with no '(' makes IndexOf return -1, and
					// Substring then throws.
					var paranthesisIndex = value.IndexOf('(');
					// Each word after the parenthesis is uppercased and looked up. Example: "EVENT
					// IN (DdlAll, backup)" gives [DdlAll, Backup]. A word with no matching keyword
					// makes the dictionary indexer throw, and in that case the list is not
					// replaced.
					ChangeHistoryValues = Regex.Matches(value.Substring(paranthesisIndex), @"\w+").Cast<Match>()
						                           .Select(m => DictChangeHistoryEventInd[m.Value.ToUpperInvariant()])
						                           .ToList();
				}
			}

			/// <summary>
			/// Creates a copy of object
			/// </summary>
			/// <returns>A copy of instance</returns>
			public Event Clone()
			{
				// The constructor gives the copy its own filter storage when the type needs one,
				// so only the text is copied into it.
				var copy = new Event(_type);

				if (_filter != null)
					copy._filter.Text = _filter.Text;

				// A new list, so later edits to the copy's values do not reach this event.
				if (ChangeHistoryValues != null)
					copy.ChangeHistoryValues = new List<ChangeHistoryEventInd>(ChangeHistoryValues);
				return copy;
			}

			public bool IsEquals(Event oEvent)
			{
				// The types must match first. For non-ChangeHistory types the filter text is
				// compared exactly, including case and spacing.
				if (oEvent._type != _type)
					return false;
				if (_type != EventMonitorTypeInd.ChangeHistory)
					return oEvent.Filter == Filter;

				// For ChangeHistory a null list counts as empty, and order is ignored. Example:
				// [Load, Backup] equals [Backup, Load].
				var thisCHistory = ChangeHistoryValues ?? new List<ChangeHistoryEventInd>();
				var otherCHistory = oEvent.ChangeHistoryValues ?? new List<ChangeHistoryEventInd>();

				// The sort is done in place, so a non-null ChangeHistoryValues list on either
				// event is reordered by this comparison.
				thisCHistory.Sort();
				otherCHistory.Sort();
				return thisCHistory.SequenceEqual(otherCHistory);
			}

			public void Script(IScriptBuilder sb)
			{
				// The type fragment comes first, then an optional WHERE clause. Because the
				// ChangeHistory filter text is never empty, a ChangeHistory event always gets a
				// WHERE clause, even when its list is empty.
				sb.Append(_type.Script());
				var filter = Filter;
				if (!string.IsNullOrEmpty(filter))
				{
					sb.Append(" WHERE " + filter);
				}
				// Only the two package-cache types add a COLLECT clause, BASE DATA or DETAILED
				// DATA, after the filter.
				if (_type == EventMonitorTypeInd.PackageCache)
				{
					sb.Append(" COLLECT BASE DATA");
				}
				else if (_type == EventMonitorTypeInd.PackageCacheDetailed)
				{
					sb.Append(" COLLECT DETAILED DATA");
				}
			}
		}

		#endregion

		#region EventTable class

		/// <summary>
		/// Target-table settings for one logical group of an event monitor. Table and Tablespace
		/// are resolved through the parent node, which Clone replaces, and Script uses the parent's
		/// target type, monitor type and server version.
		/// </summary>
		[DataContract]
		public class EventTable
		{
			/// <summary>
			/// Columns each group gains from a given server version onward: a group's list for a
			/// version holds only what that version adds. GetGroupColumns merges every list whose
			/// version is at or below the server's. Groups without an entry here cannot be used
			/// with GetGroupColumns.
			/// </summary>
			static readonly Dictionary<GroupValuesInd, Dictionary<CNSVersion, List<string>>>
				GroupColumnsFrom = new Dictionary<GroupValuesInd, Dictionary<CNSVersion, List<string>>>
				                   {
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Bufferpool
						                   GroupValuesInd.Bufferpool,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "BLOCK_IOS",
									                   "BP_NAME",
									                   "DB_NAME",
									                   "DB_PATH",
									                   "DIRECT_READS",
									                   "DIRECT_READ_REQS",
									                   "DIRECT_READ_TIME",
									                   "DIRECT_WRITES",
									                   "DIRECT_WRITE_REQS",
									                   "DIRECT_WRITE_TIME",
									                   "EVENT_TIME",
									                   "EVMON_ACTIVATES",
									                   "EVMON_FLUSHES",
									                   "FILES_CLOSED",
									                   "PAGES_FROM_BLOCK_IOS",
									                   "PAGES_FROM_VECTORED_IOS",
									                   "PARTIAL_RECORD",
									                   "PHYSICAL_PAGE_MAPS",
									                   "POOL_ASYNC_DATA_READS",
									                   "POOL_ASYNC_DATA_READ_REQS",
									                   "POOL_ASYNC_DATA_WRITES",
									                   "POOL_ASYNC_INDEX_READS",
									                   "POOL_ASYNC_INDEX_READ_REQS",
									                   "POOL_ASYNC_INDEX_WRITES",
									                   "POOL_ASYNC_READ_TIME",
									                   "POOL_ASYNC_WRITE_TIME",
									                   "POOL_DATA_FROM_ESTORE",
									                   "POOL_DATA_L_READS",
									                   "POOL_DATA_P_READS",
									                   "POOL_DATA_TO_ESTORE",
									                   "POOL_DATA_WRITES",
									                   "POOL_INDEX_FROM_ESTORE",
									                   "POOL_INDEX_L_READS",
									                   "POOL_INDEX_P_READS",
									                   "POOL_INDEX_TO_ESTORE",
									                   "POOL_INDEX_WRITES",
									                   "POOL_NO_VICTIM_BUFFER",
									                   "POOL_READ_TIME",
									                   "POOL_WRITE_TIME",
									                   "UNREAD_PREFETCH_PAGES",
									                   "VECTORED_IOS"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1,
								                   new List<string>
								                   {
									                   "POOL_ASYNC_XDA_READS",
									                   "POOL_ASYNC_XDA_READ_REQS",
									                   "POOL_ASYNC_XDA_WRITES",
									                   "POOL_XDA_L_READS",
									                   "POOL_XDA_P_READS",
									                   "POOL_XDA_WRITES"
								                   }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Conn
						                   GroupValuesInd.Conn,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "ACC_CURS_BLK",
									                   "AGENT_ID",
									                   "APPL_ID",
									                   "APPL_PRIORITY",
									                   "APPL_PRIORITY_TYPE",
									                   "APPL_SECTION_INSERTS",
									                   "APPL_SECTION_LOOKUPS",
									                   "APPL_STATUS",
									                   "AUTHORITY_LVL",
									                   "BINDS_PRECOMPILES",
									                   "CAT_CACHE_HEAP_FULL",
									                   "CAT_CACHE_INSERTS",
									                   "CAT_CACHE_LOOKUPS",
									                   "CAT_CACHE_OVERFLOWS",
									                   "CAT_CACHE_SIZE_TOP",
									                   "COMMIT_SQL_STMTS",
									                   "COORD_NODE",
									                   "DDL_SQL_STMTS",
									                   "DEADLOCKS",
									                   "DIRECT_READS",
									                   "DIRECT_READ_REQS",
									                   "DIRECT_READ_TIME",
									                   "DIRECT_WRITES",
									                   "DIRECT_WRITE_REQS",
									                   "DIRECT_WRITE_TIME",
									                   "DISCONN_TIME",
									                   "DYNAMIC_SQL_STMTS",
									                   "ELAPSED_EXEC_TIME",
									                   "EVMON_FLUSHES",
									                   "FAILED_SQL_STMTS",
									                   "HASH_JOIN_OVERFLOWS",
									                   "HASH_JOIN_SMALL_OVERFLOWS",
									                   "INT_AUTO_REBINDS",
									                   "INT_COMMITS",
									                   "INT_DEADLOCK_ROLLBACKS",
									                   "INT_ROLLBACKS",
									                   "INT_ROWS_DELETED",
									                   "INT_ROWS_INSERTED",
									                   "INT_ROWS_UPDATED",
									                   "LOCK_ESCALS",
									                   "LOCK_TIMEOUTS",
									                   "LOCK_WAITS",
									                   "LOCK_WAIT_TIME",
									                   "PARTIAL_RECORD",
									                   "PKG_CACHE_INSERTS",
									                   "PKG_CACHE_LOOKUPS",
									                   "POOL_DATA_FROM_ESTORE",
									                   "POOL_DATA_L_READS",
									                   "POOL_DATA_P_READS",
									                   "POOL_DATA_TO_ESTORE",
									                   "POOL_DATA_WRITES",
									                   "POOL_INDEX_FROM_ESTORE",
									                   "POOL_INDEX_L_READS",
									                   "POOL_INDEX_P_READS",
									                   "POOL_INDEX_TO_ESTORE",
									                   "POOL_INDEX_WRITES",
									                   "POOL_READ_TIME",
									                   "POOL_TEMP_DATA_L_READS",
									                   "POOL_TEMP_DATA_P_READS",
									                   "POOL_TEMP_INDEX_L_READS",
									                   "POOL_TEMP_INDEX_P_READS",
									                   "POOL_WRITE_TIME",
									                   "PREFETCH_WAIT_TIME",
									                   "PRIV_WORKSPACE_NUM_OVERFLOWS",
									                   "PRIV_WORKSPACE_SECTION_INSERTS",
									                   "PRIV_WORKSPACE_SECTION_LOOKUPS",
									                   "PRIV_WORKSPACE_SIZE_TOP",
									                   "REJ_CURS_BLK",
									                   "ROLLBACK_SQL_STMTS",
									                   "ROWS_DELETED",
									                   "ROWS_INSERTED",
									                   "ROWS_READ",
									                   "ROWS_SELECTED",
									                   "ROWS_UPDATED",
									                   "ROWS_WRITTEN",
									                   "SELECT_SQL_STMTS",
									                   "SEQUENCE_NO",
									                   "SHR_WORKSPACE_NUM_OVERFLOWS",
									                   "SHR_WORKSPACE_SECTION_INSERTS",
									                   "SHR_WORKSPACE_SECTION_LOOKUPS",
									                   "SHR_WORKSPACE_SIZE_TOP",
									                   "SORT_OVERFLOWS",
									                   "STATIC_SQL_STMTS",
									                   "SYSTEM_CPU_TIME",
									                   "TOTAL_HASH_JOINS",
									                   "TOTAL_HASH_LOOPS",
									                   "TOTAL_SORTS",
									                   "TOTAL_SORT_TIME",
									                   "UID_SQL_STMTS",
									                   "UNREAD_PREFETCH_PAGES",
									                   "USER_CPU_TIME",
									                   "X_LOCK_ESCALS"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string>
								                                    {
									                                    "POOL_TEMP_XDA_L_READS",
									                                    "POOL_TEMP_XDA_P_READS",
									                                    "POOL_XDA_L_READS",
									                                    "POOL_XDA_P_READS",
									                                    "POOL_XDA_WRITES",
									                                    "XQUERY_STMTS"
								                                    }
								                   },
							                   {
								                   CNSVersion.V9_5, new List<string>
								                                    {
									                                    "AUTHORITY_BITMAP",
									                                    "OLAP_FUNC_OVERFLOWS",
									                                    "TOTAL_OLAP_FUNCS"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Connheader
						                   GroupValuesInd.Connheader,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0, new List<string>
								                                    {
									                                    "AGENT_ID",
									                                    "APPL_ID",
									                                    "APPL_NAME",
									                                    "AUTH_ID",
									                                    "CLIENT_DB_ALIAS",
									                                    "CLIENT_NNAME",
									                                    "CLIENT_PID",
									                                    "CLIENT_PLATFORM",
									                                    "CLIENT_PRDID",
									                                    "CLIENT_PROTOCOL",
									                                    "CODEPAGE_ID",
									                                    "CONN_TIME",
									                                    "CORR_TOKEN",
									                                    "EXECUTION_ID",
									                                    "SEQUENCE_NO",
									                                    "TERRITORY_CODE"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Connmemuse
						                   GroupValuesInd.Connmemuse,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0, new List<string>
								                                    {
									                                    "EVMON_FLUSHES",
									                                    "POOL_CUR_SIZE",
									                                    "POOL_ID",
									                                    "POOL_MAX_SIZE",
									                                    "POOL_WATERMARK"
								                                    }
								                   },
							                   {
								                   CNSVersion.V9_5, new List<string>
								                                    {
									                                    "APPL_ID",
									                                    "POOL_LIST_ID"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Control
						                   GroupValuesInd.Control,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string> {"EVENT_MONITOR_NAME", "MESSAGE", "MESSAGE_TIME"}
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Db
						                   GroupValuesInd.Db,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "APPL_SECTION_INSERTS",
									                   "APPL_SECTION_LOOKUPS",
									                   "BINDS_PRECOMPILES",
									                   "CATALOG_NODE",
									                   "CATALOG_NODE_NAME",
									                   "CAT_CACHE_HEAP_FULL",
									                   "CAT_CACHE_INSERTS",
									                   "CAT_CACHE_LOOKUPS",
									                   "CAT_CACHE_OVERFLOWS",
									                   "CAT_CACHE_SIZE_TOP",
									                   "COMMIT_SQL_STMTS",
									                   "CONNECTIONS_TOP",
									                   "DB_HEAP_TOP",
									                   "DDL_SQL_STMTS",
									                   "DEADLOCKS",
									                   "DIRECT_READS",
									                   "DIRECT_READ_REQS",
									                   "DIRECT_READ_TIME",
									                   "DIRECT_WRITES",
									                   "DIRECT_WRITE_REQS",
									                   "DIRECT_WRITE_TIME",
									                   "DISCONN_TIME",
									                   "DYNAMIC_SQL_STMTS",
									                   "ELAPSED_EXEC_TIME",
									                   "EVMON_ACTIVATES",
									                   "EVMON_FLUSHES",
									                   "FAILED_SQL_STMTS",
									                   "FILES_CLOSED",
									                   "HASH_JOIN_OVERFLOWS",
									                   "HASH_JOIN_SMALL_OVERFLOWS",
									                   "INT_AUTO_REBINDS",
									                   "INT_COMMITS",
									                   "INT_ROLLBACKS",
									                   "INT_ROWS_DELETED",
									                   "INT_ROWS_INSERTED",
									                   "INT_ROWS_UPDATED",
									                   "LOCK_ESCALS",
									                   "LOCK_TIMEOUTS",
									                   "LOCK_WAITS",
									                   "LOCK_WAIT_TIME",
									                   "LOG_FILE_ARCHIVE",
									                   "LOG_FILE_NUM_CURR",
									                   "LOG_FILE_NUM_FIRST",
									                   "LOG_FILE_NUM_LAST",
									                   "LOG_HELD_BY_DIRTY_PAGES",
									                   "LOG_READS",
									                   "LOG_READ_TIME",
									                   "LOG_TO_REDO_FOR_RECOVERY",
									                   "LOG_WRITES",
									                   "LOG_WRITE_TIME",
									                   "NUM_LOG_BUFF_FULL",
									                   "NUM_LOG_DATA_IN_BUFF",
									                   "NUM_LOG_PART_PAGE_IO",
									                   "NUM_LOG_READ_IO",
									                   "NUM_LOG_WRITE_IO",
									                   "PARTIAL_RECORD",
									                   "PKG_CACHE_INSERTS",
									                   "PKG_CACHE_LOOKUPS",
									                   "PKG_CACHE_NUM_OVERFLOWS",
									                   "PKG_CACHE_SIZE_TOP",
									                   "POOL_ASYNC_DATA_READS",
									                   "POOL_ASYNC_DATA_READ_REQS",
									                   "POOL_ASYNC_DATA_WRITES",
									                   "POOL_ASYNC_INDEX_READS",
									                   "POOL_ASYNC_INDEX_READ_REQS",
									                   "POOL_ASYNC_INDEX_WRITES",
									                   "POOL_ASYNC_READ_TIME",
									                   "POOL_ASYNC_WRITE_TIME",
									                   "POOL_DATA_FROM_ESTORE",
									                   "POOL_DATA_L_READS",
									                   "POOL_DATA_P_READS",
									                   "POOL_DATA_TO_ESTORE",
									                   "POOL_DATA_WRITES",
									                   "POOL_DRTY_PG_STEAL_CLNS",
									                   "POOL_DRTY_PG_THRSH_CLNS",
									                   "POOL_INDEX_FROM_ESTORE",
									                   "POOL_INDEX_L_READS",
									                   "POOL_INDEX_P_READS",
									                   "POOL_INDEX_TO_ESTORE",
									                   "POOL_INDEX_WRITES",
									                   "POOL_LSN_GAP_CLNS",
									                   "POOL_NO_VICTIM_BUFFER",
									                   "POOL_READ_TIME",
									                   "POOL_TEMP_DATA_L_READS",
									                   "POOL_TEMP_DATA_P_READS",
									                   "POOL_TEMP_INDEX_L_READS",
									                   "POOL_TEMP_INDEX_P_READS",
									                   "POOL_WRITE_TIME",
									                   "PREFETCH_WAIT_TIME",
									                   "PRIV_WORKSPACE_NUM_OVERFLOWS",
									                   "PRIV_WORKSPACE_SECTION_INSERTS",
									                   "PRIV_WORKSPACE_SECTION_LOOKUPS",
									                   "PRIV_WORKSPACE_SIZE_TOP",
									                   "ROLLBACK_SQL_STMTS",
									                   "ROWS_DELETED",
									                   "ROWS_INSERTED",
									                   "ROWS_READ",
									                   "ROWS_SELECTED",
									                   "ROWS_UPDATED",
									                   "SEC_LOG_USED_TOP",
									                   "SELECT_SQL_STMTS",
									                   "SERVER_PLATFORM",
									                   "SHR_WORKSPACE_NUM_OVERFLOWS",
									                   "SHR_WORKSPACE_SECTION_INSERTS",
									                   "SHR_WORKSPACE_SECTION_LOOKUPS",
									                   "SHR_WORKSPACE_SIZE_TOP",
									                   "SORT_OVERFLOWS",
									                   "SORT_SHRHEAP_TOP",
									                   "STATIC_SQL_STMTS",
									                   "TOTAL_CONS",
									                   "TOTAL_HASH_JOINS",
									                   "TOTAL_HASH_LOOPS",
									                   "TOTAL_SORTS",
									                   "TOTAL_SORT_TIME",
									                   "TOT_LOG_USED_TOP",
									                   "UID_SQL_STMTS",
									                   "UNREAD_PREFETCH_PAGES",
									                   "X_LOCK_ESCALS"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string>
								                                    {
									                                    "POOL_ASYNC_XDA_READS",
									                                    "POOL_ASYNC_XDA_READ_REQS",
									                                    "POOL_ASYNC_XDA_WRITES",
									                                    "POOL_TEMP_XDA_L_READS",
									                                    "POOL_TEMP_XDA_P_READS",
									                                    "POOL_XDA_L_READS",
									                                    "POOL_XDA_P_READS",
									                                    "POOL_XDA_WRITES",
									                                    "POST_SHRTHRESHOLD_HASH_JOINS",
									                                    "POST_SHRTHRESHOLD_SORTS",
									                                    "XQUERY_STMTS"
								                                    }
								                   },
							                   {
								                   CNSVersion.V9_5, new List<string>
								                                    {
									                                    "ASYNC_RUNSTATS",
									                                    "BLOCKS_PENDING_CLEANUP",
									                                    "NUM_THRESHOLD_VIOLATIONS",
									                                    "OLAP_FUNC_OVERFLOWS",
									                                    "STATS_CACHE_SIZE",
									                                    "STATS_FABRICATE_TIME",
									                                    "STATS_FABRICATIONS",
									                                    "SYNC_RUNSTATS",
									                                    "SYNC_RUNSTATS_TIME",
									                                    "TOTAL_OLAP_FUNCS"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Dbmemuse
						                   GroupValuesInd.Dbmemuse,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "EVMON_ACTIVATES",
									                   "EVMON_FLUSHES",
									                   "POOL_CUR_SIZE",
									                   "POOL_ID",
									                   "POOL_MAX_SIZE",
									                   "POOL_WATERMARK"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string> {"POOL_SECONDARY_ID"}
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Deadlock
						                   GroupValuesInd.Deadlock,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "DEADLOCK_ID",
									                   "DL_CONNS",
									                   "EVMON_ACTIVATES",
									                   "ROLLED_BACK_AGENT_ID",
									                   "ROLLED_BACK_APPL_ID",
									                   "ROLLED_BACK_PARTICIPANT_NO",
									                   "ROLLED_BACK_SEQUENCE_NO",
									                   "START_TIME"
								                   }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Dlconn
						                   GroupValuesInd.Dlconn,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "AGENT_ID",
									                   "APPL_ID",
									                   "APPL_ID_HOLDING_LK",
									                   "BLOCKING_CURSOR",
									                   "CREATOR",
									                   "CURSOR_NAME",
									                   "DEADLOCK_ID",
									                   "EVMON_ACTIVATES",
									                   "LOCKS_HELD",
									                   "LOCKS_IN_LIST",
									                   "LOCK_ATTRIBUTES",
									                   "LOCK_COUNT",
									                   "LOCK_CURRENT_MODE",
									                   "LOCK_ESCALATION",
									                   "LOCK_HOLD_COUNT",
									                   "LOCK_MODE",
									                   "LOCK_MODE_REQUESTED",
									                   "LOCK_NAME",
									                   "LOCK_NODE",
									                   "LOCK_OBJECT_NAME",
									                   "LOCK_OBJECT_TYPE",
									                   "LOCK_RELEASE_FLAGS",
									                   "LOCK_WAIT_START_TIME",
									                   "PACKAGE_NAME",
									                   "PARTICIPANT_NO",
									                   "PARTICIPANT_NO_HOLDING_LK",
									                   "SECTION_NUMBER",
									                   "SEQUENCE_NO",
									                   "SEQUENCE_NO_HOLDING_LK",
									                   "START_TIME",
									                   "STMT_OPERATION",
									                   "STMT_TEXT",
									                   "STMT_TYPE",
									                   "TABLESPACE_NAME",
									                   "TABLE_NAME",
									                   "TABLE_SCHEMA"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string> {"DATA_PARTITION_ID"}
								                   },
							                   {
								                   CNSVersion.V9_5, new List<string>
								                                    {
									                                    "TPMON_ACC_STR",
									                                    "TPMON_CLIENT_APP",
									                                    "TPMON_CLIENT_USERID",
									                                    "TPMON_CLIENT_WKSTN"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Dllock
						                   GroupValuesInd.Dllock,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "DEADLOCK_ID",
									                   "EVMON_ACTIVATES",
									                   "LOCK_ATTRIBUTES",
									                   "LOCK_COUNT",
									                   "LOCK_CURRENT_MODE",
									                   "LOCK_ESCALATION",
									                   "LOCK_HOLD_COUNT",
									                   "LOCK_MODE",
									                   "LOCK_NAME",
									                   "LOCK_OBJECT_NAME",
									                   "LOCK_OBJECT_TYPE",
									                   "LOCK_RELEASE_FLAGS",
									                   "LOCK_STATUS",
									                   "PARTICIPANT_NO",
									                   "TABLESPACE_NAME",
									                   "TABLE_FILE_ID",
									                   "TABLE_NAME",
									                   "TABLE_SCHEMA"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string> {"DATA_PARTITION_ID"}
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Stmt
						                   GroupValuesInd.Stmt,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "AGENTS_TOP",
									                   "AGENT_ID",
									                   "APPL_ID",
									                   "BLOCKING_CURSOR",
									                   "CONSISTENCY_TOKEN",
									                   "CREATOR",
									                   "CURSOR_NAME",
									                   "EVMON_FLUSHES",
									                   "FETCH_COUNT",
									                   "INT_ROWS_DELETED",
									                   "INT_ROWS_INSERTED",
									                   "INT_ROWS_UPDATED",
									                   "PACKAGE_NAME",
									                   "PACKAGE_VERSION_ID",
									                   "PARTIAL_RECORD",
									                   "POOL_DATA_L_READS",
									                   "POOL_DATA_P_READS",
									                   "POOL_INDEX_L_READS",
									                   "POOL_INDEX_P_READS",
									                   "POOL_TEMP_DATA_L_READS",
									                   "POOL_TEMP_DATA_P_READS",
									                   "POOL_TEMP_INDEX_L_READS",
									                   "POOL_TEMP_INDEX_P_READS",
									                   "ROWS_READ",
									                   "ROWS_WRITTEN",
									                   "SECTION_NUMBER",
									                   "SEQUENCE_NO",
									                   "SORT_OVERFLOWS",
									                   "SQLCABC",
									                   "SQLCAID",
									                   "SQLCODE",
									                   "SQLERRD1",
									                   "SQLERRD2",
									                   "SQLERRD3",
									                   "SQLERRD4",
									                   "SQLERRD5",
									                   "SQLERRD6",
									                   "SQLERRM",
									                   "SQLERRP",
									                   "SQLSTATE",
									                   "SQLWARN",
									                   "SQL_REQ_ID",
									                   "START_TIME",
									                   "STMT_OPERATION",
									                   "STMT_TEXT",
									                   "STMT_TYPE",
									                   "STOP_TIME",
									                   "SYSTEM_CPU_TIME",
									                   "TOTAL_SORTS",
									                   "TOTAL_SORT_TIME",
									                   "USER_CPU_TIME"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string>
								                                    {
									                                    "POOL_TEMP_XDA_L_READS",
									                                    "POOL_TEMP_XDA_P_READS",
									                                    "POOL_XDA_L_READS",
									                                    "POOL_XDA_P_READS"
								                                    }
								                   },
							                   {
								                   CNSVersion.V9_5, new List<string>
								                                    {
									                                    "STATS_FABRICATE_TIME",
									                                    "SYNC_RUNSTATS_TIME"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Stmthist
						                   GroupValuesInd.Stmthist,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0, new List<string>
								                                    {
									                                    "APPL_ID",
									                                    "COMP_ENV_DESC",
									                                    "CREATOR",
									                                    "DEADLOCK_ID",
									                                    "EVMON_ACTIVATES",
									                                    "PACKAGE_NAME",
									                                    "PACKAGE_VERSION_ID",
									                                    "PARTICIPANT_NO",
									                                    "SECTION_NUMBER",
									                                    "SEQUENCE_NO",
									                                    "STMT_FIRST_USE_TIME",
									                                    "STMT_HISTORY_ID",
									                                    "STMT_INVOCATION_ID",
									                                    "STMT_ISOLATION",
									                                    "STMT_LAST_USE_TIME",
									                                    "STMT_LOCK_TIMEOUT",
									                                    "STMT_NEST_LEVEL",
									                                    "STMT_PKGCACHE_ID",
									                                    "STMT_QUERY_ID",
									                                    "STMT_SOURCE_ID",
									                                    "STMT_TEXT",
									                                    "STMT_TYPE"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Stmtvals
						                   GroupValuesInd.Stmtvals,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0, new List<string>
								                                    {
									                                    "APPL_ID",
									                                    "DEADLOCK_ID",
									                                    "EVMON_ACTIVATES",
									                                    "PARTICIPANT_NO",
									                                    "SEQUENCE_NO",
									                                    "STMT_HISTORY_ID",
									                                    "STMT_VALUE_DATA",
									                                    "STMT_VALUE_INDEX",
									                                    "STMT_VALUE_ISNULL",
									                                    "STMT_VALUE_ISREOPT",
									                                    "STMT_VALUE_TYPE"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Table
						                   GroupValuesInd.Table,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0, new List<string>
								                                    {
									                                    "DATA_OBJECT_PAGES",
									                                    "EVENT_TIME",
									                                    "EVMON_ACTIVATES",
									                                    "EVMON_FLUSHES",
									                                    "INDEX_OBJECT_PAGES",
									                                    "LOB_OBJECT_PAGES",
									                                    "LONG_OBJECT_PAGES",
									                                    "OVERFLOW_ACCESSES",
									                                    "PAGE_REORGS",
									                                    "PARTIAL_RECORD",
									                                    "ROWS_READ",
									                                    "ROWS_WRITTEN",
									                                    "TABLESPACE_ID",
									                                    "TABLE_NAME",
									                                    "TABLE_SCHEMA",
									                                    "TABLE_TYPE"
								                                    }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string>
								                                    {
									                                    "DATA_PARTITION_ID",
									                                    "XDA_OBJECT_PAGES"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Tablespace
						                   GroupValuesInd.Tablespace,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0,
								                   new List<string>
								                   {
									                   "DIRECT_READS",
									                   "DIRECT_READ_REQS",
									                   "DIRECT_READ_TIME",
									                   "DIRECT_WRITES",
									                   "DIRECT_WRITE_REQS",
									                   "DIRECT_WRITE_TIME",
									                   "EVENT_TIME",
									                   "EVMON_ACTIVATES",
									                   "EVMON_FLUSHES",
									                   "FILES_CLOSED",
									                   "PARTIAL_RECORD",
									                   "POOL_ASYNC_DATA_READS",
									                   "POOL_ASYNC_DATA_READ_REQS",
									                   "POOL_ASYNC_DATA_WRITES",
									                   "POOL_ASYNC_INDEX_READS",
									                   "POOL_ASYNC_INDEX_READ_REQS",
									                   "POOL_ASYNC_INDEX_WRITES",
									                   "POOL_ASYNC_READ_TIME",
									                   "POOL_ASYNC_WRITE_TIME",
									                   "POOL_DATA_FROM_ESTORE",
									                   "POOL_DATA_L_READS",
									                   "POOL_DATA_P_READS",
									                   "POOL_DATA_TO_ESTORE",
									                   "POOL_DATA_WRITES",
									                   "POOL_INDEX_FROM_ESTORE",
									                   "POOL_INDEX_L_READS",
									                   "POOL_INDEX_P_READS",
									                   "POOL_INDEX_TO_ESTORE",
									                   "POOL_INDEX_WRITES",
									                   "POOL_NO_VICTIM_BUFFER",
									                   "POOL_READ_TIME",
									                   "POOL_WRITE_TIME",
									                   "TABLESPACE_FS_CACHING",
									                   "TABLESPACE_NAME",
									                   "UNREAD_PREFETCH_PAGES"
								                   }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string>
								                                    {
									                                    "POOL_ASYNC_XDA_READS",
									                                    "POOL_ASYNC_XDA_READ_REQS",
									                                    "POOL_ASYNC_XDA_WRITES",
									                                    "POOL_XDA_L_READS",
									                                    "POOL_XDA_P_READS",
									                                    "POOL_XDA_WRITES"
								                                    }
								                   }
						                   }
					                   },
					                   { // CNS2EventMonitor_UDB.GroupValuesInd.Xact
						                   GroupValuesInd.Xact,
						                   new Dictionary<CNSVersion, List<string>>
						                   {
							                   {
								                   CNSVersion.V8_0, new List<string>
								                                    {
									                                    "AGENT_ID",
									                                    "APPL_ID",
									                                    "EVMON_FLUSHES",
									                                    "LOCKS_HELD_TOP",
									                                    "LOCK_ESCALS",
									                                    "LOCK_WAIT_TIME",
									                                    "PARTIAL_RECORD",
									                                    "PREV_UOW_STOP_TIME",
									                                    "ROWS_READ",
									                                    "ROWS_WRITTEN",
									                                    "SEQUENCE_NO",
									                                    "STOP_TIME",
									                                    "SYSTEM_CPU_TIME",
									                                    "UOW_LOG_SPACE_USED",
									                                    "UOW_START_TIME",
									                                    "UOW_STATUS",
									                                    "USER_CPU_TIME",
									                                    "X_LOCK_ESCALS"
								                                    }
								                   },
							                   {
								                   CNSVersion.V9_1, new List<string>
								                                    {
									                                    "TPMON_ACC_STR",
									                                    "TPMON_CLIENT_APP",
									                                    "TPMON_CLIENT_USERID",
									                                    "TPMON_CLIENT_WKSTN"
								                                    }
								                   }
						                   }
					                   }
				                   };

			/// <summary>
			/// Columns a group loses after a given version. GetGroupColumns removes a list only for
			/// versions strictly below the server's, so the columns are still reported on the
			/// version named here and dropped from the next one on.
			/// </summary>
			static readonly Dictionary<GroupValuesInd, Dictionary<CNSVersion, List<string>>>
				GroupColumnsTo = new Dictionary<GroupValuesInd, Dictionary<CNSVersion, List<string>>>
				                 {
					                 { // CNS2EventMonitor_UDB.GroupValuesInd.Bufferpool
						                 GroupValuesInd.Bufferpool,
						                 new Dictionary<CNSVersion, List<string>>
						                 {
							                 {
								                 CNSVersion.V9_1, new List<string>
								                                  {
									                                  "PHYSICAL_PAGE_MAPS",
									                                  "POOL_DATA_FROM_ESTORE",
									                                  "POOL_DATA_TO_ESTORE",
									                                  "POOL_INDEX_FROM_ESTORE",
									                                  "POOL_INDEX_TO_ESTORE"
								                                  }
								                 }
						                 }
					                 },
					                 { // CNS2EventMonitor_UDB.GroupValuesInd.Conn
						                 GroupValuesInd.Conn,
						                 new Dictionary<CNSVersion, List<string>>
						                 {
							                 {
								                 CNSVersion.V9_1, new List<string>
								                                  {
									                                  "POOL_DATA_FROM_ESTORE",
									                                  "POOL_DATA_TO_ESTORE",
									                                  "POOL_INDEX_FROM_ESTORE",
									                                  "POOL_INDEX_TO_ESTORE"
								                                  }
								                 },
							                 {
								                 CNSVersion.V9_5, new List<string>
								                                  {
									                                  "PRIV_WORKSPACE_NUM_OVERFLOWS",
									                                  "PRIV_WORKSPACE_SECTION_INSERTS",
									                                  "PRIV_WORKSPACE_SECTION_LOOKUPS",
									                                  "PRIV_WORKSPACE_SIZE_TOP",
									                                  "SHR_WORKSPACE_NUM_OVERFLOWS",
									                                  "SHR_WORKSPACE_SECTION_INSERTS",
									                                  "SHR_WORKSPACE_SECTION_LOOKUPS",
									                                  "SHR_WORKSPACE_SIZE_TOP"
								                                  }
								                 }
						                 }
					                 },
					                 { // CNS2EventMonitor_UDB.GroupValuesInd.Db
						                 GroupValuesInd.Db,
						                 new Dictionary<CNSVersion, List<string>>
						                 {
							                 {
								                 CNSVersion.V9_1, new List<string>
								                                  {
									                                  "POOL_DATA_FROM_ESTORE",
									                                  "POOL_DATA_TO_ESTORE",
									                                  "POOL_INDEX_FROM_ESTORE",
									                                  "POOL_INDEX_TO_ESTORE"
								                                  }
								                 },
							                 {
								                 CNSVersion.V9_5, new List<string>
								                                  {
									                                  "PRIV_WORKSPACE_NUM_OVERFLOWS",
									                                  "PRIV_WORKSPACE_SECTION_INSERTS",
									                                  "PRIV_WORKSPACE_SECTION_LOOKUPS",
									                                  "PRIV_WORKSPACE_SIZE_TOP",
									                                  "SHR_WORKSPACE_NUM_OVERFLOWS",
									                                  "SHR_WORKSPACE_SECTION_INSERTS",
									                                  "SHR_WORKSPACE_SECTION_LOOKUPS",
									                                  "SHR_WORKSPACE_SIZE_TOP"
								                                  }
								                 }
						                 }
					                 },
					                 { // CNS2EventMonitor_UDB.GroupValuesInd.Tablespace
						                 GroupValuesInd.Tablespace,
						                 new Dictionary<CNSVersion, List<string>>
						                 {
							                 {
								                 CNSVersion.V9_1, new List<string>
								                                  {
									                                  "POOL_DATA_FROM_ESTORE",
									                                  "POOL_DATA_TO_ESTORE",
									                                  "POOL_INDEX_FROM_ESTORE",
									                                  "POOL_INDEX_TO_ESTORE"
								                                  }
								                 }
						                 }
					                 }
				                 };

			/// <summary>
			/// The columns the user wants kept. Script emits them directly under INCLUDES or emits
			/// the rest of the group under EXCLUDES, depending on Include. IsEquals sorts this list
			/// in place.
			/// </summary>
			[DataMember] private List<string> _columns = new List<string>();

			/// <summary>
			/// Three states: true scripts INCLUDES, false scripts EXCLUDES, and null omits the
			/// column clause entirely. New tables start with true.
			/// </summary>
			[DataMember] private bool? _include = true;

			/// <summary>
			/// The owning monitor. Table, Tablespace and Script all read from it, so a table must
			/// not be shared between monitors; Clone takes the new owner instead.
			/// </summary>
			[DataMember] private readonly CNS2EventMonitor_UDB _parent;

			/// <summary>
			/// Unresolved table id. The Table property returns it through the parent's GetMapped
			/// and RealTable returns it as stored.
			/// </summary>
			[DataMember] private NodeId _table;
			/// <summary>
			/// New tables start with TRUNC enabled; it is scripted only for general monitors.
			/// </summary>
			[DataMember] private bool _truncated = true;

			/// <summary>
			/// Raw tablespace name; the Tablespace property resolves it through the parent's
			/// GetMapped.
			/// </summary>
			[DataMember] private string _tablespace;

			/// <summary>
			/// The parent must be set here because the field is readonly; there is no other way to
			/// attach a table to a monitor.
			/// </summary>
			public EventTable(CNS2EventMonitor_UDB parent)
			{
				_parent = parent;
			}

			/// <summary>
			/// Equivelent to GROUP BY of tables to event monitor tables
			/// </summary>
			[DataMember]
			public GroupValuesInd LogicalGroup { get; set; }

			/// <summary>
			/// Target table for this event group
			/// </summary>
			public NodeId Table
			{
				// The getter returns the value resolved through the parent, while the setter
				// stores the raw id, so the value read back can differ from the value written.
				get { return _parent.GetMapped(_table, (NodeId) null); }
				set { _table = value; }
			}

			/// <summary>
			/// Target table for this event group
			/// </summary>
			public NodeId RealTable
			{
				// The stored id without the parent lookup, for callers that need the unresolved
				// value.
				get { return _table; }
			}

			/// <summary>
			/// Tablespace for target table
			/// </summary>
			public string Tablespace
			{
				// Resolved through the parent like Table, and the setter likewise stores the raw
				// name.
				get { return _parent.GetMapped(_tablespace, SQLObject.Tablespace, (NodeId) null); }
				set { _tablespace = value; }
			}

			/// <summary>
			/// The PCTDEACTIVATE  option for an event monitor controls whether the 
			/// event monitor deactivates automatically when the target table 
			/// 80% full.
			/// </summary>
			[DataMember]
			public short PctDeactivate { get; set; }

			/// <summary>
			/// Specifies whether the target table should be truncated
			/// </summary>
			public bool Truncated
			{
				get { return _truncated; }
				set { _truncated = value; }
			}

			/// <summary>
			/// List of columns for table records
			/// </summary>
			public List<string> TableColumns
			{
				get { return _columns; }
			}

			/// <summary>
			/// Specifies the set of columns to be included or excluded from the event monitor's primary table
			/// </summary>
			public bool? Include
			{
				get { return _include; }
				set { _include = value; }
			}

			/// <summary>
			/// Copies the raw id and tablespace fields, not the resolved properties, so the clone
			/// resolves them again through its new parent. The column list is copied into a new
			/// list.
			/// </summary>
			public EventTable Clone(CNS2EventMonitor_UDB parent)
			{
				return new EventTable(parent)
				       {
					       LogicalGroup = LogicalGroup,
					       _table = _table,
					       _tablespace = _tablespace,
					       PctDeactivate = PctDeactivate,
					       Truncated = Truncated,
					       _columns = new List<string>(_columns),
					       Include = Include
				       };
			}

			/// <summary>
			/// Compares the resolved Tablespace and Table, so two tables whose raw ids differ but
			/// resolve to the same object compare equal. Include is not part of the comparison.
			/// </summary>
			public bool IsEquals(EventTable oETable)
			{
				if (oETable.LogicalGroup != LogicalGroup
				    || oETable.Tablespace != Tablespace
				    || oETable.PctDeactivate != PctDeactivate
				    || oETable.Truncated != Truncated
				    || !Equals(oETable.Table, Table))
				{
					return false;
				}
				// Both column lists are sorted in place before the ordered comparison, so column
				// order never counts and both tables keep the sorted order afterwards.
				_columns.Sort();
				oETable._columns.Sort();
				return _columns.SequenceEqual(oETable._columns);
			}

			public void Script(IScriptBuilder sb)
			{
				// An unformatted event table has no per-group keyword, so the output starts
				// directly with the parenthesized options.
				if (_parent.TargetType != TargetTypeInd.UnformattedEventTable)
				{
					sb.Append(LogicalGroup.Script());
					sb.Append(" ");
				}
				// Collects the options in output order: TABLE, IN, PCTDEACTIVATE, then TRUNC and
				// the column clause, which appear only for general monitors.
				var lstParts = new List<string>();

				// Uses the resolved Table; when it resolves to null, the TABLE option is left out.
				if (Table != null)
				{
					lstParts.Add("TABLE " + _parent.QuoteId(Table));
				}
				if (Tablespace != null)
				{
					lstParts.Add("IN " + ((CNSNode) _parent).Quote(Tablespace));
				}

				// Always emitted, even when the value is the default 0.
				lstParts.Add("PCTDEACTIVATE " + PctDeactivate.ToString());

				// TRUNC and column lists are scripted only when EventMonitorType.IsGeneral()
				// holds; other monitor types get the table, tablespace and PCTDEACTIVATE options
				// only.
				if (_parent.EventMonitorType.IsGeneral())
				{
					if (Truncated)
					{
						lstParts.Add("TRUNC");
					}
					IEnumerable<string> nameSet = null;
					// Example, with group columns {A, B, C} and TableColumns {A}: true gives
					// INCLUDES (A), false gives EXCLUDES (B, C), and null gives no column clause.
					// The group's column list comes from GetGroupColumns at the parent
					// connection's server version.
					if (Include.HasValue)
					{
						if (Include.GetValueOrDefault())
						{
							nameSet = GetGroupColumns(LogicalGroup, _parent.Connection.ServerVersion)
								.Intersect(TableColumns);
						}
						else
						{
							nameSet = GetGroupColumns(LogicalGroup, _parent.Connection.ServerVersion)
								.Except(TableColumns);
						}
					}
					// ReSharper disable ConditionIsAlwaysTrueOrFalse
					if (nameSet != null)
						// ReSharper restore ConditionIsAlwaysTrueOrFalse
					{
						// Names are quoted through the parent and joined with ", ". An empty set
						// still gives "INCLUDES ()" or "EXCLUDES ()".
						lstParts.Add(
							(Include.GetValueOrDefault() == true ? "INCLUDES" : "EXCLUDES") + " ("
							+ string.Join(", ", nameSet.Select(str => ((CNSNode) _parent).Quote(str)).ToArray()) + ")");
					}
				}
				// Example on a server for which CompareTo("9.5") is at most 0, with parts TABLE T
				// and PCTDEACTIVATE 100: "(TABLE T,\r\n      PCTDEACTIVATE 100)". On a later
				// server the comma is left out and only the line break separates the parts.
				sb.Append("(");
				// V8 : ','
				// V9.7 : <newline> (less indent)
				var sep = "\r\n      ";
				if (_parent.Connection.ServerVersion.CompareTo("9.5") <= 0)
				{
					sep = "," + sep;
				}
				sb.Append(string.Join(sep, lstParts.ToArray()));
				sb.Append(")");
			}

			/// <summary>
			/// Builds the column list for one group at one server version: every "From" list with a
			/// version at or below the server's, minus every "To" list with a version strictly
			/// below it. Example: Bufferpool at V9_1 still includes PHYSICAL_PAGE_MAPS, but at V9_5
			/// it is removed.
			/// </summary>
			public static IEnumerable<string> GetGroupColumns(GroupValuesInd groupValue, ICNSVersion version)
			{
				// The indexer throws for a group that has no entry in GroupColumnsFrom. The
				// version is cast to CNSVersion, so the argument must be of that type or the cast
				// throws.
				var result = GroupColumnsFrom[groupValue]
					.Where(pair => pair.Key <= (CNSVersion) version)
					.SelectMany(dict => dict.Value);
				// Groups with no removal entry return the merged lists directly. Except also
				// removes duplicates, so only groups with removals are guaranteed to return each
				// column once.
				if (GroupColumnsTo.ContainsKey(groupValue))
				{
					var exclude = GroupColumnsTo[groupValue]
						.Where(pair => pair.Key < (CNSVersion) version)
						.SelectMany(dict => dict.Value);
					return result.Except(exclude);
				}
				return result;
			}

			/// <summary>
			/// Union over several groups: duplicates are removed and the names are ordered by the
			/// default string comparer. Example: Conn and Connheader share AGENT_ID, which then
			/// appears once.
			/// </summary>
			public static IEnumerable<string> GetGroupColumns(IEnumerable<GroupValuesInd> groupValues,
			                                                  ICNSVersion version)
			{
				return groupValues.SelectMany(g => GetGroupColumns(g, version)).Distinct()
				                  .OrderBy(s => s);
			}
		}

		#endregion
	}
}
