/*
 * Converts DB2 event monitor enums to and from script text. Monitor and target types are scripted
 * by splitting their names at capital letters into upper-case words, and group values by
 * upper-casing their names. Parsing goes the other way, through case-insensitive lookup tables
 * built once from the enums. GeneralSet and EMTypesToValues classify monitor types and list the
 * data groups each type writes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static DorleRia.Schema.DB2.DBModel.CNS2EventMonitor_UDB;

namespace DorleRia.Schema.DB2.DBModel
{
	public static class EventMonitorTypeExt
	{
		/// <summary>
		/// Types in this set answer true from IsGeneral; General itself has no entry in
		/// EMTypesToValues.
		/// </summary>
		public static readonly HashSet<EventMonitorTypeInd> GeneralSet = new HashSet<EventMonitorTypeInd>
		{
			EventMonitorTypeInd.General,
			EventMonitorTypeInd.Database, 
			EventMonitorTypeInd.Tables, 
			EventMonitorTypeInd.Deadlocks,
			EventMonitorTypeInd.DeadlocksWithDetails,
			EventMonitorTypeInd.DeadlocksWithDetailsHistory,
			EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues,
			EventMonitorTypeInd.Tablespaces,
			EventMonitorTypeInd.Bufferpools,
			EventMonitorTypeInd.Connections,
			EventMonitorTypeInd.Statements,
			EventMonitorTypeInd.Transactions,
		};
		/// <summary>
		/// Every listed type starts with Control; PackageCache and PackageCacheDetailed share the
		/// same groups.
		/// </summary>
		private static readonly IDictionary<EventMonitorTypeInd, IEnumerable<GroupValuesInd>> EMTypesToValues = new Dictionary<EventMonitorTypeInd, IEnumerable<GroupValuesInd>>
		{
			{EventMonitorTypeInd.Database, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Db,
					GroupValuesInd.Dbmemuse,
				}
			},
			{EventMonitorTypeInd.Tables, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Table,
				}
			},
			{EventMonitorTypeInd.Deadlocks, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Deadlock, 
					GroupValuesInd.Dlconn,
				}
			},
			{EventMonitorTypeInd.DeadlocksWithDetails, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Deadlock, 
					GroupValuesInd.Dlconn,
					GroupValuesInd.Dllock,
				}
			},
			{EventMonitorTypeInd.DeadlocksWithDetailsHistory, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Deadlock, 
					GroupValuesInd.Dlconn,
					GroupValuesInd.Dllock,
					GroupValuesInd.Stmthist,
				}
			},
			{EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Deadlock, 
					GroupValuesInd.Dlconn,
					GroupValuesInd.Dllock,
					GroupValuesInd.Stmthist,
					GroupValuesInd.Stmtvals,
				}
			},
			{EventMonitorTypeInd.Tablespaces, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Tablespace,
				}
			},
			{EventMonitorTypeInd.Bufferpools, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Bufferpool,
				}
			},
			{EventMonitorTypeInd.Connections, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Conn, 
					GroupValuesInd.Connmemuse,
				}
			},
			{EventMonitorTypeInd.Statements, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Stmt, 
					GroupValuesInd.Stmtvals,
					GroupValuesInd.Subsection,
				}
			},
			{EventMonitorTypeInd.Transactions, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Connheader,
					GroupValuesInd.Xact,
				}
			},
			{EventMonitorTypeInd.Activities, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Activity, 
					GroupValuesInd.Activitymetrics,
					GroupValuesInd.Activitystmt,
					GroupValuesInd.Activityvals,
				}
			},
			{EventMonitorTypeInd.Statistics, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Qstats, 
					GroupValuesInd.Scstats,
					GroupValuesInd.Scmetrics,
					GroupValuesInd.Wcstats,
					GroupValuesInd.Wlstats,
					GroupValuesInd.Wlmetrics,
					GroupValuesInd.Histogrambin,
				}
			},
			{EventMonitorTypeInd.ThresholdViolations, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Thresholdviolations,
				}
			},
			{EventMonitorTypeInd.Locking, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Lock, 
					GroupValuesInd.Lock_Participants,
					GroupValuesInd.Lock_Participant_Activities,
					GroupValuesInd.Lock_Activity_Values,
				}
			},
			{EventMonitorTypeInd.PackageCache, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Pkgcache, 
					GroupValuesInd.Pkgcache_Metrics,
					GroupValuesInd.Pkgcache_Stmt_Args,
				}
			},
			{EventMonitorTypeInd.PackageCacheDetailed, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Pkgcache, 
					GroupValuesInd.Pkgcache_Metrics,
					GroupValuesInd.Pkgcache_Stmt_Args,
				}
			},
			{EventMonitorTypeInd.UnitOfWork, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Uow, 
					GroupValuesInd.Uow_Metrics,
					GroupValuesInd.Uow_Package_List,
					GroupValuesInd.Uow_Executable_List,
				}
			},
			{EventMonitorTypeInd.ChangeHistory, new[]
				{
					GroupValuesInd.Control, 
					GroupValuesInd.Changesummary, 
					GroupValuesInd.Evmonstart,
					GroupValuesInd.Txncompletion,
					GroupValuesInd.Ddlstmtexec,
					GroupValuesInd.Dbdbmcfg,
					GroupValuesInd.Regvar,
					GroupValuesInd.Utilstart,
					GroupValuesInd.Utilstop,
					GroupValuesInd.Utilphase,
					GroupValuesInd.Utillocation,
				}
			},
		};
		public static string Script(this TargetTypeInd value)
		{
			// TargetTypeInd uses the same word splitting as monitor types.
			return new string(GetChars(value.ToString())
				.ToArray());
		}

		/// <summary>
		/// PackageCacheDetailed has no text of its own and scripts exactly as PackageCache, giving
		/// "PACKAGE CACHE".
		/// </summary>
		public static string Script(this EventMonitorTypeInd value)
		{
			if (value == EventMonitorTypeInd.PackageCacheDetailed)
			{
				return Script(EventMonitorTypeInd.PackageCache);
			}
			return new string(GetChars(value.ToString())
				.ToArray());
		}

		/// <summary>
		/// Passes the first character through unchanged. Each later upper-case letter gets a space
		/// before it, and each later character is upper-cased. For example, "DeadlocksWithDetails"
		/// yields "DEADLOCKS WITH DETAILS", and an empty string yields nothing.
		/// </summary>
		private static IEnumerable<char> GetChars(string value)
		{
			using (CharEnumerator en = value.GetEnumerator())
			{
				if (!en.MoveNext())
					yield break;
				yield return en.Current;
				while (en.MoveNext())
				{
					char c = en.Current;
					if (char.IsUpper(c))
						yield return ' ';
					yield return char.ToUpperInvariant(c);
				}
			}
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static string Script(this GroupValuesInd value)
		{
			// Only upper-cases the name and keeps underscores, so Lock_Participants becomes
			// LOCK_PARTICIPANTS; ToUpper uses the current culture.
			return value.ToString().ToUpper();
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool IsGeneral(this EventMonitorTypeInd value)
		{
			return GeneralSet.Contains(value);
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IEnumerable<GroupValuesInd> GroupValues(this EventMonitorTypeInd value)
		{
			// The indexer throws KeyNotFoundException for a type with no entry, such as General.
			return EMTypesToValues[value];
		}
		/// <summary>
		/// Keys are upper-cased enum names, built when the class is first used; ToDictionary throws
		/// if two names differ only in case.
		/// </summary>
		private static readonly Dictionary<string, GroupValuesInd> DictGroupValuesInd = Enum.GetValues(typeof(GroupValuesInd))
			.Cast<GroupValuesInd>()
			.ToDictionary(e => e.ToString().ToUpperInvariant(), e => e);
		public static GroupValuesInd ParseGroupValuesInd(string value)
		{
			// A null value throws NullReferenceException at Trim. Any other unmatched text maps to
			// Unformatted instead of failing, so " stmt " gives Stmt and "xyz" gives Unformatted.
			value = value.Trim().ToUpperInvariant();
			if (DictGroupValuesInd.ContainsKey(value))
				return DictGroupValuesInd[value];
			return GroupValuesInd.Unformatted;
		}
		private static readonly Dictionary<string, EventMonitorTypeInd> DictEventMonitorTypeInd = Enum.GetValues(typeof (EventMonitorTypeInd))
			.Cast<EventMonitorTypeInd>()
			.ToDictionary(e => e.ToString().ToUpperInvariant(), e => e);
		public static EventMonitorTypeInd ParseEventMonitorTypeInd(this string value)
		{
			value = value.Trim().ToUpperInvariant();
			// Short or alternative spellings are checked before the name table. For example, " uow
			// " becomes "UOW" and returns UnitOfWork, while "deadlockswithdetails" misses the
			// switch and is found in the table.
			switch (value)
			{
				case "DETAILDEADLOCKS":
					return EventMonitorTypeInd.DeadlocksWithDetails;
				case "DLOCKWHIST":
					return EventMonitorTypeInd.DeadlocksWithDetailsHistory;
				case "DLOCKWHISTAVAL":
				case "DLOCKWHISTVAL":
					return EventMonitorTypeInd.DeadlocksWithDetailsHistoryValues;
				case "PKGCACHEBASE":
					return EventMonitorTypeInd.PackageCache;
				case "PKGCACHEDETAILED":
					return EventMonitorTypeInd.PackageCacheDetailed;
				case "UOW":
					return EventMonitorTypeInd.UnitOfWork;
			}
			if (DictEventMonitorTypeInd.ContainsKey(value))
				return DictEventMonitorTypeInd[value];
			// Unlike group values, an unknown monitor type is an error rather than a default
			// value.
			throw new ArgumentException("Unknown EventMonitorTypeInd");
		}
	}
}
