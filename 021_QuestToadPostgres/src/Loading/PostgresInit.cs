/*
 * Registers one data-priority initialization step that runs InitSql.Init, which registers the
 * provider's SQL text.
 */
using Quest.Toad.Loading;
using Quest.Toad.Postgres.SQLs;

namespace Quest.Toad.Postgres.Loading
{
    internal sealed class PostgresInit : IAssemblyInit
    {
        #region Implementation of IAssemblyInit

        public InitSteps GetInitializationSteps
        {
            get { return new InitSteps(new IInitStep[] { new InitStep(InitPriority.Data, InitSql.Init) }); }
        }

        #endregion
    }
}
