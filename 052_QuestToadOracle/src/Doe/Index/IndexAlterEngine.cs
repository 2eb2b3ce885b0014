/*
 * Turns an edited set of Oracle index settings into an ALTER INDEX script by comparing each edited
 * value with its original snapshot and writing statements only for what differs. AlterScript joins
 * three parts in a fixed order: one-off maintenance actions from the basic properties, then a
 * single statement for the physical attributes and storage clause, then tablespace, PCTFREE and
 * monitoring rebuilds. Each part builds its own "ALTER INDEX schema.name {0}" template and returns
 * an empty string when it has nothing to write. The engine holds the four snapshots read-only, so
 * calling AlterScript again gives the same text.
 */
namespace Quest.Toad.Oracle.Doe.Index
{
	using Quest.Toad.Localization;
	using System;
	using System.Text;

	using Quest.Toad.Db;
	using Quest.Toad.Oracle.Doe.Utils;

	public sealed class IndexAlterEngine
	{
		private OracleToadConnection connection;

		private IndexProperties properties			   = null;
		private IndexProperties originalProperties	   = null;

		private IndexBasicProperties basicProperties		   = null;
		private IndexBasicProperties originalBasicProperties   = null;

		public IndexAlterEngine(IConnection connection, IndexBasicProperties basicProperties, IndexBasicProperties originalBasicProperties, IndexProperties properties, IndexProperties originalProperties)
		{
			// The `as` cast leaves the field null when the connection is not an
			// OracleToadConnection instead of throwing.
			this.connection = connection as OracleToadConnection;
			this.properties	= properties;
			this.originalProperties = originalProperties;

			this.basicProperties		= basicProperties;
			this.originalBasicProperties = originalBasicProperties;
		}

		/// <summary>
		/// Builds a throwaway engine and returns ToString, which gives the same text as the
		/// instance AlterScript.
		/// </summary>
		public static string AlterScript(IConnection connection, IndexBasicProperties basicProperties, IndexBasicProperties originalBasicProperties, IndexProperties properties, IndexProperties originalProperties)
		{
			IndexAlterEngine indexAlterEngine = new IndexAlterEngine(connection, basicProperties, originalBasicProperties, properties, originalProperties);
			return indexAlterEngine.ToString();
		}

		public string AlterScript()
		{

			StringBuilder alterScript = new StringBuilder();

			// The order is fixed: maintenance actions first, then attribute changes, then rebuilds
			// for tablespace or PCTFREE and the monitoring switch.
			alterScript.Append(this.AlterBasicProperties());
			alterScript.Append(this.AlterProperties());
			alterScript.Append(this.AlterGroupable());

			return alterScript.ToString();
		}

		public override string ToString()
		{
			return this.AlterScript();
		}

		#region Alter index
	
