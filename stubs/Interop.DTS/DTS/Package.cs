// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
using System.Runtime.InteropServices;

namespace DTS
{
    /// <summary>
    /// A DTS package. DTS is a Windows COM server that is not installed here: creating a package
    /// fails as it does on a machine without DTS (class not registered).
    /// </summary>
    public class Package
    {
        /// <summary>REGDB_E_CLASSNOTREG: the COM class of the package is not registered.</summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public Package()
        {
            throw new COMException("DTS Packages are not installed on this computer (class not registered).", ClassNotRegistered);
        }

        public bool AutoCommitTransaction { get; set; }
        public string Name { get; set; }
        public bool FailOnError { get; set; }
        public Connections Connections { get; private set; }
        public Tasks Tasks { get; private set; }
        public Steps Steps { get; private set; }

        public void SaveToSQLServer(string serverName, string serverUserName, string serverPassword, DTSSQLServerStorageFlags flags,
            string packageOwnerPassword, string packageOperatorPassword, string packageCategoryID, ref object pVarPersistStgOfHost, bool bReusePasswords)
        {
            throw new COMException("DTS Packages are not installed on this computer (class not registered).", ClassNotRegistered);
        }
    }
}
