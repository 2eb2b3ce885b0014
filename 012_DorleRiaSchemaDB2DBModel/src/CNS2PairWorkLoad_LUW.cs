/*
 * Builds DB2 LUW CREATE WORKLOAD and ALTER WORKLOAD scripts for a pair of compared workload
 * definitions, writing every fragment into the IScriptBuilder passed in after InitBuilder is
 * called on it. ScriptCreate writes the full definition from the target side, while ScriptAlter
 * compares target with source and writes only the clauses that differ, splitting
 * connection-attribute value lists into ADD and DROP fragments. Both methods take the position
 * clause from GetPositionClause and the version-gated COLLECT clauses from ScriptCollections,
 * which writes every clause when given a null source and otherwise only the changed ones. The
 * bNonCommentChange field carries, within one ScriptAlter call, whether an ALTER statement is
 * opened and later closed with the delimiter.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	#region inclusions

	using System;
	using System.Collections.Generic;
	using System.Text;

	using DorleRia.Schema.Common.Pl;
	using DorleRia.Schema.Common.PlInterfaces;
	using IBM.Data.DB2;

	#endregion

	/// <summary>Workload container</summary>
	public class CNS2PairWorkLoad_LUW : CNS2TopPair<CNS2Workload_LUW, CNS2PairDatabase>
	{
		/// <summary>For script generation</summary>
		protected internal enum BlockInd
		{
			/// <summary>create workload block</summary>
			CreationBlock,

			/// <summary>connection attributes block</summary>
			ConnectionAttributes,

			/// <summary>query characteristics block</summary>
			WorkloadAttributes,

			/// <summary>The position</summary>
			PositionClause,

			/// <summary>The collect clause</summary>
			CollectClause,

			/// <summary>The histogram block</summary>
			HistogramBlock
		}

		/// <summary>Needed to recreate?</summary>
		/// <param name="bDirection">Direction to evaluate</param>
		/// <returns>Direction</returns>
		public override bool RecreateNeedToAlter(bool bDirection)
		{
			// Only Identical and Unknown keep the existing object; Different, Deleted, New and any
			// status not listed answer true, and bDirection plays no part in the result.
			switch (GetCompareStatus())
			{
				case CompareStatus.Identical:
					return false;
				case CompareStatus.Different:
				case CompareStatus.Deleted:
				case CompareStatus.New:
					return true; // Explicit is better than implicit
				case CompareStatus.Unknown:
					// no sense to destroy it for nothing
					return false;
				default:
					return true;
			}
		}


		/// <summary>To add the collect clauses of the workload</summary>
		/// <param name="iSB">Script builder</param>
		/// <param name="oWorkLoadTarget">The target workload</param>
		/// <param name="oWorkLoadSource">The o work load source</param>
		private void ScriptCollections(IScriptBuilder iSB, CNS2Workload_LUW oWorkLoadTarget, CNS2Workload_LUW oWorkLoadSource)
		{
			// For a target below V9_7 this method writes nothing at all, so none of the clauses
			// below appear in either the create or the alter script.
			if (GetTargetServerVersion(iSB.Direction) < CNSVersion.V9_7)
			{
				// were add in v9.7
				return;
			}

			string sStatement;

			// With a null source, as ScriptCreate passes, each of these tests is true and every
			// clause is written; with a source, a clause is written only when its own values
			// differ.
			if (oWorkLoadSource == null || oWorkLoadSource.CollectAggactData != oWorkLoadTarget.CollectAggactData)
			{
				switch (oWorkLoadTarget.CollectAggactData)
				{
					case indCollectAggActivityData.None:
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT AGGREGATE ACTIVITY DATA NONE{0}",
							Environment.NewLine
						);
						break;
					case indCollectAggActivityData.Base:
					case indCollectAggActivityData.EstimatedBase:
						// The enum name is upper-cased into the keyword, so Base gives "  COLLECT
						// AGGREGATE ACTIVITY DATA BASE"; a value outside these cases writes
						// nothing for this clause.
						iSB.AppendFormat(BlockInd.CollectClause.ToString(), "  COLLECT AGGREGATE ACTIVITY DATA {0}{1}",
							oWorkLoadTarget.CollectAggactData.ToString().ToUpper(), Environment.NewLine);
						break;
				}
			}


			// Same pattern for activity metrics: None is spelled out, Base and EstimatedBase use
			// their upper-cased enum names.
			if (oWorkLoadSource == null || oWorkLoadSource.CollectMetrics != oWorkLoadTarget.CollectMetrics)
			{
				switch (oWorkLoadTarget.CollectMetrics)
				{
					case indCollectAggActivityData.None:
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT ACTIVITY METRICS {0}{1}",
							"NONE",
							Environment.NewLine
						);
						break;
					case indCollectAggActivityData.Base:
					case indCollectAggActivityData.EstimatedBase:
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT ACTIVITY METRICS {0}{1}",
							oWorkLoadTarget.CollectMetrics.ToString().ToUpper(), Environment.NewLine
						);
						break;
				}
			}

			if (oWorkLoadSource == null ||
				oWorkLoadSource.CollectLockTimeoutData != oWorkLoadTarget.CollectLockTimeoutData)
			{
				switch (oWorkLoadTarget.CollectLockTimeoutData)
				{
					case indCollectLockTimeoutData.None:
						sStatement = "  COLLECT LOCK TIMEOUT DATA NONE";
						break;
					case indCollectLockTimeoutData.WithHistory:
						sStatement = "  COLLECT LOCK TIMEOUT DATA WITH HISTORY";
						break;
					case indCollectLockTimeoutData.WithHistoryAndValues:
						sStatement = "  COLLECT LOCK TIMEOUT DATA WITH HISTORY AND VALUES";
						break;
					case indCollectLockTimeoutData.WithoutHistory:
						sStatement = "  COLLECT LOCK TIMEOUT DATA WITHOUT HISTORY";
						break;
					// A value outside the four listed cases still reaches the append below, which
					// then adds only a line break.
					default:
						sStatement = string.Empty;
						break;
				}

				iSB.AppendFormat(BlockInd.CollectClause.ToString(), "{0}{1}", sStatement, Environment.NewLine);
			}

			if (oWorkLoadSource == null || oWorkLoadSource.CollectDeadlockData != oWorkLoadTarget.CollectDeadlockData)
			{
				switch (oWorkLoadTarget.CollectDeadlockData)
				{
					case indCollectLockTimeoutData.None:
						sStatement = "  COLLECT DEADLOCK DATA NONE";
						break;
					case indCollectLockTimeoutData.WithHistory:
						sStatement = "  COLLECT DEADLOCK DATA WITH HISTORY";
						break;
					case indCollectLockTimeoutData.WithHistoryAndValues:
						sStatement = "  COLLECT DEADLOCK DATA WITH HISTORY AND VALUES";
						break;
					case indCollectLockTimeoutData.WithoutHistory:
						sStatement = "  COLLECT DEADLOCK DATA WITHOUT HISTORY";
						break;
					default:
						sStatement = string.Empty;
						break;
				}

				iSB.AppendFormat(BlockInd.CollectClause.ToString(), "{0}{1}", sStatement, Environment.NewLine);
			}

			// The lock wait clause also carries the threshold and its unit, so a change to either
			// of them rewrites the clause even when the collection mode is the same.
			if (oWorkLoadSource == null ||
				oWorkLoadSource.CollectLockWaitData != oWorkLoadTarget.CollectLockWaitData ||
				oWorkLoadSource.CollectLockWaitDataForLocksWaitingForMoreThan !=
				oWorkLoadTarget.CollectLockWaitDataForLocksWaitingForMoreThan ||
				oWorkLoadSource.LockWaitUnitOfTime != oWorkLoadTarget.LockWaitUnitOfTime)
			{
				switch (oWorkLoadTarget.CollectLockWaitData)
				{
					case indCollectLockTimeoutData.None:
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT LOCK WAIT DATA NONE {0}",
							Environment.NewLine
						);
						break;

					case indCollectLockTimeoutData.WithHistory:
						// The threshold and unit are inserted before the history keywords, so a
						// threshold of 5 with a unit named Seconds gives "... WAITING MORE THAN 5
						// SECONDS WITH HISTORY".
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT LOCK WAIT DATA FOR LOCKS WAITING MORE THAN {0} {1} WITH HISTORY{2}",
							oWorkLoadTarget.CollectLockWaitDataForLocksWaitingForMoreThan,
							oWorkLoadTarget.LockWaitUnitOfTime.ToString().ToUpper(),
							Environment.NewLine
						);
						break;

					case indCollectLockTimeoutData.WithHistoryAndValues:
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT LOCK WAIT DATA FOR LOCKS WAITING MORE THAN {0} {1} WITH HISTORY AND VALUES{2}",
							oWorkLoadTarget.CollectLockWaitDataForLocksWaitingForMoreThan,
							oWorkLoadTarget.LockWaitUnitOfTime.ToString().ToUpper(),
							Environment.NewLine
						);
						break;

					case indCollectLockTimeoutData.WithoutHistory:
						iSB.AppendFormat(BlockInd.CollectClause.ToString(),
							"  COLLECT LOCK WAIT DATA FOR LOCKS WAITING MORE THAN {0} {1} WITHOUT HISTORY{2}",
							oWorkLoadTarget.CollectLockWaitDataForLocksWaitingForMoreThan,
							oWorkLoadTarget.LockWaitUnitOfTime.ToString().ToUpper(),
							Environment.NewLine
						);
						break;
				}
			}

			if (oWorkLoadSource == null || oWorkLoadSource.CollectUOWData != oWorkLoadTarget.CollectUOWData)
			{
				// Unit of work data maps each of the three listed values to its clause; any other
				// value appends just a line break.
				switch (oWorkLoadTarget.CollectUOWData)
				{
					case indCollectUOWData.None:
						sStatement = "  COLLECT UNIT OF WORK DATA NONE";
						break;
					case indCollectUOWData.Base:
						sStatement = "  COLLECT UNIT OF WORK DATA BASE";
						break;
					case indCollectUOWData.PackageList:
						sStatement = "  COLLECT UNIT OF WORK DATA PACKAGE LIST";
						break;
					default:
						sStatement = string.Empty;
						break;
				}

				iSB.AppendFormat(BlockInd.CollectClause.ToString(), "{0}{1}", sStatement, Environment.NewLine);
			}
		}


		/// <summary>Gets script to create named collection</summary>
		/// <param name="iSB">Script builder</param>
		/// <returns>Script</returns>
		public override string ScriptCreate(IScriptBuilder iSB)
		{
			// InitBuilder is called before anything else, so every fragment below and the
			// BuiltScript returned at the end belong to this one script.
			iSB.InitBuilder();

			CNS2Workload_LUW oWorkLoadTarget = GetTarget(iSB.Direction);

			// Without a target side there is nothing to create, so the result is an empty string.
			if (oWorkLoadTarget == null)
			{
				return string.Empty;
			}
			iSB.AppendFormat(BlockInd.CreationBlock.ToString(), "CREATE WORKLOAD {0}{1}",
				oWorkLoadTarget.NameQuoted, Environment.NewLine
			);

			// Keys whose value list is empty are skipped, so no empty parentheses are written.
			foreach (string sConnAttrib in oWorkLoadTarget.ConnectionAttributes.Keys)
			{
				if (oWorkLoadTarget.ConnectionAttributes[sConnAttrib].Count > 0)
				{
					iSB.AppendFormat(BlockInd.ConnectionAttributes.ToString(), "  {0} (", sConnAttrib);
					for (int i = 0; i < oWorkLoadTarget.ConnectionAttributes[sConnAttrib].Count; i++)
					{
						// The comma is prefixed only from the second value on, so values A and B
						// under key K give "  K ( 'A', 'B')".
						iSB.AppendFormat(
							BlockInd.ConnectionAttributes.ToString(),
							"{1} '{0}'",
							oWorkLoadTarget.ConnectionAttributes[sConnAttrib][i],
							i == 0 ? string.Empty : ","
						);
					}

					iSB.AppendFormat(BlockInd.ConnectionAttributes.ToString(), "){0}", Environment.NewLine);
				}
			}

			// The position clause is always written on creation; GetPositionClause falls back to
			// POSITION LAST.
			iSB.Append(BlockInd.PositionClause.ToString(), $"  {GetPositionClause(oWorkLoadTarget)} {Environment.NewLine}");

			iSB.AppendFormat(
				BlockInd.WorkloadAttributes.ToString(),
				"  {0}{1}  {2}{1}",
				oWorkLoadTarget.Enabled ? "ENABLE" : "DISABLE",
				Environment.NewLine,
				oWorkLoadTarget.AllowAccess ? "ALLOW DB ACCESS" : "DISALLOW DB ACCESS"
			);

			// An empty service class name falls back to SYSDEFAULTUSERCLASS; UNDER is added only
			// when a parent is named, e.g. "  SERVICE CLASS SC1 UNDER PSC".
			if (string.IsNullOrEmpty(oWorkLoadTarget.ServiceClassName))
			{
				iSB.AppendFormat(
					BlockInd.WorkloadAttributes.ToString(),
					"  SERVICE CLASS SYSDEFAULTUSERCLASS{0}",
					Environment.NewLine
				);
			}
			else
			{
				iSB.AppendFormat(
					BlockInd.WorkloadAttributes.ToString(),
					"  SERVICE CLASS {0}{1}{2}",
					oWorkLoadTarget.ServiceClassName,
					!string.IsNullOrEmpty(oWorkLoadTarget.ParentServiceClassName)
						? $" UNDER {oWorkLoadTarget.ParentServiceClassName}"
						: string.Empty,
					Environment.NewLine
				);
			}

			// The detail texts start with a space so they follow the partition text; for None the
			// partition text is cleared, giving "COLLECT ACTIVITY DATA NONE", while WithDetails on
			// all partitions gives "COLLECT ACTIVITY DATA ON ALL DATABASE PARTITIONS WITH
			// DETAILS". A value outside the cases leaves the details empty.
			var sCollectDetails = string.Empty;
			switch (oWorkLoadTarget.CollectData)
			{
				case indCollectData.None:
					sCollectDetails = "NONE";
					break;
				case indCollectData.WithDetails:
					sCollectDetails = " WITH DETAILS";
					break;
				case indCollectData.WODetails:
					sCollectDetails = " WITHOUT DETAILS";
					break;
				case indCollectData.WithDetailsAndValues:
					sCollectDetails = " WITH DETAILS AND VALUES";
					break;
				case indCollectData.WithDetailsAndSection:
					sCollectDetails = " WITH DETAILS, SECTION";
					break;
				case indCollectData.WithDetailsSectionAndValues:
					sCollectDetails = " WITH DETAILS, SECTION AND VALUES";
					break;
			}

			var sOnPartitions = oWorkLoadTarget.CollectForAllPartitions
				? "ON ALL DATABASE PARTITIONS"
				: "ON COORDINATOR DATABASE PARTITION";
			if (oWorkLoadTarget.CollectData == indCollectData.None)
			{
				sOnPartitions = string.Empty;
			}

			iSB.AppendFormat(BlockInd.CollectClause.ToString(), "  COLLECT ACTIVITY DATA {0}{1}{2}",
				sOnPartitions, sCollectDetails, Environment.NewLine
			);

			// Passing null as the source makes ScriptCollections write every collect clause the
			// target version allows.
			ScriptCollections(iSB, oWorkLoadTarget, null);

			if (GetTargetServerVersion(iSB.Direction) >= CNSVersion.V9_7)
			{
				// Templates with a null value are skipped; the key's name has underscores turned
				// into spaces and is upper-cased, so a key named Abc_Def gives "  ABC DEF
				// HISTOGRAM TEMPLATE name".
				foreach (KeyValuePair<HistTemplInd, string> pair in oWorkLoadTarget.HistTemlates)
				{
					if (pair.Value != null)
					{
						iSB.AppendFormat(BlockInd.HistogramBlock.ToString(), "  {0} HISTOGRAM TEMPLATE {1}{2}",
							pair.Key.ToString().Replace('_', ' ').ToUpper(), pair.Value, Environment.NewLine
						);
					}
				}
			}

			// The delimiter ends the CREATE statement before the commit, comment and permission
			// statements that may follow.
			iSB.Append(StatementDelimiter);

			if (!string.IsNullOrEmpty(oWorkLoadTarget.Comments))
			{
				// The COMMIT separates the CREATE statement from the PrintComment output appended
				// next; with no comments neither is written.
				iSB.Append($"\r\n \r\nCOMMIT{StatementDelimiter}");
				iSB.Append(PrintComment(iSB));
			}

			// Permissions are scripted in every generation mode except ObjectDefinition.
			if (iSB.GenerationMode != ScriptGenerationMode.ObjectDefinition)
			{
				ScriptPermissions(iSB, true, false);
			}

			return iSB.BuiltScript;
		}


		/// <summary>
		/// Set at the start of each ScriptAlter call and read only there: true when something other
		/// than the comment differs, deciding both the ALTER header and its closing delimiter.
		/// </summary>
		private bool bNonCommentChange;


		/// <summary>Gets script to create or re-create named collection</summary>
		/// <param name="iSB">Script builder</param>
		/// <returns>String</returns>
		public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			var oWorkLoadTarget = GetTarget(iSB.Direction);
			var oWorkLoadSource = GetSource(iSB.Direction);

			// Both sides are needed to compute differences; if either is missing the alter script
			// is empty.
			if (oWorkLoadTarget == null || oWorkLoadSource == null)
			{
				return string.Empty;
			}

			// For a comment-only change no ALTER WORKLOAD is opened, so the script holds only the
			// comment output written at the end.
			bNonCommentChange = oWorkLoadSource.NeedAlterExceptCommentTo(oWorkLoadTarget);

			if (bNonCommentChange)
			{
				iSB.AppendFormat(null, "ALTER WORKLOAD {0}", oWorkLoadTarget.NameQuoted);
			}

			var sbConnToADD = new StringBuilder();
			var sbConnToDrop = new StringBuilder();

			foreach (string sConnectionStr in oWorkLoadTarget.ConnectionAttributes.Keys)
			{
				// The source is looked up by the key run through StringToConnectionAttrib and back
				// to a string, while target values are read under the key as it stands.
				var sConnectionAttribEnum = CNS2Workload_LUW
					.StringToConnectionAttrib(sConnectionStr)
					.ToString();

				IList<string> lstRolesTarget = oWorkLoadTarget.ConnectionAttributes[sConnectionStr];

				// When the attribute is absent on the source, every target value goes into a
				// single ADD fragment.
				if (!oWorkLoadSource.ConnectionAttributes.ContainsKey(sConnectionAttribEnum))
				{
					// new connection
					sbConnToADD
						.AppendFormat(
							"  ADD {0} (",
							CNS2Workload_LUW.ConnectionAttribStringToScriptString(sConnectionStr)
						);

					for (var i = 0; i < lstRolesTarget.Count; i++)
					{
						sbConnToADD.AppendFormat(
							"{1} '{0}'",
							lstRolesTarget[i],
							i == 0 ? string.Empty : ","
						);
					}

					sbConnToADD.AppendFormat("){0}", Environment.NewLine);
				}
				else
				{
					// same connection was there previously -> calculate difference
					IList<string> lstRolesSource =
						oWorkLoadSource.ConnectionAttributes[sConnectionAttribEnum];

					// For an attribute on both sides the lists are diffed each way: target A, B
					// against source B, C gives "ADD ... ( 'A')" and "DROP ... ( 'C')", and
					// identical lists produce nothing.
					var sbAddToConnection = new StringBuilder();
					var sbDropConnection = new StringBuilder();

					// A flag rather than the index decides the comma, because skipped values would
					// otherwise leave a leading comma.
					var bCommaAdded = false;

					// for each in target that does not exist in SOURCE
					for (int i = 0; i < lstRolesTarget.Count; i++)
					{
						if (lstRolesSource.Contains(lstRolesTarget[i]))
						{
							continue;
						}

						sbAddToConnection.AppendFormat(
							"{1} '{0}'",
							lstRolesTarget[i],
							bCommaAdded ? "," : string.Empty
						);

						bCommaAdded = true;
					}

					// Reset so the drop list also starts without a comma.
					bCommaAdded = false;

					for (int i = 0; i < lstRolesSource.Count; i++)
					{
						if (lstRolesTarget.Contains(lstRolesSource[i]) == false)
						{
							sbDropConnection.AppendFormat(
								"{1} '{0}'",
								lstRolesSource[i],
								bCommaAdded ? "," : string.Empty
							);

							bCommaAdded = true;
						}
					}

					if (sbAddToConnection.Length > 0)
					{
						sbConnToADD.AppendFormat(
							"  ADD {0} ({1}) {2}",
							CNS2Workload_LUW.ConnectionAttribStringToScriptString(sConnectionStr),
							sbAddToConnection,
							Environment.NewLine
						);
					}

					if (sbDropConnection.Length > 0)
					{
						sbConnToDrop.AppendFormat(
							"  DROP {0} ({1})",
							CNS2Workload_LUW.ConnectionAttribStringToScriptString(sConnectionStr),
							sbDropConnection
						);
					}
				}
			}

			// A second pass over the source catches attributes that exist only there and drops all
			// of their values.
			foreach (string sConnectionAttrib in oWorkLoadSource.ConnectionAttributes.Keys)
			{
				string sConnectionAttribString =
					CNS2Workload_LUW.ConnectionAttribStringToScriptString(sConnectionAttrib);

				if (!oWorkLoadTarget.ConnectionAttributes.ContainsKey(sConnectionAttrib))
				{
					// it all was removed!!!
					sbConnToDrop.AppendFormat("{0}  DROP {1} (",
						string.Empty,
						sConnectionAttribString
					);

					for (var i = 0; i < oWorkLoadSource.ConnectionAttributes[sConnectionAttrib].Count; i++)
					{
						sbConnToDrop.AppendFormat(
							"{1} '{0}'",
							oWorkLoadSource.ConnectionAttributes[sConnectionAttrib][i],
							i == 0 ? string.Empty : ","
						);
					}

					sbConnToDrop.AppendFormat(")", Array.Empty<object>());
				}
			}


			// All ADD fragments are written before all DROP fragments, each group after a line
			// break.
			if (sbConnToADD.Length > 0)
			{
				iSB.AppendFormat(null, "{1}{0}", sbConnToADD, Environment.NewLine);
			}

			if (sbConnToDrop.Length > 0)
			{
				iSB.AppendFormat(null, "{1}{0}", sbConnToDrop, Environment.NewLine);
			}


			// Only the position kind, and for AT_POSITION the evaluation order, are compared here;
			// the clause text itself comes from GetPositionClause.
			if (oWorkLoadTarget.Position != oWorkLoadSource.Position ||
				(oWorkLoadTarget.Position == PositionInd.AT_POSITION &&
				 oWorkLoadTarget.EvaluationOrder != oWorkLoadSource.EvaluationOrder
				)
			)
			{
				iSB.Append("POSITIONCLAUSE", $"\r\n  {GetPositionClause(oWorkLoadTarget)}");
			}

			if (oWorkLoadTarget.AllowAccess != oWorkLoadSource.AllowAccess)
			{
				iSB.AppendFormat(null, "{1}  {0}",
					oWorkLoadTarget.AllowAccess ? "ALLOW DB ACCESS" : "DISALLOW DB ACCESS", Environment.NewLine
				);
			}

			if (oWorkLoadTarget.Enabled != oWorkLoadSource.Enabled)
			{
				iSB.AppendFormat(
					null,
					"{1}  {0}",
					oWorkLoadTarget.Enabled ? "ENABLE" : "DISABLE",
					Environment.NewLine
				);
			}

			// A change of either service class name rewrites the clause, with the same
			// SYSDEFAULTUSERCLASS fallback and UNDER rule as on creation.
			if (oWorkLoadTarget.ServiceClassName != oWorkLoadSource.ServiceClassName ||
				oWorkLoadTarget.ParentServiceClassName != oWorkLoadSource.ParentServiceClassName)
			{
				if (string.IsNullOrEmpty(oWorkLoadTarget.ServiceClassName))
				{
					iSB.AppendFormat(
						null,
						"{0}  SERVICE CLASS SYSDEFAULTUSERCLASS", Environment.NewLine
					);
				}
				else
				{
					iSB.AppendFormat(
						null,
						"{2}  SERVICE CLASS {0}{1}",
						oWorkLoadTarget.ServiceClassName,
						!string.IsNullOrEmpty(oWorkLoadTarget.ParentServiceClassName)
							? $" UNDER {oWorkLoadTarget.ParentServiceClassName}"
							: string.Empty, Environment.NewLine
					);
				}
			}

			// Any collect-related difference enters here; the ACTIVITY DATA clause is rewritten
			// only when CollectData or the partition choice changed, otherwise only a line break
			// is added.
			if (oWorkLoadTarget.CollectAggactData != oWorkLoadSource.CollectAggactData ||
				oWorkLoadTarget.CollectData != oWorkLoadSource.CollectData ||
				oWorkLoadTarget.CollectForAllPartitions != oWorkLoadSource.CollectForAllPartitions ||
				oWorkLoadTarget.CollectUOWData != oWorkLoadSource.CollectUOWData ||
				oWorkLoadTarget.CollectLockWaitDataForLocksWaitingForMoreThan !=
				oWorkLoadSource.CollectLockWaitDataForLocksWaitingForMoreThan ||
				oWorkLoadTarget.CollectLockWaitData != oWorkLoadSource.CollectLockWaitData ||
				oWorkLoadTarget.CollectLockTimeoutData != oWorkLoadSource.CollectLockTimeoutData ||
				oWorkLoadTarget.CollectDeadlockData != oWorkLoadSource.CollectDeadlockData ||
				oWorkLoadTarget.CollectMetrics != oWorkLoadSource.CollectMetrics ||
				oWorkLoadTarget.LockWaitUnitOfTime != oWorkLoadSource.LockWaitUnitOfTime)
			{
				if (oWorkLoadTarget.CollectData != oWorkLoadSource.CollectData ||
					oWorkLoadTarget.CollectForAllPartitions != oWorkLoadSource.CollectForAllPartitions)
				{
					var sCollectDetails = string.Empty;
					switch (oWorkLoadTarget.CollectData)
					{
						case indCollectData.None:
							sCollectDetails = "NONE";
							break;
						case indCollectData.WithDetails:
							sCollectDetails = " WITH DETAILS";
							break;
						case indCollectData.WODetails:
							sCollectDetails = " WITHOUT DETAILS";
							break;
						case indCollectData.WithDetailsAndValues:
							sCollectDetails = " WITH DETAILS AND VALUES";
							break;
						case indCollectData.WithDetailsAndSection:
							sCollectDetails = " WITH DETAILS, SECTION";
							break;
						case indCollectData.WithDetailsSectionAndValues:
							sCollectDetails = " WITH DETAILS, SECTION AND VALUES";
							break;
					}

					var strings = oWorkLoadTarget.CollectForAllPartitions
						? "ON ALL DATABASE PARTITIONS"
						: "ON COORDINATOR DATABASE PARTITION";
					if (oWorkLoadTarget.CollectData == indCollectData.None)
					{
						strings = string.Empty;
					}

					iSB.AppendFormat(
						BlockInd.CollectClause.ToString(),
						"\r\n  COLLECT ACTIVITY DATA {0}{1}{2}",
						strings,
						sCollectDetails,
						Environment.NewLine
					);
				}
				else
				{
					iSB.Append(BlockInd.CollectClause.ToString(), Environment.NewLine);
				}

				// With the source given, ScriptCollections adds only the collect clauses whose
				// values differ.
				ScriptCollections(iSB, oWorkLoadTarget, oWorkLoadSource);
			}

			// Templates are compared only when both server versions are at least V9_7, each target
			// key against the source entry under the same key, and only changed ones are written.
			if (GetTargetServerVersion(iSB.Direction) >= CNSVersion.V9_7 &&
			    GetSourceServerVersion(iSB.Direction) >= CNSVersion.V9_7)
			{
				foreach (var histTemplInd in oWorkLoadTarget.HistTemlates.Keys)
				{
					if (oWorkLoadSource.HistTemlates[histTemplInd] != oWorkLoadTarget.HistTemlates[histTemplInd])
					{
						iSB.AppendFormat(
							BlockInd.HistogramBlock.ToString(),
							"\r\n  {0} HISTOGRAM TEMPLATE {1}",
							histTemplInd.ToString().Replace('_', ' ').ToUpper(),
							oWorkLoadTarget.HistTemlates[histTemplInd]
						);
					}
				}
			}

			// The delimiter is written only when an ALTER WORKLOAD was opened above.
			if (bNonCommentChange)
			{
				iSB.AppendFormat(null, StatementDelimiter);
			}

			// When the remarks differ the comment output is appended, preceded by COMMIT only if
			// an ALTER statement came before it.
			if (NonEqualRemarks())
			{
				if (bNonCommentChange)
				{
					iSB.AppendFormat(
						BlockInd.HistogramBlock.ToString(),
						"COMMIT; {0}",
						Environment.NewLine
					);
				}

				iSB.Append(PrintComment(iSB));
			}

			return iSB.BuiltScript;
		}

		/// <summary>
		/// Maps the position kind to clause text: AFTER and BEFORE name PositionWorkloadName, AT
		/// uses EvaluationOrder so 3 gives "POSITION AT 3", and LAST or any other value gives
		/// "POSITION LAST".
		/// </summary>
		private static string GetPositionClause(CNS2Workload_LUW oColTarget)
		{
			string sb;
			switch (oColTarget.Position)
			{
				case PositionInd.AFTER_WORKLOADNAME:
					if (oColTarget.PositionWorkloadName == null)
					{
						sb = string.Empty;
					}

					sb = $"POSITION AFTER {oColTarget.PositionWorkloadName}";
					break;
				case PositionInd.AT_POSITION:
					sb = $"POSITION AT {oColTarget.EvaluationOrder}";
					break;
				case PositionInd.BEFORE_WORKLOADNAME:
					if (oColTarget.PositionWorkloadName == null)
					{
						sb = string.Empty;
					}

					sb = $"POSITION BEFORE {oColTarget.PositionWorkloadName}";
					break;
				case PositionInd.LAST:
				default:
					sb = "POSITION LAST";
					break;
			}

			return sb;
		}
	}
}
