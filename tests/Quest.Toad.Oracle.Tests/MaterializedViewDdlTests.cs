using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class MaterializedViewDdlTests
    {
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
            view.CurrentBasicProperties.BuildMode = MaterializedViewBuildModeEnum.Immediate;
            view.CurrentBasicProperties.EnableQueryRewrite = true;
            view.CurrentRefreshProperties.RefreshType = MaterializedViewRefreshTypeEnum.Fast;
            view.CurrentRefreshProperties.RefreshMode = MaterializedViewRefreshModeEnum.OnDemand;
            view.CurrentRefreshProperties.WithType = MaterializedViewWithClauseEnum.PrimaryKey;

            string script = new MaterializedViewCreateEngine(view).GetScript();

            Assert.Equal("CREATE MATERIALIZED VIEW SCOTT.EMP_MV\nBUILD IMMEDIATE\nREFRESH FAST\nON DEMAND\nWITH PRIMARY KEY\nENABLE QUERY REWRITE\nAS \nselect * from emp;", script);
        }

        [Fact]
        public void NeverRefreshWritesNoRefreshOptions()
        {
            MaterializedViewProperties view = NewView();
            view.CurrentRefreshProperties.RefreshType = MaterializedViewRefreshTypeEnum.Never;
            view.CurrentRefreshProperties.RefreshMode = MaterializedViewRefreshModeEnum.OnCommit;

            string script = new MaterializedViewCreateEngine(view).GetScript();

            Assert.Contains("NEVER REFRESH\n", script);
            Assert.DoesNotContain("ON COMMIT", script);
        }
    }
}
