/*
 * Scripts DB2 CREATE WRAPPER and ALTER WRAPPER statements for a compared pair of wrapper
 * definitions and decides when a change has to go through recreation instead. ScriptAlter first
 * asks RecreateNeedToAlter and writes an option-only ALTER only when that answers false.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	using DorleRia.Schema.Common.PlInterfaces;

	/// <summary>Wrapper's container class</summary>
	public class CNS2PairWrapper : CNS2TopPair<CNS2Wrapper_UDB, CNS2PairDatabase>
	{
		/// <summary>Gets script to create named collection</summary>
		/// <param name="iSB">Script builder</param>
		/// <returns>Script to create command</returns>
		public override string ScriptCreate(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			CNS2Wrapper_UDB oWrapTarget = GetTarget(iSB.Direction);

			if (oWrapTarget == null)
			{
				return string.Empty;
			}

			iSB.Append($"CREATE WRAPPER {oWrapTarget.NameQuoted}\r\n");
			if (!string.IsNullOrEmpty(oWrapTarget.Library))
			{
				iSB.Append($"  LIBRARY '{oWrapTarget.Library}'\r\n");
			}

			// Options are indented by two spaces; the comment output is appended after the
			// delimiter in every case.
			iSB.Append(ScriptOptions(iSB, 2));
			iSB.Append(StatementDelimiter);

			iSB.Append(PrintComment(iSB));
			return iSB.BuiltScript;
		}

		/// <summary>Gets script to create or re-create named collection</summary>
		/// <param name="iSB">Script builder</param>
		/// <returns>Script to alter</returns>
		public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();

			if (RecreateNeedToAlter(iSB.Direction))
			{
				return ScriptAlterThroughRecreation(iSB);
			}

			if (NodeFirst == null || NodeSecond == null)
			{
				return string.Empty;
			}

			CNS2Wrapper_UDB oWrapSource = GetSource(iSB.Direction);

			var bAlterAtLeastOne = false;
			// The checkpoint marks the position before the ALTER header; when no option changed,
			// rolling back to it removes the header and delimiter, leaving only any remarks.
			int IFrom = iSB.Checkpoint();

			iSB.Append($"ALTER WRAPPER {oWrapSource.NameQuoted}\r\n");

			string sOptions = ScriptOptions(iSB, 2, true);

			if (!string.IsNullOrEmpty(sOptions))
			{
				iSB.Append(sOptions);
				bAlterAtLeastOne = true;
			}

			iSB.Append(StatementDelimiter);


			if (!bAlterAtLeastOne)
			{
				iSB.Checkpoint();
				iSB.Rollback(IFrom);
			}

			if (NonEqualRemarks())
			{
				iSB.Append("remarks", PrintComment(iSB));
			}

			return iSB.BuiltScript;
		}

		/// <summary>ICNSItemsList for analysis</summary>
		/// <returns>ICNSItemsList for further diagnostics</returns>
		public override ICNSItemsList GetItems()
		{
			ICNSItemsList lResult = base.GetItems();

			// Permissions are listed unless the NO_PERMISSIONS setting is on, while ReferencedBy
			// is always added.
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.NO_PERMISSIONS))
			{
				lResult.Add(Permissions);
			}

			lResult.Add(ReferencedBy);

			return lResult;
		}

		/// <summary>Needed to recreate?</summary>
		/// <param name="bDirection">Direction to evaluate</param>
		/// <returns>Direction</returns>
		public override bool RecreateNeedToAlter(bool bDirection)
		{
			// Any server pairing other than BothUDB forces recreation; for BothUDB with an Unknown
			// status, recreation is needed only when Library or Relational differ between the two
			// sides.
			switch (PairServType)
			{
				case CNSPair.PairServerTypeInd.BothUDB:
					switch (GetCompareStatus())
					{
						case CompareStatus.Identical:
							return false;
						case CompareStatus.Different:
						case CompareStatus.Deleted:
						case CompareStatus.New:
							return true; // Explicit is better than implicit
						case CompareStatus.Unknown:
							CNS2Wrapper_UDB oTarget = GetSource(bDirection);
							CNS2Wrapper_UDB oSource = GetTarget(bDirection);

							if (oTarget.Library != oSource.Library ||
							    oTarget.Relational != oSource.Relational)
							{
								return true;
							}
							return false;
						default:
							return true;
					}

				default:
					return true;
			}
		}

		/// <inheritdoc />
		public override SQLObject ItemType => SQLObject.WRAPPER;
	}
}
