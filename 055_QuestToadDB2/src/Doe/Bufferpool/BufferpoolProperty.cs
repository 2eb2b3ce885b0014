/*
 * Describes a DB2 bufferpool for the property grid and for XML serialization. The connection
 * constructor seeds defaults that depend on the server version and loads partition group names.
 * The properties hold the size, block, page-size, storage and partition settings, and each Check
 * method returns false and passes a message back through its ref string when a rule fails.
 * PropertyFilter hides Storage or Automatic according to the major version. ForceReadOnly locks
 * fields from flags and current values, and Clone copies the object through the private
 * constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Gui;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.DBPartitionGroups;
using Quest.Toad.Exceptions;
using Quest.Toad.DB2.DB;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Doe.Bufferpool {
    /// <summary>
    /// Buffer pool properties
    /// </summary>
    [XmlRoot(ElementName="BufferPool")]
    public sealed class BufferpoolProperty : BaseObjectProperties, ICloneable {
        private string name;
        private int size;
        /// <summary>
        /// A value of 0 means no block area, and assigning 0 through NumberBlockPages also clears
        /// blockSize.
        /// </summary>
        private int numBlockPages;
        private int blockSize;
        private BufferpoolPageSize pageSize;
        private BufferpoolExtendedStorage extendedStorage;
        private bool automatic;
        private string comment;
        private PartitionControl bpParts;
        /// <summary>
        /// Only DisablePageSize and DisablePartitions set these flags, and nothing in the class
        /// clears them again.
        /// </summary>
        private bool pageSizeReadOnly;
        private bool partitionsReadOnly;
        private CreateType createType = CreateType.IMMEDIATE;
        
        public enum CreateType {
            [GlobalizedName("")]
            NONE,
            [GlobalizedName("IMMEDIATE")]
            IMMEDIATE,
            [GlobalizedName("DEFERRED")]
            DEFERRED
        }

        /// <summary>
        /// On major version 9 or later it starts at 1000 pages with Automatic on; older versions
        /// keep size 0 and Automatic off. It then adds the first column of each row of the
        /// partition-group query to the partition list.
        /// </summary>
        public BufferpoolProperty(IConnection connection) {
            Connection = connection;
            if (connection.Version.Major > 8)
            {
                size = 1000;
                automatic = true;
            }
                
            DBPartitionGroupListTrl bufferPoolTrl = new DBPartitionGroupListTrl(Connection.TypeTrl.Location + "DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER", Connection);

            bpParts = new PartitionControl();
            foreach (FastRow row in bufferPoolTrl.FastTable) {
                if (connection.Version.Major < 9) {
                    bpParts.Add(row[0].ToString());
                }
                else {
                    bpParts.Add(row[0].ToString());
                }
            }
        }
        
        /// <summary>
        /// For xml serialization
        /// </summary>
        public BufferpoolProperty() {
            
        }
        
        /// <summary>
        /// Used by Clone. The SortedList is shared with the source, not copied. Partitions and
        /// Automatic go through their setters, which only assign.
        /// </summary>
        private BufferpoolProperty(IConnection connection, string name, CreateType createType, int size, int numBlockPages, int blockSize, BufferpoolPageSize pageSize, BufferpoolExtendedStorage extendedStorage, string comment, bool automatic, PartitionControl partitions, SortedList<int, int> partnumexceptionlist) {
            Connection = connection;
            this.name = name;
            this.createType = createType;
            this.size = size;
            this.numBlockPages = numBlockPages;
            this.blockSize = blockSize;
            this.pageSize = pageSize;
            this.extendedStorage = extendedStorage;
            this.comment = comment;
            this.Partitions = partitions;
            this.Automatic = automatic;
            this.PartNumExceptionList = partnumexceptionlist;
        }

        [Browsable(false)]
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        [Browsable(false)]
        public int NumBlockPagesInt {
            get {
                return numBlockPages;
            }
        }

        [Browsable(false)]
        public int BlockSizeInt {
            get {
                return blockSize;
            }
        }

        /// <summary>
        /// Converts the page-size enum to bytes, for example EightK gives 8192. Any other value
        /// returns 0.
        /// </summary>
        [Browsable(false)]
        public int PageSizeInt {
            get {
                int ret = 0;
                switch (pageSize) {
                    case BufferpoolPageSize.FourK: ret = 4096;
                        break;
                    
                    case BufferpoolPageSize.EightK: ret = 8192;
                        break;
                    
                    case BufferpoolPageSize.SixteenK: ret = 16384;
                        break;
                    
                    case BufferpoolPageSize.ThirtyTwoK: ret = 32768;
                        break;
                    
                };

                return ret;
            }
        }

        #region Properties

        /// <summary>
        /// Supports partition exceptions with non-contiguous partition keys
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public SortedList<int,int> PartNumExceptionList { get; set; }
    
        [GlobalizedName("Execution Mode")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        public CreateType CreateImmediate {
            get {
                return createType;
            }
            set {
                createType = value;
            }
        }

        /// <summary>
        /// With a connection of version 9 or later and Automatic off, the setter rejects values
        /// below 2 other than -1. For example, 1 throws, while -1 and 2 pass. Without a connection,
        /// or on version 8, this setter accepts anything and CheckSize applies the rule later. It
        /// reads Automatic at the moment of assignment, so setting Automatic first changes the
        /// outcome.
        /// </summary>
        [GlobalizedName("Size (Number of Pages)")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        public int Size {
            get {
                return this.size;
            }
            set {
                if (Connection != null && Connection.Version.Major > 8 && !Automatic) {
                    if (value < 2 && value != -1)
                        throw new InformationException(SystemIcons.Error, GlobalString.ValidValueWhenNotAutomatic);
                }

                this.size = value;
            }
        }

        /// <summary>
        /// Exposed as a string and parsed by GetInt, so empty text gives 0. Zero also resets
        /// blockSize, which makes CheckBlockSize pass and makes BlockSize read-only.
        /// </summary>
        [GlobalizedName("Number of Block Pages")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public string NumberBlockPages {
            get {
                 return this.numBlockPages.ToString();
            }
            set {
                this.numBlockPages = GetInt(value);
               
                if (this.numBlockPages == 0) {
                    this.blockSize = 0;
                }
            }
		}
		
        /// <summary>
        /// A block size of 0 is shown as empty text rather than "0".
        /// </summary>
        [GlobalizedName("Block Size (Number of Pages)")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        public string BlockSize {
            get {
                string size = string.Empty;
                if (this.blockSize != 0) {
                    size = this.blockSize.ToString();
                }
                return size;
            }
            set {
                this.blockSize = GetInt(value);
            }
        }

        [GlobalizedName("Page Size")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        public BufferpoolPageSize PageSize {
            get {
                return pageSize;
            }
            set {
                this.pageSize = value;
            }
        }

        [GlobalizedName("Storage")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(6)]
        public BufferpoolExtendedStorage Storage {
            get {
                return extendedStorage;
            }
            set {
                extendedStorage = value;
            }
        }

        [GlobalizedName("Automatic")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public bool Automatic {
            get {
                return automatic;
            }
            set {
                automatic = value;
            }
        }

        [GlobalizedDescription("Partition Groups on which to define this Bufferpool.")]
        [GlobalizedName("Partition Groups")]
        [GlobalizedCategory(" General")]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [PropertyEditorType(typeof(SelectPartitionsControl))]
        [PropertyChange(true)]
        [PropertyOrder(9)]
        public PartitionControl Partitions {
            get {
                return bpParts;
            }
            set {
                bpParts = value;
            }
        }
		#endregion
		
        /// <summary>
        /// When Automatic is off, block pages must lie between 0 and 98% of size. For example, size
        /// 1000 allows up to 980 and rejects 981. When Automatic is on, the method always succeeds.
        /// </summary>
        public bool CheckNumBlockPages(ref string error) {
            bool success = true;
            if (!automatic) {
                if (this.numBlockPages < 0 || this.numBlockPages > 0.98 * this.size) {
                    error = GlobalString.TheNumberOfPagesMustNotBeGreater98Percent;
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Needs a non-null Connection, unlike the Size setter. On version 9 or later, sizes below
        /// 2 other than -1 fail only when Automatic is off. On version 8 or earlier the same limit
        /// applies whatever Automatic is, with a different message. Every other case returns true.
        /// </summary>
        public bool CheckSize(ref string error) {
            bool success = (this.size > 0);
            if (Connection.Version.Major > 8) {
                if (!Automatic && size < 2 && size != -1) {
                        error = GlobalString.ValidValueWhenNotAutomatic;
                        return false;
                }
            }
            else if (size < 2 && size != -1) {
                error = GlobalString.ValidValueWhenNotAutomaticV8;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes when there are no block pages, or when the block size is between 2 and 256
        /// inclusive. For example, 32 block pages with block size 1 fail, while 0 block pages pass
        /// with any block size.
        /// </summary>
        public bool CheckBlockSize(ref string error) {
            bool success = (numBlockPages == 0 || (blockSize >= 2 && blockSize <= 256));
            if (!success) {
                error = GlobalString.TheBlockSizeMustBeValueBetween2And256;
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Null or empty text gives 0. Negative numbers, unparsable text and overflow all end in
        /// the catch, which throws the block-size message for both fields that use this method.
        /// </summary>
        public static int GetInt(string value) {
            if (value == null || value == string.Empty)
                return 0;

            try {
                int ret = int.Parse(value);
                if (ret < 0)
                    throw new Exception("dummy");

                return ret;
            }
            catch {
                throw new InformationException(SystemIcons.Error, GlobalString.TheBlockSizeMustBeValueBetween2And256);
            }
        }

        #region Filtering/Readonly code
        
        /// <summary>
        /// The version comes from the connection's major number. Without a connection it is the
        /// first character of DatabaseVersion parsed as an integer, and with neither it stays 0.
        /// Storage shows only for version 8 or lower and Automatic only for 9 or higher, so version
        /// 0 shows Storage and hides Automatic. Every other property is kept.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property) {
            bool ret = true;
            int version = 0;
            // DatabaseVersion is no longer being defined during the ALTER and COMMENT operations.
            if (Connection != null) {
                version = Connection.Version.Major;
            }
            else if (DatabaseVersion != null) {
                version = int.Parse(DatabaseVersion.Substring(0,1));
            }
            switch (property.Name) {
                
                case "Storage":
                    if (version <= 8)
                        break;

                    ret = false;
                    break;
                
                case "Automatic":
                    if (version >= 9)
                        break;

                    ret = false;
                    break;
                
                default:
                    break;
            }
            return ret;
        }
		
        /// <summary>
        /// PageSize and Partitions follow the disable flags, and BlockSize is locked while block
        /// pages are 0. Size is locked only on version 9 or later with Automatic on. Every other
        /// case returns false.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor prop) {
            if (prop.Name == "PageSize") {
                return pageSizeReadOnly;
            }

            if (prop.Name == "Partitions") {
                return partitionsReadOnly;
            }

            if (prop.Name == "BlockSize") {
                return numBlockPages == 0;
            }

            return (Connection != null && Connection.Version.Major > 8 && prop.Name == "Size" && Automatic);
        }

        public void DisablePageSize() {
            pageSizeReadOnly = true;
        }

        public void DisablePartitions() {
            partitionsReadOnly = true;
        }
#endregion

        /// <summary>
        /// Copies every setting, including name and comment, but not the two read-only flags, so a
        /// clone starts with PageSize and Partitions editable.
        /// </summary>
        public object Clone() {
            return new BufferpoolProperty(Connection, name, createType, size, numBlockPages, blockSize, pageSize,
            extendedStorage, comment, automatic, Partitions, PartNumExceptionList);
        }
    }
}
