/*
 * Generates DB2 DDL for a compared pair of sequences. ScriptCreate writes CREATE SEQUENCE, or
 * CREATE OR REPLACE when the builder allows it, and emits options only where they differ from the
 * defaults checked here. It adds a separate ALTER ... RESTART when the source's restart value
 * differs from the target's. ScriptAlter uses the base recreation path when RecreateNeedToAlter
 * asks for it. Otherwise it wraps ScriptAlterParms in one ALTER SEQUENCE that is rolled back if no
 * clause was added. ScriptAlterParms is internal and static, and its flag prefixes each clause
 * except RESTART with SET.
 */
using System.Data;
using System.Collections.Generic;
using System;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;


namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2PairSequence : CNS2TopPair
    {
		/// <summary>
		/// Block keys passed to the builder as strings through ToString, labelling each part of a
		/// statement.
		/// </summary>
		private enum BlockInd
		{
			SetSQLID,
			SetSchema,
			Header,
			DataType,
			Start,
			Increment,
			Cache,
			Minvalue,
			Maxvalue, 
			Cycle, 
			Order,
			End,
			Comment,
			ResetSQLID,
			ResetSchema
		}

		public override string ScriptCreate(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			CNS2Sequence oAsTarget = (CNS2Sequence)GetTarget(iSB.Direction);
			CNS2Sequence oAsSource = (CNS2Sequence)GetSource(iSB.Direction);

			if (oAsTarget == null)
				return string.Empty;

			string stmt = "CREATE SEQUENCE {0}";
			if (MeetsRequirementsForUsingCreateOrReplace(iSB))
			{
				stmt = "CREATE OR REPLACE SEQUENCE {0}";
			}

			iSB.AppendFormat(BlockInd.Header.ToString(), stmt, Quote(oAsTarget.FullID));
			// A custom datatype is written as its quoted name alone when the server version is
			// below 9.0 and both servers are z/OS. Otherwise the datatype's short definition is
			// used, resolved against this pair's owner.
			iSB.AppendFormat(BlockInd.DataType.ToString(), "\r\n  AS {0}",
				oAsTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) < 0
				&& oAsTarget.Datatype.TypeInd == DataTypeInd.CustomDatatype
				&& PairServType == CNSPair.PairServerTypeInd.BothZOS ? Quote(oAsTarget.Datatype.Custom.Name) :
				oAsTarget.Datatype.ShortDefinition(FullID.Owner, GetQuotingType()));
			// Start and increment are compared as strings against "1" and omitted when equal.
			if (oAsTarget.Start != "1")
				iSB.AppendFormat(BlockInd.Start.ToString(), "\r\n  START WITH {0}", oAsTarget.Start);
			if (oAsTarget.Increment != "1")
				iSB.AppendFormat(BlockInd.Increment.ToString(), "\r\n  INCREMENT BY {0}", oAsTarget.Increment);
			// A cache clause is written when the cache differs from 20 or the sequence is ordered.
			// Example: Cache 50 gives CACHE 50, while a Cache of 1 or less gives NO CACHE.
			if (oAsTarget.Cache != 20 || oAsTarget.Ordered)
				iSB.AppendFormat(BlockInd.Cache.ToString(), "\r\n  {0}CACHE{1}",
					oAsTarget.Cache > 1 ? string.Empty : "NO ",
					oAsTarget.Cache > 1 ? " " + oAsTarget.Cache.ToString() : string.Empty);
			// MINVALUE is omitted when it equals the start value.
			if (oAsTarget.MinValue != oAsTarget.Start)
				iSB.AppendFormat(BlockInd.Minvalue.ToString(), "\r\n  MINVALUE {0}", oAsTarget.MinValue);
			if (!oAsTarget.IsNoMaxValue())
				iSB.AppendFormat(BlockInd.Maxvalue.ToString(), "\r\n  MAXVALUE {0}", oAsTarget.MaxValue);
			if (oAsTarget.Cycled)
				iSB.AppendFormat(BlockInd.Cycle.ToString(), "\r\n  {0}CYCLE",
					oAsTarget.Cycled ? string.Empty : "NO ");
			if (oAsTarget.Ordered)
				iSB.AppendFormat(BlockInd.Order.ToString(), "\r\n  {0}ORDER",
					oAsTarget.Ordered ? string.Empty : "NO ");

			iSB.Append(BlockInd.End.ToString(), this.StatementDelimiter);

			// The restart is scripted only when a source exists and the target restart is non-null
			// and different. An empty restart writes a bare RESTART, and any other value writes
			// RESTART WITH that value.
			if (oAsSource != null && oAsSource.Restart != oAsTarget.Restart && oAsTarget.Restart != null)
			{
				iSB.Append($"ALTER SEQUENCE {oAsTarget.ScriptFullName()}");
				iSB.AppendFormat(null, "{0}RESTART{2}{1}",
					"\r\n  ", oAsTarget.Restart, oAsTarget.Restart == string.Empty ? string.Empty : " WITH ");
				iSB.Append(BlockInd.End.ToString(), this.StatementDelimiter);
			}

			iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

			if (iSB.GenerationMode != ScriptGenerationMode.CreateDatabase)
				ScriptPermissions(iSB, true, false);

			return iSB.BuiltScript;
		}

		public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			if (GetTarget(iSB.Direction) == null)
				return string.Empty;

			// When recreation is needed, the base class's alter is used.
			if (RecreateNeedToAlter(iSB.Direction))
				return base.ScriptAlter(iSB);

			if (NodeFirst == null && NodeSecond == null)
				return string.Empty;

			CNS2Sequence oAsSource = (CNS2Sequence)GetSource(iSB.Direction);
			CNS2Sequence oAsTarget = (CNS2Sequence)GetTarget(iSB.Direction);

			// The checkpoint lets the header and delimiter be rolled back when ScriptAlterParms
			// reports no change.
			int pointOfRollback = iSB.Checkpoint();

			iSB.Append($"ALTER SEQUENCE {oAsSource.ScriptFullName()}");
			bool alteredCols = ScriptAlterParms(iSB, oAsSource, oAsTarget, false);
			iSB.Append(this.StatementDelimiter);

			if (!alteredCols)
			{
				iSB.Checkpoint();
				iSB.Rollback(pointOfRollback);
			}

			if (NonEqualRemarks())
				iSB.Append(PrintComment(iSB));

			ScriptPermissions(iSB, true, true);

			return iSB.BuiltScript;
		}

		internal static bool ScriptAlterParms(IScriptBuilder iSB, CNS2Sequence oSeqSource, CNS2Sequence oSeqTarget, bool bAlteringIdentitySequence)
		{
			bool bAltered = false;

			// Identity sequences need SET before each clause; RESTART is written with the plain
			// prefix in both cases.
			string prefx = bAlteringIdentitySequence ? "\r\n  SET " : "\r\n  ";

			// Restart is the only clause checked when there is no source, and the early return
			// after it keeps the remaining comparisons from reading a null source.
			if (oSeqSource == null || oSeqSource.Restart != oSeqTarget.Restart)
			{
				if (oSeqTarget.Restart != null)
				{
					iSB.AppendFormat(null, "{0}RESTART{2}{1}", "\r\n  ", oSeqTarget.Restart,
						oSeqTarget.Restart == string.Empty ? string.Empty : " WITH ");
					bAltered = true;
				}
			}

			if (oSeqSource == null)
				return bAltered;

			if (oSeqSource.Increment != oSeqTarget.Increment)
			{
				iSB.AppendFormat(null, "{0}INCREMENT BY {1}", prefx, oSeqTarget.Increment);
				bAltered = true;
			}

			if (oSeqSource.MinValue != oSeqTarget.MinValue)
			{
				// A target minimum that equals its start or is empty becomes NO MINVALUE, the same
				// way create omits MINVALUE when it equals start.
				if (oSeqTarget.MinValue == oSeqTarget.Start || oSeqTarget.MinValue == string.Empty)
				{
					iSB.AppendFormat(null, "{0}NO MINVALUE", prefx);
				}
				else
				{
					iSB.AppendFormat(null, "{0}MINVALUE {1}", prefx, oSeqTarget.MinValue);
				}
				bAltered = true;
			}

			if (oSeqSource.MaxValue != oSeqTarget.MaxValue)
			{
				// An absent or empty target maximum becomes NO MAXVALUE.
				if (oSeqTarget.IsNoMaxValue() || oSeqTarget.MaxValue == string.Empty)
				{
					iSB.AppendFormat(null, "{0}NO MAXVALUE", prefx);
				}
				else
				{
					iSB.AppendFormat(null, "{0}MAXVALUE {1}", prefx, oSeqTarget.MaxValue);
				}
				bAltered = true;
			}

			if (oSeqSource.Cycled != oSeqTarget.Cycled)
			{
				iSB.AppendFormat(null, "{0}{1}CYCLE", prefx, oSeqTarget.Cycled ? string.Empty : "NO ");
				bAltered = true;
			}

			if (oSeqSource.Cache != oSeqTarget.Cache)
			{
				// Cache follows the same rule as create: above 1 gives CACHE n, otherwise NO
				// CACHE.
				iSB.AppendFormat(BlockInd.Cache.ToString(), "{0}{1}CACHE{2}", prefx,
					oSeqTarget.Cache > 1 ? string.Empty : "NO ",
					oSeqTarget.Cache > 1 ? " " + oSeqTarget.Cache.ToString() : string.Empty);
				bAltered = true;
			}

			if (oSeqSource.Ordered != oSeqTarget.Ordered)
			{
				iSB.AppendFormat(null, "{0}{1}ORDER", prefx, oSeqTarget.Ordered ? string.Empty : "NO ");
				bAltered = true;
			}

			return bAltered;
		} 

		public override bool RecreateNeedToAlter(bool bDirection)
		{
			// Attribute-only differences never need recreation. For status Target, a different
			// datatype or start value forces it, for example start 1 versus 100. Every other
			// status recreates.
			switch (GetCompareStatus())
			{
				case CompareStatus.Attributes: return false;
				case CompareStatus.Target:
					CNS2Sequence oSequenceSource = (CNS2Sequence)NodeFirst; 
					CNS2Sequence oSequenceTarget = (CNS2Sequence)NodeSecond;
					if (!AreDatatypesEqual(oSequenceSource.Datatype, oSequenceTarget.Datatype) || oSequenceSource.Start != oSequenceTarget.Start)
						return true;
					return false;
				default: return true;
			}
		}

		public override ICNSItemsList GetItems()
		{
			ICNSItemsList _Items = base.GetItems();
			// References are always listed as child items, and permissions only when the
			// merged-security-objects option is off.
			_Items.Add(ReferencesTo);
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_MergedSecurityObjects))
				_Items.Add(Permissions);
			return _Items;
		}

		public override SQLObject ItemType
		{
			get { return SQLObject.CNSSequence;  }
		}

		protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
		{
			base.AddSyncMessages(bDirection, lMessages);
			// Adds the message about references to another schema after the base messages.
			AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
		}
    }
}
