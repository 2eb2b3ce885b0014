using System;
using Quest.Toad.Loading;
using Quest.Toad.SqlServer.Trl;
using Quest.Toad.SqlServer.Trl.Availability;
using Quest.Toad.SqlServer.Trl.Logins;
using Quest.Toad.SqlServer.Trl.Udfs;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// Start of the SQL Server plug-in: its exception wrapper first, then the TRL scheme and the
    /// queries of its nodes (each node class registers its SQL per server version in Init).
    /// </summary>
    internal sealed class SqlServerInit : IAssemblyInit
    {
        public InitSteps GetInitializationSteps
        {
            get
            {
                return new InitSteps(new IInitStep[]
                {
                    new InitStep(InitPriority.High, new Action(SqlServerExceptionWrapper.Init)),
                    new InitStep(InitPriority.Low, new Action(RegisterScheme)),
                    new InitStep(InitPriority.Low, new Action(InitSql))
                });
            }
        }

        private static void RegisterScheme()
        {
            TrlScheme.RegisterSchemeHandler(SqlServerProvider.SchemeName, new SqlServerScheme());
        }

        private static void InitSql()
        {
            LoginListTrl.Init();
            LoginPropertiesTrl.Init();
            LoginServerRolesTrl.Init();
            UdfListTrl.Init();
            UdfExtendedPropertiesTrl.Init();
            UdfGrantsTrl.Init();
            PrincipalGrantsTrl.Init();
            ObjectPermissionsTrl.Init();
            ObjDependencyTrl.Init();
            AvailabilityGroupListTrl.Init();
            AvailabilityReplicaListTrl.Init();
            AvailabilityDatabaseListTrl.Init();
        }
    }
}
