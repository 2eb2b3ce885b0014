/*
 * Builds materialized view property sets by hand, with no connection, and checks the CREATE and
 * ALTER scripts the engines generate from them. A create script is driven by the current basic,
 * refresh and partition properties. An alter script compares the current refresh properties with a
 * clone kept as the original. The tests cover build and refresh clauses, a never-refresh view, a
 * changed start date, a trusted-constraint change, and a range-list partitioned view with named
 * subpartitions.
 */
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class MaterializedViewDdlTests
    {
        /// <summary>
        /// Minimal view for the create engine, with only basic and refresh properties set. The
        /// query ends in its own semicolon, and the expected scripts show it passed through without
        /// another being added.
        /// </summary>
        private static MaterializedViewProperties NewView()
        {
            var basic = new MaterializedViewBasicProperties(null, EnumActionType.Create)
            {
                SchemaName = "SCOTT",
                Name = "EMP_MV",
                Query = "select * from emp;",
            };
            return new MaterializedViewProperties
            {
                CurrentBasicProperties = basic,
                CurrentRefreshProperties = new MaterializedViewRefreshProperties((Quest.Toad.Trl.ITrl)null, EnumActionType.Create),
            };
        }

        [Fact]
        public void CreateScriptHasBuildRefreshAndQuery()
        {
            MaterializedViewProperties view = NewView();
            // The script writes these options in a fixed order whatever order they are set in:
            // build, refresh type, refresh mode, WITH clause, then query rewrite.
            view.CurrentBasicProperties.BuildMode = MaterializedViewBuildModeEnum.Immediate;
            view.CurrentBasicProperties.EnableQueryRewrite = true;
            view.CurrentRefreshProperties.RefreshType = MaterializedViewRefreshTypeEnum.Fast;
            view.CurrentRefreshProperties.RefreshMode = MaterializedViewRefreshModeEnum.OnDemand;
            view.CurrentRefreshProperties.WithType = MaterializedViewWithClauseEnum.PrimaryKey;

            string script = new MaterializedViewCreateEngine(view).GetScript();

            // The query follows a line holding only AS and a trailing space.
            Assert.Equal("CREATE MATERIALIZED VIEW SCOTT.EMP_MV\nBUILD IMMEDIATE\nREFRESH FAST\nON DEMAND\nWITH PRIMARY KEY\nENABLE QUERY REWRITE\nAS \nselect * from emp;", script);
        }

        [Fact]
        public void NeverRefreshWritesNoRefreshOptions()
        {
            MaterializedViewProperties view = NewView();
            // An on-commit mode is set as well, to show that NEVER REFRESH leaves the mode clause
            // out even when a mode is chosen.
            view.CurrentRefreshProperties.RefreshType = MaterializedViewRefreshTypeEnum.Never;
            view.CurrentRefreshProperties.RefreshMode = MaterializedViewRefreshModeEnum.OnCommit;

            string script = new MaterializedViewCreateEngine(view).GetScript();

            Assert.Contains("NEVER REFRESH\n", script);
            Assert.DoesNotContain("ON COMMIT", script);
        }

        /// <summary>A loaded view in the alter editor: its refresh settings as loaded (the editor's clone) and as edited.</summary>
        private static MaterializedViewProperties AlterView()
        {
            // The same basic object serves as both current and original, so the basic settings
            // cannot differ between them.
            var basic = new MaterializedViewBasicProperties(null, EnumActionType.Alter) { SchemaName = "SCOTT", Name = "EMP_MV" };
            var refresh = new MaterializedViewRefreshProperties((Quest.Toad.Trl.ITrl)null, EnumActionType.Alter)
            {
                RefreshType = MaterializedViewRefreshTypeEnum.Fast,
                StartWith = MaterializedViewRefreshStartWithEnum.StartWithDate,
                StartWithDate = new System.DateTime(2024, 1, 15),
            };
            // The original refresh settings are cloned here, before any test edits the current
            // ones; one shared object would make current and original always equal.
            return new MaterializedViewProperties
            {
                CurrentBasicProperties = basic,
                OriginalBasicProperties = basic,
                PhysicalProperties = new AttrPhysical(EnumPhysicalAttributeType.Standard, null, Quest.Toad.Db.ToadObjectType.MaterializedView, EnumActionType.Alter),
                OriginalRefreshProperties = (MaterializedViewRefreshProperties)refresh.Clone(),
                CurrentRefreshProperties = refresh,
            };
        }

        [Fact]
        public void AlterScriptHasNewStartDate()
        {
            MaterializedViewProperties view = AlterView();
            // Only the start date changes, yet the script still repeats the unchanged REFRESH FAST
            // line before the START WITH clause.
            view.CurrentRefreshProperties.StartWithDate = new System.DateTime(2024, 2, 15);

            string script = new MaterializedViewAlterEngine(view).GetScript();

            // The date is written day-month-year with zero-padded day and month; CRLF is turned
            // into LF so the comparison holds for either newline style.
            Assert.Equal("ALTER MATERIALIZED VIEW SCOTT.EMP_MV\nREFRESH FAST\nSTART WITH TO_DATE('15-02-2024', 'dd-mm-yyyy');", script.Replace("\r\n", "\n"));
        }

        [Fact]
        public void AlterScriptHasTrustedConstraintChange()
        {
            MaterializedViewProperties view = AlterView();
            // Turning trusted constraint on again brings the REFRESH FAST line with it, followed
            // by the USING clause.
            view.CurrentRefreshProperties.TrustedConstraint = true;

            string script = new MaterializedViewAlterEngine(view).GetScript();

            Assert.Equal("ALTER MATERIALIZED VIEW SCOTT.EMP_MV\nREFRESH FAST\nUSING TRUSTED CONSTRAINT;", script.Replace("\r\n", "\n"));
        }
        [Fact]
        public void CreateScriptSeparatesPartitionsWithNamedSubpartitions()
        {
            MaterializedViewProperties view = NewView();
            // The name callback gives the view's name, which partition names are built from as
            // name_part_ plus a one-based counter, as the expected script shows.
            var partitions = new AttrPartitionParentObject(EnumActionType.Alter, Quest.Toad.Db.ToadObjectType.MaterializedView, () => "EMP_MV", null, null);
            view.CurrentPartitionsProperties = partitions;
            // Range partitions on one column, each split by list on another; the template's
            // subpartition type is set as well as each partition's own.
            partitions.AttrPartition.PartitionsType = EnumPartitionType.Range;
            partitions.AttrPartition.PartitionColumns = "HIREDATE";
            partitions.AttrPartition.SubpartitionColumns = "DEPTNO";
            partitions.AttrSubPartitionTemplate.SubPartitionsType = EnumSubPartitionType.List;
            foreach (string bound in new[] { "1000", "MAXVALUE" })
            {
                // The loop's bounds make the first partition bounded by a value and the last by
                // MAXVALUE.
                var partition = new AttrPartitionRecord(partitions) { UpperBound = bound };
                partition.PartitionSubPart.SubPartitionsType = EnumSubPartitionType.List;
                // PartitionName is read just after the record is constructed and before it is
                // added to the list, and the expected names show it already holds its generated
                // name then.
                var sub = new AttrPartitionSubPartRecord(partition) { SubpartitionName = partition.PartitionName + "_SP1", ValueList = "10" };
                partition.PartitionSubPart.AddRecord(sub);
                partitions.AttrPartition.PartitionsList.Add(partition);
            }

            // CRLF is turned into LF so the comparison holds on either newline style.
            string script = new MaterializedViewCreateEngine(view).GetScript().Replace("\r\n", "\n");

            // Each partition but the last is followed by a comma after the closing bracket of its
            // subpartition list, and every partition carries NOLOGGING and NOCOMPRESS lines though
            // the test sets no physical attributes.
            Assert.Equal("CREATE MATERIALIZED VIEW SCOTT.EMP_MV\nPARTITION BY RANGE (HIREDATE)\nSUBPARTITION BY LIST (DEPTNO)\n(\nPARTITION EMP_MV_part_1 VALUES LESS THAN ( 1000 ) \nNOLOGGING\nNOCOMPRESS\n(SUBPARTITION EMP_MV_part_1_SP1 VALUES ( 10 )\n),\n"
                + "PARTITION EMP_MV_part_2 VALUES LESS THAN ( MAXVALUE ) \nNOLOGGING\nNOCOMPRESS\n(SUBPARTITION EMP_MV_part_2_SP1 VALUES ( 10 )\n)\n)\nAS \nselect * from emp;", script);
        }
    }
}
