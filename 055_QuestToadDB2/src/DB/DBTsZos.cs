using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Serialized as "Tablespace". XmlInclude allows TSPartition items in the untyped PartList.
    /// </summary>
    [XmlRoot(ElementName = "Tablespace")]
    [XmlInclude(typeof(TSPartition))]
    public sealed class DBTsZos : DBObject
    {
        public DBTsZos()
	        : base()
        {
            // Both constructors create an empty list so that PartList is never null after
            // construction.
            PartList = new ArrayList();
        }

        public DBTsZos(IConnection connection)
	        : base(connection)
        {
            PartList = new ArrayList();
        }

        /// <summary>Tablespace type</summary>
        public TablespaceType TSType { get; set; }

        /// <summary>Tablespace database</summary>
        public string DBName { get; set; }

        /// <summary>Tablespace Encoding Scheme</summary>
        public string EncodingScheme { get; set; }

        /// <summary>Tablespace Lock Size</summary>
        public string LockSize { get; set; }

        /// <summary>Tablespace Maximum Locks</summary>
        public string MaxLocks { get; set; }

        /// <summary>Table Space holds a Table with Maxium Rows limit</summary>
        public string MaxRows { get; set; }

        /// <summary>Tablespace Logging On or Off</summary>
        public bool LogLob { get; set; }

        /// <summary>Tablespace Define Datasets On or Off</summary>
        public bool DefineDS { get; set; }

        /// <summary>Tablespace Dataset Eligible</summary>
        public bool DSEligible { get; set; }

        /// <summary>Tablespace Buffer Pool</summary>
        public string BP { get; set; }

        /// <summary>Tablespace Segment Size</summary>
        public string Segsize { get; set; }

        /// <summary>Tablespace NPart Size</summary>
        public string Partsize { get; set; }

        /// <summary>Tablespace Ignore Storage Cluster</summary>
        public bool IgnoreCluster { get; set; }

        /// <summary>
        /// Holds partitions of Table Space create parameters.
        /// </summary>
        public ArrayList PartList { get; set; }
    }
}