		private string AlterBasicProperties()
		{
			// Schema and name are filled in now and a literal " {0}" is added afterwards, so each
			// later AppendFormat call only supplies the clause, e.g. "DEALLOCATE UNUSED".
			string alterTemplate  = string.Format("ALTER INDEX {0}.{1}", DoeUtils.SchemaName(this.properties.Schema), DoeUtils.QuoteSql(this.properties.Name)) + " {0}";
			StringBuilder alterScript = new StringBuilder();

			// When != finds the two basic-property objects equal, none of the actions below is
			// written. Otherwise each set flag gives its own statement ending in ";" and a
			// newline, in this order: deallocate, allocate, unusable, coalesce, shrink, rebuild.
			if (this.basicProperties != this.originalBasicProperties)
			{
				if (this.basicProperties.DeallocateUnusedSpace)
				{
					alterScript.AppendFormat(alterTemplate, "DEALLOCATE UNUSED");

					int alterdeallocateUnusedSpaceValue;
					// KEEP is added only when the text parses as an int, and the parsed number is
					// written back, so "010" becomes "10" before the units are applied. Text that
					// does not parse gives a bare DEALLOCATE UNUSED.
					if (int.TryParse(this.basicProperties.KeepUnusedSpace, out alterdeallocateUnusedSpaceValue))
					{
						alterScript.Append(" KEEP ");
						alterScript.Append(DoeUtils.GetUnitsValue(alterdeallocateUnusedSpaceValue.ToString(), this.basicProperties.KeepUnusedSpaceUnits));
					}
					alterScript.AppendLine(";");
				}

				if (this.basicProperties.AllocateNewExtent)
				{
					alterScript.AppendFormat(alterTemplate, "ALLOCATE EXTENT");

					int alterallocateNewExtentValue;
					// As with KEEP, the SIZE clause is written only for text that parses as an
					// int; otherwise the statement is a bare ALLOCATE EXTENT.
					if (int.TryParse(this.basicProperties.SizeOfNewExtent, out alterallocateNewExtentValue))
					{
						alterScript.AppendFormat(" (SIZE {0})", DoeUtils.GetUnitsValue(alterallocateNewExtentValue.ToString(), this.basicProperties.SizeOfNewExtentUnits));
					}
					alterScript.AppendLine(";");
				}

				if (this.basicProperties.MarkUnusable)
				{
					alterScript.AppendFormat(alterTemplate, "UNUSABLE");
					alterScript.AppendLine(";");
				}

				if (this.basicProperties.Coalesce)
				{
					alterScript.AppendFormat(alterTemplate, "COALESCE");
					alterScript.AppendLine(";");
				}

				if (this.basicProperties.ShrinkSpace)
				{
					alterScript.AppendFormat(alterTemplate, "SHRINK SPACE");

					// COMPACT, when set, always comes before CASCADE.
					if (this.basicProperties.CompactOnly)
					{
						alterScript.Append(" COMPACT");
					}
					if (this.basicProperties.Cascade)
					{
						alterScript.Append(" CASCADE");
					}
					alterScript.AppendLine(";");
				}

				if (this.basicProperties.Rebuild)
				{
					alterScript.AppendFormat(alterTemplate, "REBUILD");
					alterScript.AppendLine(";");
				}
			}
			return alterScript.ToString();
		}
		private string AlterProperties()
		{
			// The newline after the index name puts each tab-indented clause below on its own
			// line, inside one statement.
			string alterTemplate  = string.Format("ALTER INDEX {0}.{1}\n", DoeUtils.SchemaName(this.properties.Schema),DoeUtils.QuoteSql(this.properties.Name)) + " {0}";
			StringBuilder alterScript = new StringBuilder();

			// Only logging, parallel, INITRANS, MAXTRANS and storage fields are compared here. A
			// difference only in PrecentFree or Monitoring leaves alterProperties empty and is
			// handled in AlterGroupable.
			if (this.properties != this.originalProperties)
			{
				StringBuilder alterProperties = new StringBuilder();

				// logging
				if (this.properties.Logging!=this.originalProperties.Logging)
				{
					if (this.properties.Logging)
					{
						alterProperties.AppendLine("\tLOGGING");
					}
					else 
					{
						alterProperties.AppendLine("\tNOLOGGING");
					}
				}

				// parallel
				if (this.properties.Parallel != this.originalProperties.Parallel
					|| this.properties.Degree != this.originalProperties.Degree
					|| this.properties.Instances != this.originalProperties.Instances)
				{
					// This runs when Parallel, Degree or Instances changed, and it writes both
					// current numbers. Example: Degree 4 and Instances 2 give "\tPARALLEL ( DEGREE
					// 4 INSTANCES 2 )". When Parallel is off, NOPARALLEL is written even if only
					// the degree changed.
					if (this.properties.Parallel)
					{
						alterProperties.AppendFormat("\tPARALLEL ( DEGREE {0} INSTANCES {1} )\n", this.properties.Degree, this.properties.Instances);
					}
					else
					{
						alterProperties.AppendLine("\tNOPARALLEL");
					}
				}

				// initrans
				if (this.properties.InitialTransaction != this.originalProperties.InitialTransaction)
				{
					// A value equal to DoeUtils.DefaultValueString is written as -1. The same
					// replacement is used below for MAXTRANS and the storage values.
					string initialTransactionValue = "-1";
					if (this.properties.InitialTransaction!=DoeUtils.DefaultValueString)
					{
						initialTransactionValue = this.properties.InitialTransaction;
					}

					alterProperties.AppendFormat("\tINITRANS {0}\n", initialTransactionValue);
				}

				// maxtrans
				if (this.properties.MaximumTransaction != this.originalProperties.MaximumTransaction)
				{
					string maximumTransactionValue = "-1";
					if (this.properties.MaximumTransaction!=DoeUtils.DefaultValueString)
					{
						maximumTransactionValue = this.properties.MaximumTransaction;
					}

					alterProperties.AppendFormat("\tMAXTRANS {0}\n", maximumTransactionValue);
				}

				// storage
				alterProperties.Append(this.AlterStorage());

				// The statement is written only if at least one clause was collected.
				if (alterProperties.Length > 0)
				{
					alterScript.AppendFormat(alterTemplate, alterProperties.ToString());
					alterScript.AppendLine(";");
				}
			}

			return alterScript.ToString();
		}
		private string AlterStorage()
		{
			StringBuilder alterStorageProperties = new StringBuilder();

			// The outer test covers exactly the fields checked by the inner branches, so a STORAGE
			// block that is written always holds at least one sub-clause.
			if (this.properties.NextExtent != this.originalProperties.NextExtent
				|| this.properties.NextUnits != this.originalProperties.NextUnits
				|| this.properties.MinimumExtents != this.originalProperties.MinimumExtents
				|| this.properties.MaximumExtents != this.originalProperties.MaximumExtents
				|| this.properties.PercentIncrease != this.originalProperties.PercentIncrease
				|| this.properties.FreeLists != this.originalProperties.FreeLists
				|| this.properties.FreeListGroups != this.originalProperties.FreeListGroups
				|| this.properties.BufferPool != this.originalProperties.BufferPool)
			{

				// Sub-clauses carry two tabs and the closing parenthesis carries one, so the block
				// nests under the ALTER INDEX clauses.
				string alterStorageTemplate  = "\tSTORAGE (\n{0}\t)\n";

				// next
				if (this.properties.NextExtent != this.originalProperties.NextExtent
					|| this.properties.NextUnits != this.originalProperties.NextUnits)
				{
					// NEXT is rewritten when either the amount or its unit changed, because
					// GetUnitsValue combines the two into one value.
					string nextExtentValue = "-1";
					if (this.properties.NextExtent!=DoeUtils.DefaultValueString)
					{
						nextExtentValue = DoeUtils.GetUnitsValue(this.properties.NextExtent, this.properties.NextUnits);
					}

					alterStorageProperties.AppendFormat("\t\tNEXT {0}\n", nextExtentValue);
				}

				// minextents
				if (this.properties.MinimumExtents != this.originalProperties.MinimumExtents)
				{
					string minimumExtentsValue = "-1";
					if (this.properties.MinimumExtents!=DoeUtils.DefaultValueString)
					{
						minimumExtentsValue = this.properties.MinimumExtents;
					}

					alterStorageProperties.AppendFormat("\t\tMINEXTENTS {0}\n", minimumExtentsValue);
				}

				// maxextents
				if (this.properties.MaximumExtents != this.originalProperties.MaximumExtents)
				{
					string maximumExtentsValue = "-1";
					// The unlimited marker is written as the literal 2147483645, and the default
					// marker as -1. Any other text passes through unchanged.
					if (this.properties.MaximumExtents==DoeUtils.UnlimitedValueString)
					{
						maximumExtentsValue = (2147483645).ToString();
					}
					else if (this.properties.MaximumExtents==DoeUtils.DefaultValueString)
					{
						maximumExtentsValue = "-1";
					}
					else
					{
						maximumExtentsValue = this.properties.MaximumExtents;
					}

					alterStorageProperties.Append(string.Format("\t\tMAXEXTENTS {0}\n", maximumExtentsValue));
				}

				// pctincrease
				if (this.properties.PercentIncrease != this.originalProperties.PercentIncrease)
				{
					string percentIncreaseValue = "-1";
					if (this.properties.PercentIncrease != DoeUtils.DefaultValueString)
					{
						percentIncreaseValue = this.properties.PercentIncrease;
					}

					alterStorageProperties.AppendFormat("\t\tPCTINCREASE {0}\n", percentIncreaseValue);
				}

				// freelists
				if (this.properties.FreeLists != this.originalProperties.FreeLists)
				{
					string freeListsValue = "-1";
					if (this.properties.FreeLists != DoeUtils.DefaultValueString)
					{
						freeListsValue = this.properties.FreeLists;
					}

					alterStorageProperties.AppendFormat("\t\tFREELISTS {0}\n", freeListsValue);
				}

				// freelistgroups
				if (this.properties.FreeListGroups != this.originalProperties.FreeListGroups)
				{
					string freeListGroupsValue = "-1";
					if (this.properties.FreeListGroups != DoeUtils.DefaultValueString)
					{
						freeListGroupsValue = this.properties.FreeListGroups;
					}

					alterStorageProperties.AppendFormat("\t\tFREELIST GROUPS {0}\n", freeListGroupsValue);
				}

				// bufferpool
				if (this.properties.BufferPool != this.originalProperties.BufferPool)
				{
					// The buffer pool value's ToString is upper-cased before it is written.
					alterStorageProperties.AppendFormat("\t\tBUFFER_POOL {0}\n", this.properties.BufferPool.ToString().ToUpper());
				}

				return string.Format(alterStorageTemplate, alterStorageProperties.ToString());
			}

			return string.Empty;
		}

