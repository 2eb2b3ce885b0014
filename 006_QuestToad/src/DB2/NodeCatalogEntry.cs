/*
 * Holds one node directory entry as plain string properties, with no parsing, validation or
 * defaults beyond null.
 */
namespace Quest.Toad.DB2 {
    public sealed class NodeCatalogEntry {
        #region Properties
        
        public string SecurityType {
            get;
            set;
        }
        
        public string RemoteInstance {
            get;
            set;
        }

        /// <summary>
        /// The port stays text here, so any numeric conversion or range check falls to whoever
        /// reads it.
        /// </summary>
        public string PortNumber {
            get;
            set;
        }

        /// <summary>
        /// This is free text, independent of the UdbOsType enum mapping used for configuration
        /// properties.
        /// </summary>
        public string OSType {
            get;
            set;
        }

        public string ServiceName {
            get;
            set;
        }

        public string HostName {
            get;
            set;
        }

        public string Protocol {
            get;
            set;
        }

        public string DirectoryEntryType {
            get;
            set;
        }

        public string Comment {
            get;
            set;
        }

        public string NodeName {
            get;
            set;
        }
        #endregion
    }
}
