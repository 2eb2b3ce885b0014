using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
    /// <summary>The z/OS package editor (BIND / REBIND PACKAGE).</summary>
    public class PackageZOSEditorForm : DB2BaseDoeForm
    {
        /// <summary>How the connection types on the connections page are offered.</summary>
        public enum EnableButtonIndex
        {
            EnableAll,
            EnableSelected,
            DisableSelected
        }

        /// <summary>Whether the connections page is shown (it is not for DEPLOY).</summary>
        public bool ShowConnectionsPage { get; set; } = true;

        public EnableButtonIndex ConnectionEnable { get; private set; }

        /// <summary>The name of the package the editor binds (the object it works on).</summary>
        public string PackageName
        {
            get { return DatabaseObject; }
            set { DatabaseObject = value; }
        }

        public void SetConnEnable(EnableButtonIndex index)
        {
            ConnectionEnable = index;
        }

        /// <summary>The connection type of a catalog environment.</summary>
        public ConnectionTypeEnum SetSelectedConnection(DB2ZOSEnvironment.EnvironmentInd environment)
        {
            return ToConnectionType(environment);
        }

        internal static ConnectionTypeEnum ToConnectionType(DB2ZOSEnvironment.EnvironmentInd environment)
        {
            switch (environment)
            {
                case DB2ZOSEnvironment.EnvironmentInd.BATCH: return ConnectionTypeEnum.Batch;
                case DB2ZOSEnvironment.EnvironmentInd.CICS: return ConnectionTypeEnum.CICS;
                case DB2ZOSEnvironment.EnvironmentInd.DB2CALL: return ConnectionTypeEnum.DB2Call;
                case DB2ZOSEnvironment.EnvironmentInd.DLIBATCH: return ConnectionTypeEnum.DLIBatch;
                case DB2ZOSEnvironment.EnvironmentInd.IMSBMP: return ConnectionTypeEnum.IMSBMP;
                case DB2ZOSEnvironment.EnvironmentInd.IMSMPP: return ConnectionTypeEnum.IMSMPP;
                case DB2ZOSEnvironment.EnvironmentInd.RRSAF: return ConnectionTypeEnum.RRSAF;
                case DB2ZOSEnvironment.EnvironmentInd.IMS: return ConnectionTypeEnum.IMS;
                case DB2ZOSEnvironment.EnvironmentInd.REMOTE: return ConnectionTypeEnum.Remote;
                default: return ConnectionTypeEnum.Unknown;
            }
        }
    }
}
