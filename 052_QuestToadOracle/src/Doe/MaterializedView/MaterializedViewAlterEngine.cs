/*
 * Builds an Oracle ALTER MATERIALIZED VIEW script from the current and original property snapshots
 * held by a MaterializedViewProperties object. GetScript is the entry point. It joins clause
 * fragments for table physical attributes, basic options, index physical attributes, refresh and
 * query rewrite. Most helpers emit a setting only when its current value differs from the original
 * and is not a default marker. All non-partition fragments share one ALTER header, and partition
 * changes follow as a separate statement after a semicolon. Static helpers at the end compare
 * identifiers and convert between comma lists, arrays and storage sizes.
 */
using System;
using System.Collections;
using System.Text;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
	/// <summary>
	/// Turns differences between original and current materialized view properties into DDL text;
	/// an instance captures its inputs at construction and produces the script through GetScript.
	/// </summary>
	public sealed class MaterializedViewAlterEngine : BaseScriptEngine
	{
		/// <summary>
		/// Current and original basic settings. Most clauses are emitted only where these two
		/// disagree, and the current one also supplies the schema, name and organization type.
		/// </summary>
		private MaterializedViewBasicProperties _currBasicProp;
		private MaterializedViewBasicProperties _origBasicProp;

		/// <summary>
		/// Table-level physical attributes. No original copy is held here, so their alter text
		/// comes entirely from their own GetAlterSql.
		/// </summary>
		private AttrPhysical _currPhysicalProp;
		/// <summary>
		/// Index physical attributes and their original snapshot. The original stays null when the
		/// current one is null, so the two compare equal and GetScript skips the index clause.
		/// </summary>
		private AttrPhysical _currIndexPhysicalProp;
		private AttrPhysical _origIndexPhysicalProp;
		/// <summary>
		/// Used only for index-organized views with Overflow set, where its alter SQL follows the
		/// OVERFLOW keyword.
		/// </summary>
		private AttrPhysical _overflowPhysicalProp;

		private MaterializedViewRefreshProperties _currRefreshProp;
		private MaterializedViewRefreshProperties _origRefreshProp;

		/// <summary>
		/// Both stay null when the properties object carries no partition data;
		/// AlterPartitionsProperties then returns an empty string.
		/// </summary>
		private AttrPartition _partitionProps;
		private AttrSubpartition _subPartitionProps;

		// Constants.
		private const string AlterCommand = "ALTER MATERIALIZED VIEW";

		/// <summary>
		/// Initializes a new instance of the <see cref="MaterializedViewAlterEngine"/> class.
		/// </summary>
		public MaterializedViewAlterEngine(MaterializedViewProperties prop)
		{
			_currBasicProp = prop.CurrentBasicProperties;
			_origBasicProp = prop.OriginalBasicProperties;
			_currPhysicalProp = prop.PhysicalProperties;
			_overflowPhysicalProp = prop.OverflowPhysicalProperties;
			_currIndexPhysicalProp = prop.IndexPhysicalProperties;

			if (_currIndexPhysicalProp != null) {
				_origIndexPhysicalProp = prop.IndexPhysicalProperties.OriginalPhysicalAttributes;
			}

			_currRefreshProp = prop.CurrentRefreshProperties;
			_origRefreshProp = prop.OriginalRefreshProperties;

			if (prop.CurrentPartitionsProperties != null) {
				_partitionProps = prop.CurrentPartitionsProperties.AttrPartition;
				_subPartitionProps = prop.CurrentPartitionsProperties.AttrSubPartitionTemplate;
			}
		}

		/// <summary>
		/// Creates the alter DDL script for the materialized view that has been
		/// changed by the end user.
		/// </summary>
		public override string GetScript()
		{
			// Reset on every call, so a second GetScript does not append to the previous script.
			_scriptInfo = new StringBuilder(String.Empty);

			StringBuilder alterScript = new StringBuilder(String.Empty);

			// The table physical clause comes first and is appended unconditionally; an empty
			// result simply adds nothing.
			alterScript.Append(_currPhysicalProp.GetAlterSql());

			// Each block below is added only when the != operator reports that the current
			// snapshot differs from the original.
			if (_origBasicProp != _currBasicProp) {
				alterScript.Append(AlterBasicProperites());
			}

			if (_origIndexPhysicalProp != _currIndexPhysicalProp) {
				alterScript.Append(AlterPhysicalProperties(_origIndexPhysicalProp, _currIndexPhysicalProp));
			}

			if (_origRefreshProp != _currRefreshProp) {
				alterScript.Append(AlterRefreshProperties());
			}

			// Query rewrite is checked inside its helper, so it is called without a guard.
			alterScript.Append(AlterRewriteProperty());

			// Non partition alter should begin with ALTER command.
			if (alterScript.Length != 0) {
				// Written only when some non-partition clause exists, giving e.g. ALTER
				// MATERIALIZED VIEW S.V followed by the clauses on the next lines.
				_scriptInfo.AppendFormat(
				   String.Format(
					  "{0} {1}.{2}\n",
					  AlterCommand,
					  _currBasicProp.SchemaName,
					  _currBasicProp.Name),
					  new object[0]);

				_scriptInfo.Append(alterScript.ToString());
			}

			// Partition SQL is built by the partition attributes themselves as a complete
			// statement, so it is not placed under the header above.
			string alterPartitionsScript = AlterPartitionsProperties();

			// When both kinds exist, a semicolon ends the first statement before the partition
			// script; otherwise the partition script stands alone.
			if (!string.IsNullOrEmpty(alterPartitionsScript) && _scriptInfo.Length > 0) {
				_scriptInfo.Append(";").Append(Environment.NewLine).Append(alterPartitionsScript);
			}
			else if (!string.IsNullOrEmpty(alterPartitionsScript) && _scriptInfo.Length == 0) {
				_scriptInfo.Append(alterPartitionsScript);
			}

			// Trailing line breaks are trimmed and one semicolon is added, so 'ALTER MATERIALIZED
			// VIEW S.V\nNOCACHE\n' becomes 'ALTER MATERIALIZED VIEW S.V\nNOCACHE;'. An empty
			// builder yields an empty string.
			return _scriptInfo.Length != 0
					  ? String.Concat(
							  _scriptInfo.ToString().TrimEnd('\n', '\r'),
							  ";")
					  : _scriptInfo.ToString();
		}

		/// <summary>
		/// Collects basic clauses in a fixed order: cache, parallel, logging, compression, then
		/// overflow. Cache, parallel and logging are skipped when the new value is Default, so a
		/// change back to Default emits nothing.
		/// </summary>
		private string AlterBasicProperites()
		{
			StringBuilder basicScript = new StringBuilder();

			if (_currBasicProp.Cache != _origBasicProp.Cache && _currBasicProp.Cache != EnumCache.Default) {
				basicScript.Append(Cache());
			}

			if (_currBasicProp.Parallel != _origBasicProp.Parallel &&
				_currBasicProp.Parallel != EnumParallel.Default) {
				basicScript.Append(Parallel());
			}

			if (_currBasicProp.Logging != _origBasicProp.Logging && _currBasicProp.Logging != EnumLogging.Default) {
				basicScript.Append(Logging());
			}

			// No Default check is needed here because Compress returns an empty string for any
			// value other than Compress or NoCompress.
			if (_currBasicProp.Compress != _origBasicProp.Compress) {
				basicScript.Append(Compress());
			}

			// Called unconditionally; the helper returns nothing unless the view is
			// index-organized.
			basicScript.Append(AlterOverflowProperties());

			return basicScript.ToString();
		}

		private string Cache()
		{
			string cache = String.Empty;

			// Index-organized views get no CACHE or NOCACHE clause, so an empty string is returned
			// for them.
			if (MaterializedViewOrganizationEnum.OrganizationIndex != _currBasicProp.MaterializedViewType) {
				cache = _currBasicProp.Cache == EnumCache.Cache ? "CACHE\n" : "NOCACHE\n";
			}

			return cache;
		}

		private string Parallel()
		{
			// Every value other than Parallel yields NOPARALLEL. With Parallel and degree 4 this
			// gives 'PARALLEL 4'; when Degree equals the default marker the degree is left out,
			// giving 'PARALLEL' with a trailing space.
			string parallelScript = "NOPARALLEL\n";

			if (EnumParallel.Parallel == _currBasicProp.Parallel) {
				parallelScript = String.Format(
					"PARALLEL {0}\n",
					_currBasicProp.Degree != DoeUtils.DefaultValueString
						? _currBasicProp.Degree
						: String.Empty);
			}

			return parallelScript;
		}

		private string Logging()
		{
			// Any value other than Logging maps to NOLOGGING; the caller has already filtered out
			// Default.
			if (_currBasicProp.Logging != EnumLogging.Logging) {
				return "NOLOGGING\n";
			}

			return "LOGGING\n";
		}

		private string Compress()
		{
			string compes = string.Empty;

			if (_currBasicProp.Compress == EnumCompression.Compress) {
				compes = "COMPRESS\n";
			}
			else if (_currBasicProp.Compress == EnumCompression.NoCompress) {
				compes = "NOCOMPRESS\n";
			}

			return compes;
		}

		/// <summary>
		/// Builds the index-organized clauses: PCTTHRESHOLD when it changed, and, with Overflow
		/// set, INCLUDING when the column changed, followed by OVERFLOW and the overflow segment's
		/// alter SQL.
		/// </summary>
		private string AlterOverflowProperties()
		{
			if (_currBasicProp.MaterializedViewType != MaterializedViewOrganizationEnum.OrganizationIndex) {
				return string.Empty;
			}

			StringBuilder overflowPhysicalProp = new StringBuilder(String.Empty);

			if (_currBasicProp.ThresholdPct != _origBasicProp.ThresholdPct) {
				overflowPhysicalProp
						.AppendFormat("PCTTHRESHOLD {0}", _currBasicProp.ThresholdPct)
						.Append(Environment.NewLine);
			}

			if (_currBasicProp.Overflow) {
				if (_currBasicProp.IncludeColumn != _origBasicProp.IncludeColumn) {
					overflowPhysicalProp
							.AppendFormat("INCLUDING {0}", _currBasicProp.IncludeColumn)
							.Append(Environment.NewLine);
				}

				// OVERFLOW and its physical attributes are written whenever Overflow is true, even
				// if nothing about the overflow segment changed.
				overflowPhysicalProp.AppendLine("OVERFLOW");
				overflowPhysicalProp.Append(_overflowPhysicalProp.GetAlterSql());
			}

			return overflowPhysicalProp.ToString();
		}

		/// <summary>
		/// Emits ENABLE or DISABLE QUERY REWRITE only when the flag changed; otherwise it returns
		/// an empty string.
		/// </summary>
		private string AlterRewriteProperty()
		{
			StringBuilder overflowAttrSql = new StringBuilder(String.Empty, 40);

			if (_currBasicProp.EnableQueryRewrite != _origBasicProp.EnableQueryRewrite) {
				string rewriteSql = _currBasicProp.EnableQueryRewrite
										? "ENABLE QUERY REWRITE\n"
										: "DISABLE QUERY REWRITE\n";
				overflowAttrSql.AppendLine(rewriteSql);
			}

			return overflowAttrSql.ToString();
		}

		/// <summary>
		/// Builds the index attribute clause from changed values, ignoring empty strings and the
		/// default marker. PCTFREE is omitted for UsingIndex attributes, and PCTUSED is also
		/// omitted for index-organized views. INITRANS and STORAGE apply to every type.
		/// </summary>
		private string AlterPhysicalProperties(AttrPhysical origPhysProp, AttrPhysical currPhysProp)
		{
			StringBuilder strPhysical = new StringBuilder(String.Empty, 30);

			if (currPhysProp.PctFree != origPhysProp.PctFree &&
				!String.IsNullOrEmpty(currPhysProp.PctFree) &&
				currPhysProp.PctFree != DoeUtils.DefaultValueString &&
				currPhysProp.PhysicalAttrType != EnumPhysicalAttributeType.UsingIndex) {
				strPhysical.Append(String.Format("PCTFREE {0}\n", currPhysProp.PctFree));
			}

			if (currPhysProp.PercentUsed != origPhysProp.PercentUsed &&
				!String.IsNullOrEmpty(currPhysProp.PercentUsed) &&
				currPhysProp.PercentUsed != DoeUtils.DefaultValueString &&
				currPhysProp.PhysicalAttrType != EnumPhysicalAttributeType.UsingIndex &&
				_currBasicProp.MaterializedViewType != MaterializedViewOrganizationEnum.OrganizationIndex) {
				strPhysical.Append(String.Format("PCTUSED {0}\n", currPhysProp.PercentUsed));
			}

			if (currPhysProp.InitialTrans != origPhysProp.InitialTrans &&
				!String.IsNullOrEmpty(currPhysProp.InitialTrans) &&
				currPhysProp.InitialTrans != DoeUtils.DefaultValueString) {
				strPhysical.Append(String.Format("INITRANS {0}\n", currPhysProp.InitialTrans));
			}

			strPhysical.Append(Storage(origPhysProp, currPhysProp));

			// The USING INDEX prefix is inserted at the front only after something was produced,
			// so unchanged index attributes give an empty string rather than a bare keyword.
			if (currPhysProp.PhysicalAttrType == EnumPhysicalAttributeType.UsingIndex && strPhysical.Length > 0) {
				strPhysical.Insert(0, "USING INDEX\n");
			}

			return strPhysical.ToString();
		}

		/// <summary>
		/// Accumulates changed storage parameters under a 'STORAGE (' header and closes them with
		/// ')'. hasChanges decides whether anything is returned at all.
		/// </summary>
		private string Storage(AttrPhysical origPhysProp, AttrPhysical currPhysProp)
		{
			StringBuilder storage = new StringBuilder("STORAGE (\n");
			bool hasChanges = false;

			if (origPhysProp.StorageNextExtent != currPhysProp.StorageNextExtent &&
				currPhysProp.StorageNextExtent != DoeUtils.DefaultValueString) {
				storage.Append(String.Format(
						"   NEXT {0}\n",
						BaseScriptEngine.GetUnitsValue(currPhysProp.StorageNextExtent, currPhysProp.NextExtentUnit)));
				hasChanges = true;
			}

			if (origPhysProp.StorageMinExtents != currPhysProp.StorageMinExtents &&
				currPhysProp.StorageMinExtents != DoeUtils.DefaultValueString) {
				storage.Append(String.Format("   MINEXTENTS {0}\n", currPhysProp.StorageMinExtents));
				hasChanges = true;
			}

			if (origPhysProp.StorageMaxExtents != currPhysProp.StorageMaxExtents &&
				currPhysProp.StorageMaxExtents != DoeUtils.DefaultValueString) {
				hasChanges = true;
				// The unlimited marker is written as the fixed count 2147483645 rather than as a
				// keyword.
				if (currPhysProp.StorageMaxExtents == DoeUtils.UnlimitedValueString) {
					storage.Append(String.Format("   MAXEXTENTS {0}\n", 0x7ffffffd));
				}
				else {
					storage.Append(String.Format("   MAXEXTENTS {0}\n", currPhysProp.StorageMaxExtents));
				}
			}

			if (origPhysProp.StoragePctIncrease != currPhysProp.StoragePctIncrease &&
				currPhysProp.StoragePctIncrease != DoeUtils.DefaultValueString) {
				storage.Append(String.Format("   PCTINCREASE {0}\n", currPhysProp.StoragePctIncrease));
				hasChanges = true;
			}

			if (origPhysProp.StorageFreeLists != currPhysProp.StorageFreeLists &&
				currPhysProp.StorageFreeLists != DoeUtils.DefaultValueString) {
				storage.Append(String.Format("   FREELISTS {0}\n", currPhysProp.StorageFreeLists));
				hasChanges = true;
			}

			// Buffer pool is compared as an enum and written by its name, so a change to DEFAULT
			// emits nothing.
			if (origPhysProp.StorageBufferPool != currPhysProp.StorageBufferPool &&
				currPhysProp.StorageBufferPool != EnumStorageBufferPool.DEFAULT) {
				storage.Append(String.Format("   BUFFER_POOL {0}\n", currPhysProp.StorageBufferPool));
				hasChanges = true;
			}

			if (!hasChanges) {
				return string.Empty;
			}

			return storage.Append(")\n").ToString();
		}

		/// <summary>
		/// NEVER REFRESH is returned alone and skips every later refresh option. Otherwise the
		/// refresh type is always written once the snapshots differ. Mode, start, WITH and
		/// constraint clauses appear only when their own value changed.
		/// </summary>
		private string AlterRefreshProperties()
		{
			if (_origRefreshProp == _currRefreshProp) {
				return string.Empty;
			}

			if (MaterializedViewRefreshTypeEnum.Never == _currRefreshProp.RefreshType) {
				return "NEVER REFRESH\n";
			}

			StringBuilder refreshProps = new StringBuilder(string.Empty, 40);
			refreshProps.Append("REFRESH ");

			if (MaterializedViewRefreshTypeEnum.Fast == _currRefreshProp.RefreshType) {
				refreshProps.Append("FAST\n");
			}
			else if (MaterializedViewRefreshTypeEnum.Force == _currRefreshProp.RefreshType) {
				refreshProps.Append("FORCE\n");
			}
			else {
				// Any type other than Never, Fast or Force falls back to COMPLETE.
				refreshProps.Append("COMPLETE\n");
			}

			// A mode other than OnCommit or OnDemand adds nothing, even when it changed.
			if (_origRefreshProp.RefreshMode != _currRefreshProp.RefreshMode) {
				if (MaterializedViewRefreshModeEnum.OnCommit == _currRefreshProp.RefreshMode) {
					refreshProps.Append("ON COMMIT\n");
				}
				else if (MaterializedViewRefreshModeEnum.OnDemand == _currRefreshProp.RefreshMode) {
					refreshProps.Append("ON DEMAND\n");
				}
			}

			if (_currRefreshProp.StartWith != MaterializedViewRefreshStartWithEnum.None) {
				// The start clause is rebuilt when the date part of StartWithDate or
				// StartWithTime differs from the original. An NA start option emits nothing.
				if (_currRefreshProp.StartWithDate.Date != _origRefreshProp.StartWithDate.Date ||
					_currRefreshProp.StartWithTime != _origRefreshProp.StartWithTime) {
					refreshProps.AppendLine(FormatDateTime(_currRefreshProp));
				}
			}

			if (_origRefreshProp.WithType != _currRefreshProp.WithType &&
				_currRefreshProp.WithType != MaterializedViewWithClauseEnum.None) {
				// Any changed, non-None WITH type other than PrimaryKey is written as WITH ROWID.
				string refresh = MaterializedViewWithClauseEnum.PrimaryKey == _currRefreshProp.WithType
									 ? "WITH PRIMARY KEY"
									 : "WITH ROWID";

				refreshProps.AppendLine(refresh);
			}

			// True yields USING TRUSTED CONSTRAINT and false yields USING ENFORCED CONSTRAINT.
			if (_origRefreshProp.TrustedConstraint != _currRefreshProp.TrustedConstraint) {
				refreshProps.AppendLine(
					_currRefreshProp.TrustedConstraint
						? "USING TRUSTED CONSTRAINT"
						: "USING ENFORCED CONSTRAINT");
			}

			return refreshProps.ToString();
		}

		/// <summary>
		/// Add/Remove Partitions from view, 
		/// Add clause for existing partitions
		/// </summary>
		/// <returns>Partition alter script string.</returns>
		private string AlterPartitionsProperties()
		{
			// Without partitions no statement is produced. Otherwise the partition attributes
			// build it from the object type and the view's schema and name.
			if (_partitionProps == null || _partitionProps.PartitionsList.Count == 0) {
				return string.Empty;
			}

			return _partitionProps.GetAlterSQL("MATERIALIZED VIEW", _currBasicProp.SchemaName, _currBasicProp.Name);
		}

		/// <summary>
		/// Builds START WITH around TO_DATE. The .NET pattern dd-MM-yyyy (MM is month) lines up
		/// with the Oracle mask dd-mm-yyyy (mm is month there). For StartWithDateTime,
		/// StartWithTime is inserted as its string form, so it must match hh24:mi:ss. Any other
		/// start option gives an empty string.
		/// </summary>
		private string FormatDateTime(MaterializedViewRefreshProperties refreshProps)
		{
			string formatedDateTime = string.Empty;

			if (MaterializedViewRefreshStartWithEnum.StartWithDate == refreshProps.StartWith) {
				formatedDateTime = string.Format(
					"START WITH TO_DATE('{0}', 'dd-mm-yyyy')",
					refreshProps.StartWithDate.ToString("dd-MM-yyyy"));
			}
			else if (MaterializedViewRefreshStartWithEnum.StartWithDateTime == refreshProps.StartWith) {

				string date = refreshProps.StartWithDate.ToString("dd-MM-yyyy");

				formatedDateTime = string.Format(
					"START WITH TO_DATE('{0} {1}', 'dd-mm-yyyy hh24:mi:ss')",
					date,
					refreshProps.StartWithTime);
			}

			return formatedDateTime;
		}

		/// <summary>
		/// Renders a full physical attributes block. Each value is compared with a freshly built
		/// AttrPhysical of Standard type for Create, and only values that differ from those
		/// defaults are written.
		/// </summary>
		private string createPhysicalAttributes(AttrPhysical attrPh)
		{
			StringBuilder sql = new StringBuilder();
			// Partition-level attributes lead with their logging and compression clauses.
			if (attrPh.PhysicalAttrType == EnumPhysicalAttributeType.Partition) {
				if (attrPh.Logging) {
					sql.AppendLine("LOGGING");
				} else {
					sql.AppendLine("NOLOGGING");
				}

				if (attrPh.Compress) {
					sql.AppendLine("COMPRESS");
				} else {
					sql.AppendLine("NOCOMPRESS");
				}
			}

			AttrPhysical dbDefPh = new AttrPhysical(EnumPhysicalAttributeType.Standard, (Toad.Trl.ITrl)_currBasicProp.Trl, Toad.Db.ToadObjectType.MaterializedView, EnumActionType.Create);

			// Each attribute first appends an empty line and then its text. Every entry therefore
			// starts on a new line, and the block begins with a line break that is cut at the end.
			if (attrPh.Tablespace != dbDefPh.Tablespace) {
				sql.AppendLine("");
				sql.Append("TABLESPACE     " + attrPh.Tablespace);
			}

			if (_currBasicProp.MaterializedViewType != MaterializedViewOrganizationEnum.OrganizationIndex &&
				attrPh.PercentUsed != dbDefPh.PercentUsed) {
				sql.AppendLine("");
				sql.Append("PCTUSED        " + attrPh.PercentUsed);
			}

			if (attrPh.PctFree != dbDefPh.PctFree) {
				sql.AppendLine("");
				sql.Append("PCTFREE        " + attrPh.PctFree);
			}

			if (attrPh.InitialTrans != dbDefPh.InitialTrans) {
				sql.AppendLine("");
				sql.Append("INITRANS       " + attrPh.InitialTrans);
			}

			if (attrPh.MaxTrans != dbDefPh.MaxTrans) {
				sql.AppendLine("");
				sql.Append("MAXTRANS       " + attrPh.MaxTrans);
			}

			// storage clause.
			StringBuilder srgPhy = new StringBuilder();
			string v;

			// Initial extent sizes carry a K or M suffix; gigabytes are converted to megabytes, so
			// '2' becomes '2048M'. A value int.Parse rejects leaves v empty, which suppresses
			// INITIAL.
			if (attrPh.InitialExtentUnit == EnumStorageUnit.Kilobyte) {
				v = attrPh.StorageInitialExtent + "K";
			}
			else if (attrPh.InitialExtentUnit == EnumStorageUnit.Megabyte) {
				v = attrPh.StorageInitialExtent + "M";
			}
			else if (attrPh.InitialExtentUnit == EnumStorageUnit.Gigabyte) {
				try {
					int tmp = int.Parse(attrPh.StorageInitialExtent);
					tmp *= 1024;
					v = tmp + "M";
				}
				catch {
					v = "";
				}
			} else {
				v = "";
			}

			if (attrPh.StorageInitialExtent != dbDefPh.StorageInitialExtent && !String.IsNullOrEmpty(v)) {
				srgPhy.AppendLine("        INITIAL         " + v);
			}

			// NEXT is formatted the same way, taking its suffix from InitialExtentUnit.
			if (attrPh.InitialExtentUnit == EnumStorageUnit.Kilobyte) {
				v = attrPh.StorageNextExtent + "K";
			}
			else if (attrPh.InitialExtentUnit == EnumStorageUnit.Megabyte) {
				v = attrPh.StorageNextExtent + "M";
			}
			else if (attrPh.InitialExtentUnit == EnumStorageUnit.Gigabyte) {
				try {
					int tmp = int.Parse(attrPh.StorageNextExtent);
					tmp *= 1024;
					v = tmp + "M";
				}
				catch {
					v = "";
				}
			} else {
				v = "";
			}

			if (attrPh.StorageNextExtent != dbDefPh.StorageNextExtent)
				srgPhy.AppendLine("        NEXT            " + v);

			if (attrPh.StorageMinExtents != dbDefPh.StorageMinExtents)
				srgPhy.AppendLine("        MINEXTENTS      " + attrPh.StorageMinExtents);

			if (attrPh.StorageMaxExtents != dbDefPh.StorageMaxExtents)
				srgPhy.AppendLine("        MAXEXTENTS      " + attrPh.StorageMaxExtents);

			if (attrPh.StoragePctIncrease != dbDefPh.StoragePctIncrease)
				srgPhy.AppendLine("        PCTINCREASE     " + attrPh.StoragePctIncrease);

			if (attrPh.StorageFreeLists != dbDefPh.StorageFreeLists)
				srgPhy.AppendLine("        FREELISTS       " + attrPh.StorageFreeLists);

			if (attrPh.StorageFreeGroups != dbDefPh.StorageFreeGroups)
				srgPhy.AppendLine("        FREELIST GROUPS " + attrPh.StorageFreeGroups);

			if (attrPh.StorageBufferPool != dbDefPh.StorageBufferPool)
				srgPhy.AppendLine("        BUFFER_POOL     " + attrPh.StorageBufferPool.ToString());

			string sStorage = srgPhy.ToString();
			// Every storage line is longer than five characters, so this holds whenever at least
			// one storage parameter differed.
			if (sStorage.Length > 5) {
				sql.AppendLine("");
				sql.AppendLine("STORAGE (");
				sql.Append(sStorage);
					sql.AppendLine("        )");
			}

			// Non-partition attributes get LOGGING or NOLOGGING only when the view has partitions.
			if (attrPh.PhysicalAttrType != EnumPhysicalAttributeType.Partition) {
				if (_partitionProps.PartitionsList != null && _partitionProps.PartitionsList.Count > 0) {
					if (attrPh.Logging) {
						sql.AppendLine("LOGGING");
					} else {
						sql.AppendLine("NOLOGGING");
					}
				}
			}


			// Remove extra carriage returns at the end of the sql
			string script = CutTailIfEqual(sql.ToString(), Environment.NewLine);
			// Only one newline is removed from each end; the head cut drops the break placed
			// before the first attribute.
			script = CutHeadIfEqual(script, Environment.NewLine);
			return script;
		}

		/// <summary>
		/// Removes one trailing Tail occurrence, compared case-insensitively through ToUpper;
		/// 'A\r\n\r\n' with Tail '\r\n' becomes 'A\r\n'.
		/// </summary>
		private string CutTailIfEqual(string Str, string Tail)
		{
			string CutStr = "";

			if (Str.ToUpper().EndsWith(Tail.ToUpper()))
				CutStr = Str.Substring(0, Str.Length - Tail.Length);
			else
				CutStr = Str;

			return CutStr;
		}

		/// <summary>
		/// Strips one leading Head when Str starts with it, ignoring case, mirroring
		/// CutTailIfEqual.
		/// </summary>
		private string CutHeadIfEqual(string Str, string Head)
		{
			if (Str.ToUpper().StartsWith(Head.ToUpper()))
				return Str.Substring(Head.Length);
			else
				return Str;
		}
		#region Utlility methods...
		/// <summary>
		/// Determines whether the specified strings are matches.
		/// </summary>
		/// <param name="str1">The string 1.</param>
		/// <param name="str2">The string 2.</param>
		/// <returns>
		///   <c>true</c> if the specified strings are matches; otherwise, <c>false</c>.
		/// </returns>
		public static bool StrEqual(string str1, string str2)
		{
			// Both arguments are trimmed first, so neither may be null. A value wrapped in double
			// quotes goes to DoeUtils.UnquoteSql and keeps its case. Any other value is
			// upper-cased, so ' emp ' and 'EMP' compare equal.
			bool isQuoted1 = false;
			bool isQuoted2 = false;

			string s1 = str1.Trim();
			string s2 = str2.Trim();

			if (s1.StartsWith("\"") && s1.EndsWith("\""))
				isQuoted1 = true;

			if (s2.StartsWith("\"") && s2.EndsWith("\""))
				isQuoted2 = true;

			if (isQuoted1)
				s1 = DoeUtils.UnquoteSql(s1);
			else
				s1 = s1.ToUpper();

			if (isQuoted2)
				s2 = DoeUtils.UnquoteSql(s2);
			else
				s2 = s2.ToUpper();

			return s1 == s2;
		}

		/// <summary>
		/// Reads an source string list into an array.
		/// </summary>
		/// <param name="source">The source to be read.</param>
		/// <returns>The result list (array).</returns>
		public static ArrayList StrListToArray(string source)
		{
			// Null or empty input gives an empty list. Items are split on commas and trimmed, and
			// empty items are kept: 'a, ,b' gives 'a', '' and 'b'.
			ArrayList arr = new ArrayList();

			if ((source != null) && (source.Length > 0)) {
				string[] items = source.Split(',');

				if ((items != null) && (items.Length > 0)) {
					for (int i = 0; i < items.Length; i++) {
						arr.Add(items[i].Trim());
					}
				}
			}

			return arr;
		}

		/// <summary>
		/// Converts the array into an comma-separated list in a string.
		/// </summary>
		/// <param name="arr">The source array.</param>
		/// <returns>A string containing comma-separated list.</returns>
		public static string ArrayToStrList(ArrayList arr)
		{
			// Joins items with ', ', writing null entries as empty text. ['A', null, 'B'] gives
			// 'A, , B', and a null list gives an empty string.
			string itemText;
			StringBuilder strList = new StringBuilder();

			if (arr != null) {
				for (int i = 0; i < arr.Count; i++) {
					if (arr[i] != null) {
						itemText = arr[i].ToString();
					}
					else {
						itemText = String.Empty;
					}

					if (i == 0) {
						strList.Append(itemText);
					}
					else {
						strList.Append(", ").Append(itemText);
					}
				}
			}

			return strList.ToString();
		}

		/// <summary>
		/// Converts a storage size for SQL generation.
		/// </summary>
		/// <param name="size">The source size.</param>
		/// <param name="unit">The source size unit.</param>
		/// <returns>A string containing the size and unit for SQL generation.</returns>
		public static string ConvertSizeToString(int size, EnumStorageUnit unit)
		{
			string value = string.Empty;
			// Gigabytes become megabytes, so 2 gives 2048M. Megabyte keeps an M suffix, and every
			// other unit, including Kilobyte, gets K, so 10 with Megabyte gives 10M. The product
			// is computed in int for every unit, so sizes above 2097151 exceed the int range.
			int sizeKb = size * 1024;

			if (unit == EnumStorageUnit.Gigabyte) {
				value = sizeKb + "M";
			}
			else if (unit == EnumStorageUnit.Megabyte) {
				value = size + "M";
			}
			else {
				value = size + "K";
			}

			return value;
		}
		#endregion Utlility methods...
	}
}
