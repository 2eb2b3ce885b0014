/*
 * Turns the materialized view editor's property objects into a single statement string. The
 * constructor keeps the current property objects. GetScript appends one clause per line in a fixed
 * order, calling helpers that skip any option left at its default. AppendClause drops empty
 * fragments and normalises their line ends, and the trimmed query closes the text with exactly one
 * semicolon.
 */
using System;
using System.Text;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
	/// <summary>
	/// Builds the CREATE MATERIALIZED VIEW statement from the editor's properties: organization,
	/// physical and partition clauses, basic options, build mode, index, refresh and rewrite
	/// clauses, then AS and the query. Options left at their default write no clause.
	/// </summary>
	public sealed class MaterializedViewCreateEngine : BaseScriptEngine
	{
		private readonly MaterializedViewBasicProperties _basicProp;
		private readonly MaterializedViewRefreshProperties _refreshProp;
		private readonly AttrPhysical _physicalProp;
		private readonly AttrPhysical _indexPhysicalProp;
		private readonly AttrPartition _partitionProps;

		private const string CreateCommand = "CREATE MATERIALIZED VIEW";

		public MaterializedViewCreateEngine(MaterializedViewProperties prop)
		{
			// Only the partition source is null-checked here; a null refresh, physical or
			// index-physical object is handled later when the script is built.
			_basicProp = prop.CurrentBasicProperties;
			_refreshProp = prop.CurrentRefreshProperties;
			_physicalProp = prop.PhysicalProperties;
			_indexPhysicalProp = prop.IndexPhysicalProperties;
			if (prop.CurrentPartitionsProperties != null) {
				_partitionProps = prop.CurrentPartitionsProperties.AttrPartition;
			}
		}

		public override string GetScript()
		{
			// A new builder on each call, so GetScript can be called repeatedly and each call
			// returns a fresh script.
			_scriptInfo = new StringBuilder();

			// For example, schema HR and name SALES_MV give "CREATE MATERIALIZED VIEW HR.SALES_MV"
			// followed by a newline.
			_scriptInfo.AppendFormat("{0} {1}.{2}\n", CreateCommand, _basicProp.SchemaName, _basicProp.Name);

			if (_basicProp.MaterializedViewType == MaterializedViewOrganizationEnum.OrganizationIndex) {
				_scriptInfo.Append("ORGANIZATION INDEX\n");
			}
			else if (_basicProp.MaterializedViewType == MaterializedViewOrganizationEnum.Cluster &&
					 !string.IsNullOrEmpty(_basicProp.ClusterName)) {
				// Written only when a cluster name is set; ClusterColumnsList is placed as it
				// stands between the parentheses.
				_scriptInfo.AppendFormat("CLUSTER {0} ({1})\n", _basicProp.ClusterName, _basicProp.ClusterColumnsList);
			}

			// A prebuilt view uses an existing table, so no physical attributes are written for
			// it.
			if (_basicProp.BuildMode != MaterializedViewBuildModeEnum.Prebuilt && _physicalProp != null) {
				AppendClause(_physicalProp.GetCreateSql());
			}

			if (_partitionProps != null && _partitionProps.PartitionsList.Count > 0) {
				AppendClause(_partitionProps.GetCreateSQL());
			}

			AppendBasicOptions();
			AppendBuildMode();
			AppendUsingIndex();
			AppendRefresh();

			if (_basicProp.ForUpdate) {
				_scriptInfo.Append("FOR UPDATE\n");
			}

			if (_basicProp.EnableQueryRewrite) {
				_scriptInfo.Append("ENABLE QUERY REWRITE\n");
			}

			_scriptInfo.Append("AS \n");
			// Trim and then TrimEnd(';') strip outer whitespace and any trailing semicolons, so
			// "select * from t;;  " becomes "select * from t".
			_scriptInfo.Append((_basicProp.Query ?? string.Empty).Trim().TrimEnd(';'));

			// Trailing line breaks are cut before the single closing semicolon; with an empty
			// query the script ends in "AS ;".
			return _scriptInfo.ToString().TrimEnd('\n', '\r') + ";";
		}

		private void AppendClause(string clause)
		{
			// Skips null, empty or whitespace-only fragments; any other fragment loses its
			// trailing line breaks and gets exactly one newline.
			if (string.IsNullOrEmpty(clause) || clause.Trim().Length == 0) {
				return;
			}
			_scriptInfo.Append(clause.TrimEnd('\n', '\r')).Append('\n');
		}

		private void AppendBasicOptions()
		{
			// CACHE is not written for an index-organized view, as in the alter engine.
			if (_basicProp.MaterializedViewType != MaterializedViewOrganizationEnum.OrganizationIndex &&
				_basicProp.Cache != EnumCache.Default) {
				_scriptInfo.Append(_basicProp.Cache == EnumCache.Cache ? "CACHE\n" : "NOCACHE\n");
			}

			if (_basicProp.Logging != EnumLogging.Default) {
				_scriptInfo.Append(_basicProp.Logging == EnumLogging.Logging ? "LOGGING\n" : "NOLOGGING\n");
			}

			if (_basicProp.Compress == EnumCompression.Compress) {
				_scriptInfo.Append("COMPRESS\n");
			}
			else if (_basicProp.Compress == EnumCompression.NoCompress) {
				_scriptInfo.Append("NOCOMPRESS\n");
			}

			if (_basicProp.Parallel == EnumParallel.Parallel) {
				// When Degree equals the default marker string, PARALLEL is written with no
				// number.
				_scriptInfo.AppendFormat("PARALLEL {0}\n", _basicProp.Degree != DoeUtils.DefaultValueString ? _basicProp.Degree : String.Empty);
			}
			else if (_basicProp.Parallel == EnumParallel.NoParallel) {
				_scriptInfo.Append("NOPARALLEL\n");
			}
		}

		private void AppendBuildMode()
		{
			switch (_basicProp.BuildMode) {
				case MaterializedViewBuildModeEnum.Immediate:
					_scriptInfo.Append("BUILD IMMEDIATE\n");
					break;
				case MaterializedViewBuildModeEnum.Deferred:
					_scriptInfo.Append("BUILD DEFERRED\n");
					break;
				case MaterializedViewBuildModeEnum.Prebuilt:
					// Any precision type other than WithReducedPrecision writes WITHOUT REDUCED
					// PRECISION.
					_scriptInfo.Append(_basicProp.PrebuiltType == MaterializedViewPrebuiltTypeEnum.WithReducedPrecision
						? "ON PREBUILT TABLE WITH REDUCED PRECISION\n"
						: "ON PREBUILT TABLE WITHOUT REDUCED PRECISION\n");
					break;
			}
		}

		private void AppendUsingIndex()
		{
			// The default writes no index clause; only UsingIndex can be followed by the index's
			// physical attributes.
			if (_basicProp.UsingIndex == MaterializedViewUsingIndexEnum.UsingNoIndex) {
				_scriptInfo.Append("USING NO INDEX\n");
			}
			else if (_basicProp.UsingIndex == MaterializedViewUsingIndexEnum.UsingIndex) {
				_scriptInfo.Append("USING INDEX\n");
				if (_indexPhysicalProp != null) {
					AppendClause(_indexPhysicalProp.GetCreateSql());
				}
			}
		}

		private void AppendRefresh()
		{
			// A missing refresh object or the default type writes no refresh clause at all, and
			// NEVER REFRESH returns before any other refresh option is written.
			if (_refreshProp == null || _refreshProp.RefreshType == MaterializedViewRefreshTypeEnum.Default) {
				return;
			}

			if (_refreshProp.RefreshType == MaterializedViewRefreshTypeEnum.Never) {
				_scriptInfo.Append("NEVER REFRESH\n");
				return;
			}

			_scriptInfo.Append("REFRESH ");
			if (_refreshProp.RefreshType == MaterializedViewRefreshTypeEnum.Fast) {
				_scriptInfo.Append("FAST\n");
			}
			else if (_refreshProp.RefreshType == MaterializedViewRefreshTypeEnum.Force) {
				_scriptInfo.Append("FORCE\n");
			}
			else {
				// Any type other than Fast or Force writes COMPLETE.
				_scriptInfo.Append("COMPLETE\n");
			}

			if (_refreshProp.RefreshMode == MaterializedViewRefreshModeEnum.OnCommit) {
				_scriptInfo.Append("ON COMMIT\n");
			}
			else if (_refreshProp.RefreshMode == MaterializedViewRefreshModeEnum.OnDemand) {
				_scriptInfo.Append("ON DEMAND\n");
			}

			if (_refreshProp.StartWith == MaterializedViewRefreshStartWithEnum.StartWithDate) {
				// The .NET pattern dd-MM-yyyy and the database mask dd-mm-yyyy both give day,
				// month and year in that order; MM is needed because mm in .NET means minutes.
				_scriptInfo.AppendFormat("START WITH TO_DATE('{0}', 'dd-mm-yyyy')\n", _refreshProp.StartWithDate.ToString("dd-MM-yyyy"));
			}
			else if (_refreshProp.StartWith == MaterializedViewRefreshStartWithEnum.StartWithDateTime) {
				// StartWithTime is inserted as stored, so it has to be in hh24:mi:ss form for
				// TO_DATE to accept it.
				_scriptInfo.AppendFormat("START WITH TO_DATE('{0} {1}', 'dd-mm-yyyy hh24:mi:ss')\n", _refreshProp.StartWithDate.ToString("dd-MM-yyyy"), _refreshProp.StartWithTime);
			}

			if (!string.IsNullOrEmpty(_refreshProp.Next)) {
				// NEXT takes the stored expression word for word.
				_scriptInfo.AppendFormat("NEXT {0}\n", _refreshProp.Next);
			}

			if (_refreshProp.WithType == MaterializedViewWithClauseEnum.PrimaryKey) {
				_scriptInfo.Append("WITH PRIMARY KEY\n");
			}
			else if (_refreshProp.WithType == MaterializedViewWithClauseEnum.Rowid) {
				_scriptInfo.Append("WITH ROWID\n");
			}

			if (_refreshProp.TrustedConstraint) {
				_scriptInfo.Append("USING TRUSTED CONSTRAINTS\n");
			}
		}
	}
}