		/// <summary>
		/// Handle tablespace exclusively because this handle attribute like percent free (cause of change) 
		/// </summary>
		private string AlterGroupable()
		{
			// Nothing happens here unless the edited tablespace is set, and that includes the
			// monitoring switch further down. A null original tablespace counts as an empty name,
			// so any set name is treated as a change.
			if (this.basicProperties.Tablespace != null)
			{
				string currentTablespace = this.basicProperties.Tablespace.Name;
				string originalTablespace = string.Empty;
				if (this.originalBasicProperties.Tablespace != null)
				{
					originalTablespace = this.originalBasicProperties.Tablespace.Name;
				}

				string alterTemplate  = string.Format("ALTER INDEX {0}.{1}", DoeUtils.SchemaName(this.properties.Schema),DoeUtils.QuoteSql(this.properties.Name)) + " {0}";
				StringBuilder alterScript = new StringBuilder();

				// if tablespace change and has percent change
				if (currentTablespace != originalTablespace && this.properties.PrecentFree != this.originalProperties.PrecentFree)
				{
					// This branch is reached only when both the tablespace and PrecentFree
					// changed, and it merges them into one REBUILD TABLESPACE … PCTFREE statement.
					string precentFreeValue = "-1";
					if (this.properties.PrecentFree != DoeUtils.DefaultValueString)
					{
						precentFreeValue = this.properties.PrecentFree;
					}

					alterScript.AppendFormat(alterTemplate, "REBUILD TABLESPACE ");
					// The tablespace name is appended as given, without going through QuoteSql.
					alterScript.Append(currentTablespace);
					alterScript.AppendFormat(" PCTFREE {0}", precentFreeValue);
					alterScript.AppendLine(";");
				}
				// seperate statement
				else
				{
					// When only one of the two changed, each is written as its own REBUILD
					// statement. The tablespace statement comes first.
					if (currentTablespace != originalTablespace)
					{
						alterScript.AppendFormat(alterTemplate, "REBUILD TABLESPACE ");
						alterScript.Append(currentTablespace);
						alterScript.AppendLine(";");
					}

					if (this.properties.PrecentFree != this.originalProperties.PrecentFree)
					{
						string precentFreeValue = "-1";
						if (this.properties.PrecentFree != DoeUtils.DefaultValueString)
						{
							precentFreeValue = this.properties.PrecentFree;
						}

						alterScript.AppendFormat(alterTemplate, string.Format("REBUILD PCTFREE {0}", precentFreeValue));
						alterScript.AppendLine(";");
					}
				}

				if (this.properties.Monitoring != this.originalProperties.Monitoring)
				{
					// Flipping Monitoring writes "MONITORING USAGE" when it is on and
					// "NOMONITORING USAGE" when it is off.
					string monitoringValue = "NOMONITORING";
					if (this.properties.Monitoring)
					{
						monitoringValue = "MONITORING";
					}
					alterScript.AppendFormat(alterTemplate, string.Format("{0} USAGE", monitoringValue));
					alterScript.AppendLine(";");
				}
			
				return alterScript.ToString();
			}
			return string.Empty;
		}

		#endregion
	}
}
