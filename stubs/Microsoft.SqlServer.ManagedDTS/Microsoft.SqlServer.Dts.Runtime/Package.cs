// Stand-in for the SSIS runtime (not served; installed with SQL Server Integration Services on Windows): only the members the parts call.
using System;

namespace Microsoft.SqlServer.Dts.Runtime
{
    /// <summary>An SSIS package. Integration Services is not installed here: creating a package fails as it does without SSIS.</summary>
    public class Package
    {
        public Package()
        {
            throw new TypeInitializationException("Microsoft.SqlServer.Dts.Runtime.Package",
                new DllNotFoundException("SQL Server Integration Services is not installed on this computer."));
        }
    }
}
