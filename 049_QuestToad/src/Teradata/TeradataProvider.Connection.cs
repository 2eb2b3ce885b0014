using System;
using System.Reflection;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata
{
    public partial class TeradataProvider
    {
        /// <summary>
        /// The connection class lives in the Teradata browser plug-in, which registers it as the
        /// facility "Database:Teradata/Connection:Teradata"; it takes (TeradataProvider, TeradataConnectMediator).
        /// </summary>
        protected override Connection CreateProviderConnection(ConnectMediator mediator)
        {
            Facility f = FacilityFactory.GetFacility("Database:Teradata/Connection:Teradata");
            if (f == null)
                throw new InvalidOperationException("The Teradata browser plug-in is not loaded.");
            ConstructorInfo ci = f.ImplementationType.GetConstructor(new Type[] { GetType(), ConnectMediatorType });
            return (Connection)ci.Invoke(new object[] { this, mediator });
        }
    }
}
