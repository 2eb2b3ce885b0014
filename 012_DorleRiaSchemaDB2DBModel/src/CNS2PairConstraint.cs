/*
 * Generates DB2 DDL for one compared pair of table constraints (primary key, unique, foreign key
 * or check) and decides whether the pair is altered in place or dropped and re-created.
 * RecreateNeedToAlter chooses the path. ScriptAlter then either falls back to the base recreation
 * route, which ends in ScriptAlterThroughRecreation (drop, optional COMMIT, create), or uses
 * ScriptAlter_UDB for enforcement and optimization changes. ScriptCreate_UDB and ScriptCreate_ZOS
 * build the ADD clause from the shared helpers ScriptKeyColumns and ScriptForeignColumns;
 * ScriptDrop and the create methods read the source and target sides chosen by the builder's
 * direction. Every script method starts by resetting the shared IScriptBuilder, so their output
 * depends on the order in which they are called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairConstraint : CNS2Pair<CNS2Constraint, ICNS2PairWithConstraints>, ICheckData
	{
        /// <summary>
        /// Decides whether a warning line goes before the CREATE statement. It returns true only
        /// when the constraint sits under a table pair and the datatypes of two resolved column
        /// lists differ element by element under the first server's mapper. The comment text is set
        /// only for check constraints, so for other types the caller appends an empty line.
        /// </summary>
        private bool NeedToComment(out string comment)
        {
            comment = string.Empty;
            // Whichever side exists supplies the column names; the first side wins when both do.
            var constraint = NodeFirst ?? NodeSecond;
            if (!(Parent is CNS2PairTable))
            {
                return false;
            }
            // Both sides of the parent table are read; the first is preferred and the second is
            // the fallback.
            var fkTable = (CNS2NodeWithColumns)((Parent as CNS2PairTable).NodeFirst ?? (Parent as CNS2PairTable).NodeSecond);
            var tablePair = FindPair(constraint.RefTable);
            var pkTable = (CNS2NodeWithColumns)(tablePair == null ? null : (tablePair.NodeFirst ?? tablePair.NodeSecond));
            IEnumerable<CNS2Column> fkColumns = null;
            // When the referenced table is missing or phantom, the key columns are resolved
            // against the second side of the owning table instead.
            if (pkTable != null && !pkTable.Phantom)
            {
                fkColumns = constraint.RefColumns.Select(s => pkTable.Columns[s]).Cast<CNS2Column>();
            }
            else
            {
                var fkTableSource = (CNS2NodeWithColumns)(Parent as CNS2PairTable).NodeSecond;
                if (fkTableSource != null)
                {
                    fkColumns = constraint.KeyColumns.Select(s => fkTableSource.Columns[s]).Cast<CNS2Column>();
                }
            }
            IEnumerable<CNS2Column> pkColumns = null;
            // Mirrors the block above: the owning table's key columns are used, or the referenced
            // table's second side when the owning table is phantom or absent.
            if (fkTable != null && !fkTable.Phantom)
            {
                pkColumns = constraint.KeyColumns.Select(s => fkTable.Columns[s]).Cast<CNS2Column>();
            }
            else
            {
                var pkTableSource = (CNS2NodeWithColumns)(tablePair == null ? null : tablePair.NodeSecond);
                if (pkTableSource != null && !pkTableSource.Phantom)
                {
                    pkColumns = constraint.RefColumns.Select(s => pkTableSource.Columns[s]).Cast<CNS2Column>();
                }
            }
            if (fkColumns != null && pkColumns != null)
            {
                var mapping = ((CNS2Database)RootManager.ServerFirst).Mapper;
                // Column lookups that found nothing yield nulls; they are filtered out so that
                // Compare is only called on real datatypes.
                fkColumns = fkColumns.Where(c => c != null);
                pkColumns = pkColumns.Where(c => c != null);
                if (ItemType == SQLObject.CheckConstraint)
                {
                    comment = "--Warning: Names of the columns used in check constraint do not correspond to the table columns.";
                }
                // SequenceEqual also fails on a length mismatch. For example, two key columns
                // against one surviving referenced column counts as a difference and returns true.
                return !fkColumns.Select(c => c.Datatype).SequenceEqual(pkColumns.Select(c => c.Datatype), (dt1, dt2) => dt1.Compare(dt2, mapping));
            }
            return false;
        }
		/// <summary>
		/// Returns true when the pair must be dropped and re-created rather than altered in place.
		/// Either side missing, or a renamed constraint, always forces recreation.
		/// </summary>
		public override bool RecreateNeedToAlter(bool bDirection)
		{
			CNS2Constraint oConstraint1 = NodeFirst;
			CNS2Constraint oConstraint2 = NodeSecond;

			if (oConstraint1 == null || oConstraint2 == null)
				return true;
			if (oConstraint1.Name != oConstraint2.Name)
				return true;

			// On LUW, foreign keys and check constraints are compared field by field. Any other
			// type or server uses the node's own IsEquals.
			if (RootManager.DBType == DBInd.UDB && 
                (ItemType == SQLObject.CheckConstraint || ItemType == SQLObject.ForeignKey))
            {
                // Because && binds tighter than ||, this recreates on differing ON UPDATE/ON
                // DELETE for foreign keys, differing check text for checks, and differing key or
                // referenced column counts for either type. A null referenced list counts as zero
                // columns.
                if (ItemType == SQLObject.ForeignKey
                    && (((CNS2Constraint_UDB)oConstraint1).OnUpdate != ((CNS2Constraint_UDB)oConstraint2).OnUpdate
                     || oConstraint1.OnDelete != oConstraint2.OnDelete)
                    || (ItemType == SQLObject.CheckConstraint 
                    && oConstraint1.CheckText != oConstraint2.CheckText)
                    || (oConstraint1.KeyColumns.Count != oConstraint2.KeyColumns.Count)
                    || (oConstraint1.RefColumns == null ? 0 : oConstraint1.RefColumns.Count) != (oConstraint2.RefColumns == null ? 0 : oConstraint2.RefColumns.Count))
                    return true;
                // The counts already match here, so the columns are compared position by position.
                // A reordered key, such as (A, B) against (B, A), forces recreation.
                for (int i = 0; i < oConstraint1.KeyColumns.Count; i++)
                {
                    if (oConstraint1.KeyColumns[i] != oConstraint2.KeyColumns[i])
                        return true;
                }
                if (oConstraint1.RefColumns != null && oConstraint2.RefColumns != null)
                {
                    for (int i = 0; i < oConstraint1.RefColumns.Count; i++)
                    {
                        if (oConstraint1.RefColumns[i] != oConstraint2.RefColumns[i])
                            return true;
                    }
                }
                // The referenced table is compared only when both sides name one.
                if (oConstraint1.RefTable != null && oConstraint2.RefTable != null && !oConstraint1.RefTable.Equals(oConstraint2.RefTable))
                    return true;
                return false;
			}
			if (!oConstraint1.IsEquals(oConstraint2, null))
				return true;

			return false;
		}

        /// <summary>
        /// Synchronization DDL for a constraint is produced by its parent, so the table scripts all
        /// of its changes together.
        /// </summary>
        public override void ScriptDDLSynch(IScriptBuilder iSB)
        {
            Parent.ScriptDDLSynch(iSB);
        }

		/// <summary>
		/// Builds an ALTER ... ADD statement for the target-side constraint on LUW. The enforcing
		/// index is scripted first where needed, and an optional warning comes before the ALTER.
		/// </summary>
		protected override string ScriptCreate_UDB(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			// Foreign keys are skipped when the skip option is on, unless the whole schema is
			// being scripted.
			if (iSB.GenerationMode != ScriptGenerationMode.ScriptAll && RootManager.PLSettings.GetBoolean(PlOptionIdx.Schema_SkipFKConstraints) && ItemType == SQLObject.ForeignKey)
				return string.Empty;

			CNS2Constraint_UDB oConstraint = (CNS2Constraint_UDB)GetTarget(iSB.Direction);
			if (oConstraint == null)
				return string.Empty;
            // Runs before the ALTER text so that a required index exists ahead of the constraint
            // that uses it.
            ScriptCreateEnforcingIndex(iSB, oConstraint);
            string sSchemaName = oConstraint.FullID.SchemaName;
			ICNSVersion oServerVer_UDB_Update_Referenced_By_FK_Needs_CREATE_DROP = ActualTargetServerVersion(iSB);

            string comment;
            if (NeedToComment(out comment))
            {
                iSB.AppendLine(comment);
            } 

			iSB.AppendFormat(null, "ALTER {0} {1}.{2}\r\n  ADD ", (oConstraint.Parent == null ? "TABLE" : oConstraint.Parent.ItemType.ToKeyword()), Quote(oConstraint.Table.Owner), Quote(oConstraint.Table.Name));
			// The CONSTRAINT name clause is left out for empty or fake names. System-generated
			// names are left out unless synchronization with drops is enabled, in which case the
			// name is kept.
			if (!string.IsNullOrEmpty(oConstraint.ConstraintName) && !CNS2Node.IsFakeName(oConstraint.ConstraintName))
			{
				if (!CNS2Constraint.IsSystemConstraintName(oConstraint.ConstraintName) || RootManager.PLSettings.GetBoolean(PlOptionIdx.Schema_CreateSynchronizationWithDrops))
					iSB.AppendFormat(null, "CONSTRAINT {0} ", IsTargetUserDefined(iSB.Direction) ? oConstraint.ConstraintName : Quote(oConstraint.ConstraintName));
			}
            switch (oConstraint.ItemType)
            {
                case SQLObject.PrimaryKey:
                    iSB.Append("PRIMARY KEY\r\n");
                    break;
                case SQLObject.UniqueConstraint:
                    iSB.Append("UNIQUE\r\n");
                    break;
                case SQLObject.ForeignKey:
                    iSB.Append("FOREIGN KEY\r\n");
                    break;
                case SQLObject.CheckConstraint:
                    iSB.Append("CHECK\r\n");
                    break;
            }
            switch (oConstraint.ItemType)
            {
                case SQLObject.ForeignKey:
                case SQLObject.PrimaryKey:
                case SQLObject.UniqueConstraint:
                    ScriptKeyColumns(iSB, oConstraint);
                    break;
                case SQLObject.CheckConstraint:
                    iSB.AppendFormat(null, "    ({0})", oConstraint.CheckText);
                    break;
                default:
                    break;
            }
			// Writes the REFERENCES clause; it returns at once for every type except foreign keys.
			ScriptForeignColumns(iSB, sSchemaName);

			switch (oConstraint.ItemType)
			{
				case SQLObject.PrimaryKey:
				case SQLObject.UniqueConstraint:
					// Constraints on a nickname are always written as informational, with query
					// optimization enabled.
					if (oConstraint.Parent.ItemType == SQLObject.Nickname)
					{
						iSB.Append("\r\n    NOT ENFORCED");
						iSB.Append("\r\n    ENABLE QUERY OPTIMIZATION");
					}
					else if (RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0)
						iSB.Append(oConstraint.Enforced ? "\r\n    ENFORCED" : "\r\n    NOT ENFORCED");
					break;
				case SQLObject.ForeignKey:
				case SQLObject.CheckConstraint:
					if (oConstraint.Enforced)
						iSB.Append("\r\n    ENFORCED");
					else if (oServerVer_UDB_Update_Referenced_By_FK_Needs_CREATE_DROP.Major >= 10 && oConstraint.ItemType == SQLObject.ForeignKey)
						iSB.Append(string.Format("\r\n    NOT ENFORCED {0}", oConstraint.Trusted ? "TRUSTED" : "NOT TRUSTED"));
					else
						iSB.Append("\r\n    NOT ENFORCED");

					if (oConstraint.Optimized)
						iSB.Append("\r\n    ENABLE QUERY OPTIMIZATION");
					else
						iSB.Append("\r\n    DISABLE QUERY OPTIMIZATION");
					break;
				default:
					break;
			}
			iSB.Append(this.StatementDelimiter); iSB.Append(this.PrintComment(iSB));
            // When a body rewrite hook is set, the last built statement is replaced by the hook's
            // result and the builder is refilled. For example, with three entries the array holds
            // indexes 0 to 2, lastI is 2, and only entry 2 changes. A checkpoint follows each
            // appended piece so the statement boundaries are kept.
            if (ChangeBody != null)
            {
                var builtScript = new string[iSB.BuiltScriptList.Count];
                var originalStatement = iSB.BuiltScriptList[iSB.BuiltScriptList.Count - 1];
                var i = 0;
                foreach (var str in iSB.BuiltScriptList)
                {
                    builtScript[i] = str;
                    i++;
                }
                int lastI;
                lastI = i = i - 1;
                var newStatement = ChangeBody(originalStatement);
                // If the last statement is empty, the hook still runs but its result is discarded.
                if (!string.IsNullOrEmpty(originalStatement))
                {
                    builtScript[lastI] = newStatement;
                }
                iSB.InitBuilder();
                iSB.Rollback(0);
                foreach (var str in builtScript)
                {
                    iSB.Append(str);
                    iSB.Checkpoint();
                }
            }
			return iSB.BuiltScript;
		}

	    /// <summary>
	    /// In synchronization mode, scripts the creation of the index that enforces this constraint
	    /// when the builder lists that index among those excluded from their own create step.
	    /// Otherwise, on z/OS, it reports a missing enforcing index for primary and unique keys.
	    /// </summary>
	    private void ScriptCreateEnforcingIndex(IScriptBuilder iSB, CNS2Constraint oConstraint)
	    {
	        if (iSB.GenerationMode == ScriptGenerationMode.Synchronization)
	        {
                // The else branch below is reached when the index has no name or the exclusion
                // list is absent, not only when the id is missing from the list.
                if (!string.IsNullOrEmpty(oConstraint.Index.Name) && iSB.IsModifierPresent(ScriptModifier.ExcludeIndexIdsForScriptCreate))
                {
                    var skipIndexIds = (IList<NodeId>)iSB.GetModifier(ScriptModifier.ExcludeIndexIdsForScriptCreate);
                    var constraintIndex = oConstraint.GetIndexID();
                    if (skipIndexIds.Contains(constraintIndex))
                    {
                        var parent = (CNS2PairDatabase)GetParent(SQLObject.Database);
                        var index = parent.FindPair(constraintIndex);
                        // Force mode lets the index be scripted inside this constraint's output.
                        // The finally block restores the previous mode even if scripting throws.
                        iSB.SetNewBuildMode(ScriptBuildMode.Force);
                        try
                        {
                            index.ScriptCreate(iSB);
                        }
                        finally
                        {
                            iSB.RestoreOldBuildMode();
                        }
                    }
                }
                else
                {
                    if (oConstraint.ItemType == SQLObject.PrimaryKey || oConstraint.ItemType == SQLObject.UniqueConstraint)
                    {
                        if (oConstraint.DBType == DBInd.ZOS)
                            iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_EnforcingIndexNotFoundForConstraintZOS, oConstraint.Parent.NameQuoted, oConstraint.NameQuoted, oConstraint.ParentSchema.NameQuoted));
                    }
                }
            }
	    }

	    /// <summary>
	    /// z/OS form of the create script. The NoGenIndex modifier suppresses both index steps and,
	    /// for primary and unique keys, the ALTER header and delimiter, so only the constraint
	    /// clause is written.
	    /// </summary>
	    protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			if (iSB.GenerationMode != ScriptGenerationMode.ScriptAll && RootManager.PLSettings.GetBoolean(PlOptionIdx.Schema_SkipFKConstraints) && ItemType == SQLObject.ForeignKey)
				return string.Empty;

			CNS2Constraint_ZOS oConstraint = (CNS2Constraint_ZOS)GetTarget(iSB.Direction);
			if (oConstraint == null)
				return string.Empty;
            if (!iSB.IsModifierPresent(ScriptModifier.NoGenIndex))
            {
                ScriptCreateEnforcingIndex(iSB, oConstraint);
            }
            string sSchemaName;
            // For foreign keys with a system reference type, the table owner supplies the schema
            // used when the referenced table has no owner.
            if (oConstraint.ItemType == SQLObject.ForeignKey && oConstraint.ReferenceType == SchemaReferenceType.System)
            {
                sSchemaName = oConstraint.Table.Owner;
            }
            else
            {
                sSchemaName = oConstraint.FullID.SchemaName;
            }
            if (!iSB.IsModifierPresent(ScriptModifier.NoGenIndex))
            {
                // Emits the constraint's generated index, only for primary and unique keys that
                // have one, ahead of the ALTER.
                ScriptCreateIndex_ZOS(iSB);
            }
		    if (!iSB.IsModifierPresent(ScriptModifier.NoGenIndex) || (oConstraint.ItemType != SQLObject.PrimaryKey && oConstraint.ItemType != SQLObject.UniqueConstraint))
		    {
		        // The object keyword comes from the real parent id's type name in upper case, or
		        // TABLE when there is no parent.
		        iSB.AppendFormat(null, "ALTER {0} {1}.{2}\r\n  ADD ",
			    (oConstraint.Parent == null ? "TABLE" : oConstraint.RealFullID.Parent.Type.ToString().ToUpperInvariant()), Quote(oConstraint.Table.Owner), Quote(oConstraint.Table.Name));
			}
			// Unlike the LUW form, an empty name is not filtered here, and system names are kept
			// regardless of settings.
			if (!CNS2Node.IsFakeName(oConstraint.ConstraintName))
                iSB.AppendFormat(null, "CONSTRAINT {0} ", IsTargetUserDefined(iSB.Direction) ? oConstraint.ConstraintName : Quote(oConstraint.ConstraintName));
			switch (oConstraint.ItemType)
			{
				case SQLObject.PrimaryKey:
					iSB.Append("PRIMARY KEY\r\n");
					break;
				case SQLObject.UniqueConstraint:
					iSB.Append("UNIQUE\r\n");
					break;
				case SQLObject.ForeignKey:
					iSB.Append("FOREIGN KEY\r\n");
					break;
				case SQLObject.CheckConstraint:
					iSB.Append("CHECK\r\n");
					break;
			}
			switch (oConstraint.ItemType)
			{
				case SQLObject.ForeignKey:
				case SQLObject.PrimaryKey:
				case SQLObject.UniqueConstraint:
					ScriptKeyColumns(iSB, oConstraint);
					break;
				case SQLObject.CheckConstraint:
					iSB.Append(string.Format("    ({0})", oConstraint.CheckText));
					break;
				default:
					break;
			}
			ScriptForeignColumns(iSB, sSchemaName);

			// On z/OS only foreign keys get an enforcement clause; check, primary and unique
			// constraints get none.
			if (oConstraint.ItemType == SQLObject.ForeignKey)
			{
				if (oConstraint.Enforced)
					iSB.Append("\r\n    ENFORCED");
				else
					iSB.Append("\r\n    NOT ENFORCED");
			}
            if (!iSB.IsModifierPresent(ScriptModifier.NoGenIndex) || (oConstraint.ItemType != SQLObject.PrimaryKey && oConstraint.ItemType != SQLObject.UniqueConstraint))
            {
                iSB.Append(StatementDelimiter); iSB.Append(PrintComment(iSB));
            }
            // Same rewrite of the last statement as in the LUW create script.
            if (ChangeBody != null)
            {
                var builtScript = new string[iSB.BuiltScriptList.Count];
                var originalStatement = iSB.BuiltScriptList[iSB.BuiltScriptList.Count - 1];
                var i = 0;
                foreach (var str in iSB.BuiltScriptList)
                {
                    builtScript[i] = str;
                    i++;
                }
                int lastI;
                lastI = i = i - 1;
                var newStatement = ChangeBody(originalStatement);
                if (!string.IsNullOrEmpty(originalStatement))
                {
                    builtScript[lastI] = newStatement;
                }
                iSB.InitBuilder();
                iSB.Rollback(0);
                foreach (var str in builtScript)
                {
                    iSB.Append(str);
                    iSB.Checkpoint();
                }
            }
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Appends REFERENCES, ON DELETE and, on LUW, ON UPDATE for a foreign key on the target
		/// side. It does nothing for other constraint types or a missing target.
		/// </summary>
		private void ScriptForeignColumns(IScriptBuilder iSB, string sSchemaName)
		{
			CNS2Constraint oConstraint = GetTarget(iSB.Direction);
			if (oConstraint == null)
				return;
			if (oConstraint.ItemType != SQLObject.ForeignKey)
				return;

			StringBuilder sb = new StringBuilder();
			// With no referenced columns, a resource message takes the place of the column list
			// inside the parentheses.
			if (oConstraint.RefColumns.Count == 0)
				sb.Append(Properties.Resources.FKey_CannotFindRefIdx);
			else
				foreach (string sColumnName in oConstraint.RefColumns)
				{
					// In rename mode each column is mapped through the referenced table's renames,
					// so the script names the column as it will exist on the target.
					if (RootManager.ManageMode == ManageModeInd.Rename)
					{
						string sRealtColumnName = GetQuotedRenamedColumnName(oConstraint.RealRefTable, sColumnName, iSB.Direction);
						sb.Append(sRealtColumnName);
					}
					else
						sb.Append(Quote(sColumnName));
					sb.Append(", ");
				}
			// Removes the ", " left after the last column.
			CNSTextHelper.TrimEndCommas(sb);
			// A referenced table without an owner falls back to the caller's schema name. That
			// name is then normalized through a schema NodeId before quoting.
			string refOwner = oConstraint.RefTable.Owner ?? sSchemaName;
            var fullId = NodeId.Create(refOwner, SQLObject.Schema, null);
            refOwner = fullId.Name;
            iSB.Append(string.Format("\r\n  REFERENCES {0}.{1}\r\n    ({2})", Quote(refOwner), Quote(oConstraint.RefTable.Name), sb));
			// Action names come from the enum member name with underscores turned into spaces, so
			// a member named X_Y is written as X Y.
			iSB.Append(string.Format("\r\n    ON DELETE {0}", oConstraint.OnDelete.ToString().Replace('_',' ')));
			if (oConstraint is CNS2Constraint_UDB)
				iSB.Append(string.Format("\r\n    ON UPDATE {0}", ((CNS2Constraint_UDB)oConstraint).OnUpdate.ToString().Replace('_',' ')));
		}
        /// <summary>
        /// Writes the parenthesized key column list, mapping each column through renames on the
        /// constraint's own table.
        /// </summary>
        private void ScriptKeyColumns(IScriptBuilder iSB, CNS2Constraint oConstraint)
	    {
            var columns = oConstraint.KeyColumns.Select(c => GetQuotedRenamedColumnName(oConstraint.Table, c, iSB.Direction)).ToList();
            // For a period key without overlaps, the last two key columns are replaced by the
            // BUSINESS_TIME clause. For example, keys A, B, C become (A, BUSINESS_TIME WITHOUT
            // OVERLAPS) with A quoted. GetRange would throw if there were fewer than two key
            // columns.
            if (oConstraint.PeriodOverlapsNotAllowed)
            {
                columns = oConstraint.KeyColumns.GetRange(0, oConstraint.KeyColumns.Count-2).Select(c => GetQuotedRenamedColumnName(oConstraint.Table, c, iSB.Direction)).ToList();
                columns.Add("BUSINESS_TIME WITHOUT OVERLAPS");
            }
            iSB.AppendFormat(null, "    ({0})", string.Join(", ", columns.ToArray()));
	    }

	    /// <summary>
	    /// Scripts the generated index of a target-side primary or unique key. It wraps the index
	    /// in a temporary index pair parented to this constraint, computes its compare status, and
	    /// renders it with a fresh builder, whose text is appended here.
	    /// </summary>
	    internal void ScriptCreateIndex_ZOS(IScriptBuilder iSB)
		{
			CNS2Constraint_ZOS oConstraint = (CNS2Constraint_ZOS)GetTarget(iSB.Direction);
			if (oConstraint == null)
				return;
			if (oConstraint.GeneratedIndex == null)
				return;
			switch (oConstraint.ItemType)
			{
				case SQLObject.PrimaryKey:
				case SQLObject.UniqueConstraint:
					break;
				default:
					return;
			}
			CNS2PairIndex oIndexPair = (CNS2PairIndex)this.NewPairNode(typeof(CNS2PairIndex), oConstraint.GeneratedIndex, null);
			oIndexPair.Parent = this;
			oIndexPair.GetCompareStatus();

			iSB.Append(oIndexPair.ScriptCreate(new ScriptBuilder(false)));
		}

        /// <summary>
        /// Builds ALTER ... DROP for the source-side constraint, under the same skip rule for
        /// foreign keys as the create scripts.
        /// </summary>
        public override string ScriptDrop(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			if (iSB.GenerationMode != ScriptGenerationMode.ScriptAll && RootManager.PLSettings.GetBoolean(PlOptionIdx.Schema_SkipFKConstraints) && ItemType == SQLObject.ForeignKey)
				return string.Empty;

			CNS2Constraint oConstraint = GetSource(iSB.Direction);
			if (oConstraint == null)
				return string.Empty;
			iSB.Append(string.Format("ALTER {0} {1}.{2}\r\n  DROP ", (oConstraint.Parent != null ? oConstraint.Parent.ItemType.ToKeyword() : "TABLE"), Quote(oConstraint.Table.Owner), Quote(oConstraint.Table.Name)));
			switch (oConstraint.ItemType)
			{
				case SQLObject.PrimaryKey:
					// A primary key is dropped without a name, since a table has at most one; the
					// other types are dropped by quoted name.
					iSB.Append("PRIMARY KEY");
					break;
				case SQLObject.UniqueConstraint:
					iSB.Append("UNIQUE " + Quote(oConstraint.ConstraintName));
					break;
				case SQLObject.ForeignKey:
					iSB.Append("FOREIGN KEY " + Quote(oConstraint.ConstraintName));
					break;
				case SQLObject.CheckConstraint:
					iSB.Append("CHECK " + Quote(oConstraint.ConstraintName));
					break;
			}
			iSB.Append(StatementDelimiter);
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Returns nothing unless both sides exist.
		/// </summary>
		public override string ScriptAlter(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
            {
                return string.Empty;
            }
			// Differences that cannot be altered in place go through the base class, which leads
			// to the recreation script.
			if (RecreateNeedToAlter(iSB.Direction))
				return base.ScriptAlter(iSB);
			// The in-place alter exists only in the LUW form; other server types script nothing here.
			if (RootManager.DBType != DBInd.UDB)
				return string.Empty;
			return ScriptAlter_UDB(iSB);
		}

		/// <summary>
		/// Builds an in-place ALTER on LUW for changes to enforcement, trust or query optimization.
		/// The header is rolled back when no change clause follows it.
		/// </summary>
		private string ScriptAlter_UDB(IScriptBuilder iSB)
		{
			iSB.InitBuilder();
			if (iSB.GenerationMode != ScriptGenerationMode.ScriptAll && RootManager.PLSettings.GetBoolean(PlOptionIdx.Schema_SkipFKConstraints) && ItemType == SQLObject.ForeignKey)
				return string.Empty;

			CNS2Constraint_UDB oConstraint = (CNS2Constraint_UDB)GetTarget(iSB.Direction);
			CNS2Constraint_UDB oConstraintOldTo = (CNS2Constraint_UDB)GetSource(iSB.Direction);
			if (oConstraint == null)
				return string.Empty;

			ICNSVersion oServerVer_UDB_Update_Referenced_By_FK_Needs_CREATE_DROP = ActualTargetServerVersion(iSB);

			// The checkpoint marks where the header starts, so the header can be removed if
			// nothing follows it.
			int iCheckPoint = iSB.Checkpoint();
			iSB.AppendFormat(null, "ALTER {0} {1}.{2}\r\n  ALTER ", (oConstraint.Parent != null ? oConstraint.Parent.ItemType.ToKeyword() : "TABLE"), Quote(oConstraint.Table.Owner), Quote(oConstraint.Table.Name));
			if (!CNS2Node.IsFakeName(oConstraint.ConstraintName))
			{
				if (!CNS2Constraint.IsSystemConstraintName(oConstraint.ConstraintName) || RootManager.PLSettings.GetBoolean(PlOptionIdx.Schema_CreateSynchronizationWithDrops))
					iSB.AppendFormat(null, "{0} {1} ", oConstraint.ItemType == SQLObject.CheckConstraint ? "CHECK" : "FOREIGN KEY", IsTargetUserDefined(iSB.Direction) ? oConstraint.ConstraintName : Quote(oConstraint.ConstraintName));
			}
			// The list count after the header is the baseline used to detect whether any clause
			// was added.
			int iOldCount = iSB.BuiltScriptList.Count;
			// && binds tighter than ||, so this fires when enforcement differs, or when trust
			// differs on a foreign key with a target server of major version 10 or later.
			if (oConstraintOldTo.Enforced != oConstraint.Enforced ||
				oConstraintOldTo.Trusted != oConstraint.Trusted &&
				(oServerVer_UDB_Update_Referenced_By_FK_Needs_CREATE_DROP.Major >= 10 &&
				 oConstraint.ItemType == SQLObject.ForeignKey))
			{
				if (oServerVer_UDB_Update_Referenced_By_FK_Needs_CREATE_DROP.Major >= 10 &&
					oConstraint.ItemType == SQLObject.ForeignKey)
					iSB.AppendFormat("ENFORCED", oConstraint.Enforced ? "\r\n  ENFORCED" : string.Format("\r\n  NOT ENFORCED {0}", oConstraint.Trusted ? "TRUSTED" : "NOT TRUSTED"));
				else
					iSB.AppendFormat("ENFORCED", oConstraint.Enforced ? "\r\n  ENFORCED" : "\r\n  NOT ENFORCED");
			}
			if (oConstraintOldTo.Optimized != oConstraint.Optimized)
				iSB.AppendFormat("QUERY OPTIMIZATION", "\r\n  {0} QUERY OPTIMIZATION", oConstraint.Optimized ? "ENABLE" : "DISABLE");
			// If neither change clause was added, the header is removed. Otherwise the statement
			// is closed.
			if (iSB.BuiltScriptList.Count == iOldCount)
				iSB.Rollback(iCheckPoint);
			else
				iSB.Append(StatementDelimiter);
			// A comment change is scripted after the statement even when the ALTER itself was
			// rolled back.
			if (oConstraintOldTo.Comments != oConstraint.Comments)
				iSB.Append("COMMENTS", PrintComment(iSB));
			return iSB.BuiltScript;
		}

		/// <summary>
		/// Drops and re-creates a constraint whose pair compares as Different. In rename mode,
		/// foreign keys that point at a changed primary or unique key are dropped first and
		/// restored afterwards. The modifier and build mode set here are cleared in the finally
		/// block.
		/// </summary>
		protected override string ScriptAlterThroughRecreation(IScriptBuilder iSB)
		{
		    if (GetCompareStatus() != CompareStatus.Different)
		        return string.Empty;

            iSB.InitBuilder();
            iSB.SetModifier(ScriptModifier.ExcludeColumnsFromConstraint);
            iSB.SetNewBuildMode(ScriptBuildMode.Force);
            try
            {
                List<ICNSPair> referringIndexes = null;
                CNS2Constraint src = null;
                try
                {
                    // Dependent foreign keys are gathered only in rename mode, with no generation
                    // mode set and the GenDropsForRenamedTables modifier present, and only for
                    // primary or unique keys.
                    if (RootManager.ManageMode == ManageModeInd.Rename)
                    {
                        src = GetSource(iSB.Direction);
                        if (src != null && iSB.GenerationMode == ScriptGenerationMode.None && iSB.IsModifierPresent(ScriptModifier.GenDropsForRenamedTables))
                        {
                            if (src.ItemType == SQLObject.PrimaryKey || src.ItemType == SQLObject.UniqueConstraint)
                            {
                                // This checks for foreign keys on the source key's own table; the
                                // candidates themselves come from the parent pair's list of
                                // incoming foreign keys.
                                if (((CNS2NodeWithConstraints) src.Parent).Constraints.Where(c => c.ItemType == SQLObject.ForeignKey).Count() > 0)
                                {
                                    foreach (ICNSPair index in this.Parent.FKeysFrom)
                                    {
                                        CNS2Constraint dest = (CNS2Constraint)index.GetSource(iSB.Direction);
                                        if (dest != null)
                                        {
                                            // A foreign key counts as dependent only if its
                                            // referenced columns match this key's columns in count
                                            // and order.
                                            if (dest.RefColumns.Count == src.KeyColumns.Count)
                                            {
                                                bool sameColumns = true;
                                                for (int i = 0; i < dest.RefColumns.Count; i++)
                                                {
                                                    if (dest.RefColumns[i] != src.KeyColumns[i])
                                                    {
                                                        sameColumns = false;
                                                        break;
                                                    }
                                                }
                                                if (!sameColumns)
                                                    continue;

                                                if (referringIndexes == null)
                                                    referringIndexes = new List<ICNSPair>(3);
                                                referringIndexes.Add(index);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    referringIndexes = null;
                }

                if (referringIndexes != null)
                {
                    try
                    {
                        CNS2Constraint trg = GetTarget(iSB.Direction);
                        if (trg != null)
                        {
                            // equal becomes true when the source and target key columns differ in
                            // count or in any position; only then is the warning written.
                            bool equal = false;
                            if (src.KeyColumns.Count != trg.KeyColumns.Count)
                                equal = true;

                            for (int i = 0; i < src.KeyColumns.Count; i++)
                            {
                                if (src.KeyColumns[i] != trg.KeyColumns[i])
                                {
                                    equal = true;
                                    break;
                                }
                            }

                            if (equal)
                            {
                                StringBuilder sb = new StringBuilder();
                                // With one dependent key the text reads "-- Altering of key K
                                // affects the definition of", a new line, then "-- dependent
                                // constraint: ", followed by one "--    type name" line per key
                                // and a closing line asking for a manual check.
                                sb.AppendFormat("-- Altering of key {0} affects the definition of{2}-- dependent constraint{1}", src.ScriptFullName(), (referringIndexes.Count > 1 ? "s:{2}" : ": "), Environment.NewLine);
                                foreach (ICNSPair pair in referringIndexes)
                                {
                                    CNS2Node idx = (CNS2Node)pair.GetSource(iSB.Direction);
                                    sb.AppendFormat("{3}--    {0}{1} {2}{3}", referringIndexes.Count > 1 ? "    " : String.Empty, CNSSwitcher.Instance.GetTypeName(idx.ItemType), idx.ScriptFullName(), Environment.NewLine);
                                }
                                sb.AppendFormat("-- You should check {0} manually.{1}{1}", referringIndexes.Count > 1 ? "them" : "it", Environment.NewLine, Environment.NewLine);
                                iSB.Append(sb.ToString());
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (referringIndexes != null)
                {
                    try
                    {
                        foreach (ICNSPair index in referringIndexes)
                        {
                            // Dependent foreign keys are dropped before this key, because the key
                            // they reference cannot be dropped while they exist.
                            index.ScriptDrop(iSB);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                ScriptDrop(iSB);
                iSB.Checkpoint();

                // On servers other than LUW, a COMMIT separates the drop from the create, and a
                // message reports that the script contains it.
                if (RootManager.DBType != DBInd.UDB)
                {
                    iSB.Append("COMMIT" + StatementDelimiter);
                    iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForConstraintZOS);
                }

                ScriptCreate(iSB);
                iSB.Checkpoint();

                if (referringIndexes != null)
                {
                    try
                    {
                        foreach (ICNSPair index in referringIndexes)
                        {
                            // Restores the dependent foreign keys from their source definitions
                            // after the key has been re-created.
                            index.ScriptRestoreSource(iSB);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return iSB.BuiltScript;
            }
            finally
            {
                iSB.RestoreOldBuildMode();
                iSB.ClearModifier(ScriptModifier.ExcludeColumnsFromConstraint);
            }
		}

        /// <summary>
        /// Appends the constraint kind to the base name. For example, a primary key on the first
        /// side and a unique key on the second give "name ( primary key &lt;&gt; unique )", and one
        /// side alone gives "name ( foreign key )".
        /// </summary>
        public override string GetFriendlyName(bool bNoExtensions)
		{
			string sFriendlyName = base.GetFriendlyName(true);
			if (bNoExtensions)
				return sFriendlyName;
			string sReasonFirst = null, sReasonSecond = null;
			if (this.NodeFirst != null)
			{
				switch (NodeFirst.ItemType)
				{
					case SQLObject.CheckConstraint:
						sReasonFirst = "check";
						break;
					case SQLObject.PrimaryKey:
						sReasonFirst = "primary key";
						break;
					case SQLObject.UniqueConstraint:
						sReasonFirst = "unique";
						break;
					case SQLObject.ForeignKey:
						sReasonFirst = "foreign key";
						break;
					default:
						break;
				}
			}
			if (this.NodeSecond != null)
			{
				switch (NodeSecond.ItemType)
				{
					case SQLObject.CheckConstraint:
						sReasonSecond = "check";
						break;
					case SQLObject.PrimaryKey:
						sReasonSecond = "primary key";
						break;
					case SQLObject.UniqueConstraint:
						sReasonSecond = "unique";
						break;
					case SQLObject.ForeignKey:
						sReasonSecond = "foreign key";
						break;
					default:
						break;
				}
			}
			// The exclusive-or is true when exactly one side has a known kind; then that kind
			// alone is shown.
			if ((sReasonFirst != null) ^ (sReasonSecond != null))
				sFriendlyName += string.Format(" ( {0} )", (sReasonFirst ?? sReasonSecond));
			else if (sReasonFirst != null)
				if (sReasonFirst != sReasonSecond)
					sFriendlyName += string.Format(" ( {0} <> {1} )", sReasonFirst, sReasonSecond);
				else
					sFriendlyName += string.Format(" ( {0} )", sReasonFirst);
			return sFriendlyName;
		}
		public override ICNSItemsList GetItems()
		{
			return base.GetItems();
		}

		/// <summary>
		/// Uses the base type when it is specified. Otherwise it falls back to the first node's
		/// type, then the second node's.
		/// </summary>
		public override SQLObject ItemType
		{
			get
			{
				SQLObject itemType = base.ItemType;
				if (itemType == SQLObject.Unspecified && NodeFirst != null)
					itemType = NodeFirst.ItemType;
				if (itemType == SQLObject.Unspecified && NodeSecond != null)
					itemType = NodeSecond.ItemType;
				return itemType;
			}
		}

        /// <summary>
        /// Reloads the owning table's node from the server, copies its second side over its first,
        /// and then lets the table pair script the data check. The reload must happen before the
        /// copy, or stale data would be copied.
        /// </summary>
        public string ScriptCheckData()
        {
            var target = this.GetTarget(RootManager.Direction);
            var parentPair = (this.Parent as CNS2PairTable);
            if(parentPair != null)
            {
                CNS2Loader.FillNode(this.RootManager, false, new[] { target.Parent.FullID }, null);
                parentPair.NodeSecond.CopyTo(parentPair.NodeFirst);
                return parentPair.ScriptCheckData();
            }
            return string.Empty;
        }

        /// <summary>
        /// Data checks are needed only for a foreign key that will be both dropped and created and
        /// whose sides do not compare as the same.
        /// </summary>
        public bool NeedCheckData
        {
            get
            {
                return ItemType == SQLObject.ForeignKey && WillDropped && WillCreated &&
                    GetCompareStatus() != CompareStatus.Same;
            }
        }
	}
}
