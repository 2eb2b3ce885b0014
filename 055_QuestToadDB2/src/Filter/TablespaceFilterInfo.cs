/*
 * Describes a filter over DB2 tablespace catalog rows. Each public property ties a sub-filter or a
 * flags enum to a catalog column through SqlFilterColumn, and carries a display name and category
 * through the Globalized attributes. String and number criteria live in readonly sub-filter
 * objects that callers change in place, while each flags enum is replaced whole through its
 * setter. The copy constructor and Equals both walk the same nineteen fields, so a new field has
 * to be added to both. Serialization is handed to ModuleSettings in both directions.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    [Serializable]
    public sealed class TablespaceFilterInfo : DB2SqlFilterInfo
    {
        #region concrete schema fields

        /// <summary>
        /// The second SqlFilterColumn argument is the LOWER() form of the column, the same
        /// plain-or-lowercased pairing GetColumnName returns. String properties give both forms,
        /// while number and enum properties give only the plain column.
        /// </summary>
        [GlobalizedName("Creator"), SqlFilterColumn("CREATOR", "LOWER(CREATOR)"),
         GlobalizedCategory("Addidtional Fields")]
        public StringFilterInfo Creator
        {
            // Only returns the readonly instance: callers set criteria on the returned object, and
            // the property never swaps it for another.
            get { return creator; }
        }

        [GlobalizedName("Created By"), SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)"),
         GlobalizedCategory("Addidtional Fields")]
        public StringFilterInfo CreatedBy
        {
            get { return createdBy; }
        }

        [GlobalizedName("Database"), SqlFilterColumn("DBNAME", "LOWER(DBNAME)"),
         GlobalizedCategory("Addidtional Fields")]
        public StringFilterInfo Dbname
        {
            get { return dbname; }
        }

        [GlobalizedName("Bufferpool"), SqlFilterColumn("BPOOL", "LOWER(BPOOL)"),
         GlobalizedCategory("Addidtional Fields")]
        public StringFilterInfo Bpool
        {
            get { return bpool; }
        }

        /// <summary>
        /// Number criteria have no case to fold, so only the plain PARTITIONS column is named.
        /// </summary>
        [GlobalizedName("Partitions"), SqlFilterColumn("PARTITIONS"), GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Partitions
        {
            get { return partitions; }
        }

        [GlobalizedName("Lock Size"), SqlFilterColumn("LOCKRULE"), GlobalizedCategory("Addidtional Fields")]
        public LockruleEnum Lockrule
        {
            get { return lockrule; }
            // The setter replaces the whole flag set. The backing field starts at 0, which is Any.
            set { lockrule = value; }
        }

        [GlobalizedName("Status"), SqlFilterColumn("STATUS"), GlobalizedCategory("Addidtional Fields")]
        public StatusEnum Status
        {
            get { return status; }
            set { status = value; }
        }

        [GlobalizedName("Implicit"), SqlFilterColumn("IMPLICIT"), GlobalizedCategory("Addidtional Fields")]
        public ImplicitEnum ImplicitTs
        {
            get { return implicitTs; }
            set { implicitTs = value; }
        }

        [GlobalizedName("Number of tables"), SqlFilterColumn("NTABLES"), GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Ntables
        {
            get { return ntables; }
        }

        [GlobalizedName("Close Rule"), SqlFilterColumn("CLOSERULE"), GlobalizedCategory("Addidtional Fields")]
        public CloseruleEnum Closerule
        {
            get { return closerule; }
            set { closerule = value; }
        }

        [GlobalizedName("Space"), SqlFilterColumn("SPACE"), GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Space
        {
            get { return space; }
        }

        [GlobalizedName("Segment size"), SqlFilterColumn("SEGSIZE"), GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Segsize
        {
            get { return segsize; }
        }

        [GlobalizedName("Max number of locks before escalating "), SqlFilterColumn("LOCKMAX"),
         GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Lockmax
        {
            get { return lockmax; }
        }

        [GlobalizedName("Type"), SqlFilterColumn("TYPE"), GlobalizedCategory("Addidtional Fields")]
        public TypeEnum Type
        {
            get { return type; }
            set { type = value; }
        }

        [GlobalizedName("Encoding Scheme"), SqlFilterColumn("ENCODING_SCHEME"),
         GlobalizedCategory("Addidtional Fields")]
        public EncodingSchemeEnum EncodingScheme
        {
            get { return encodingScheme; }
            set { encodingScheme = value; }
        }

        [GlobalizedName("Default SBCS CCSID "), SqlFilterColumn("SBCS_CCSID"),
         GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo SbcsCcsid
        {
            get { return sbcsCcsid; }
        }

        [GlobalizedName("Max rows on data page"), SqlFilterColumn("MAXROWS"),
         GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Maxrows
        {
            get { return maxrows; }
        }

        [GlobalizedName("Log Changes"), SqlFilterColumn("LOG"), GlobalizedCategory("Addidtional Fields")]
        public LogEnum Log
        {
            get { return log; }
            set { log = value; }
        }

        [GlobalizedName("Max data set size (KB)"), SqlFilterColumn("DSSIZE"),
         GlobalizedCategory("Addidtional Fields")]
        public NumberFilterInfo Dssize
        {
            get { return dssize; }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Each flag is a distinct power of two, so flags can be combined, and SqlLiteral gives the
        /// quoted catalog code for that flag. Any is zero and has no literal. For example, No | Yes
        /// is 0x01 | 0x02 = 0x03, carrying both 'N' and 'Y'.
        /// </summary>
        [Serializable, Flags]
        public enum CloseruleEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("No"), SqlLiteral("'N'")] No = 0x01,
            [GlobalizedName("Yes"), SqlLiteral("'Y'")] Yes = 0x02,
        }

        [Serializable, Flags]
        public enum EncodingSchemeEnum
        {
            [GlobalizedName("Any")] Any = 0,
            /// <summary>
            /// None maps to a single-space literal, the same literal TypeEnum.None uses.
            /// </summary>
            [GlobalizedName("None (Temp or Work file)"), SqlLiteral("' '")] None = 0x01,
            [GlobalizedName("ASCII"), SqlLiteral("'A'")] ASCII = 0x02,
            [GlobalizedName("EBCDIC"), SqlLiteral("'E'")] EBCDIC = 0x04,
            [GlobalizedName("UNICODE"), SqlLiteral("'U'")] UNICODE = 0x08,
        }

        [Serializable, Flags]
        public enum ImplicitEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("No"), SqlLiteral("'N'")] No = 0x01,
            [GlobalizedName("Yes"), SqlLiteral("'Y'")] Yes = 0x02,
        }

        /// <summary>
        /// Six single-bit flags run from 0x01 to 0x20. For example, Page | Row gives 0x04 | 0x08 =
        /// 0x0C, whose flags carry the literals 'P' and 'R'.
        /// </summary>
        [Serializable, Flags]
        public enum LockruleEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("Any size"), SqlLiteral("'A'")] AnySize = 0x01,
            [GlobalizedName("LOB"), SqlLiteral("'L'")] LOB = 0x02,
            [GlobalizedName("Page"), SqlLiteral("'P'")] Page = 0x04,
            [GlobalizedName("Row"), SqlLiteral("'R'")] Row = 0x08,
            [GlobalizedName("Tablespace"), SqlLiteral("'S'")] Tablespace = 0x10,
            [GlobalizedName("Table"), SqlLiteral("'T'")] Table = 0x20,
        }

        [Serializable, Flags]
        public enum LogEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("No"), SqlLiteral("'N'")] No = 0x01,
            [GlobalizedName("Yes"), SqlLiteral("'Y'")] Yes = 0x02,
        }

        /// <summary>
        /// Five single-bit flags run from 0x01 to 0x10. Every literal differs, so each flag stands
        /// for exactly one catalog code.
        /// </summary>
        [Serializable, Flags]
        public enum StatusEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("Available"), SqlLiteral("'A'")] Available = 0x01,
            [GlobalizedName("Incomplete"), SqlLiteral("'C'")] Incomplete = 0x02,

            [GlobalizedName("Check pending (Not entire tablespace)"), SqlLiteral("'S'")]
            CheckPendiningNotAll = 0x04,

            [GlobalizedName("Incomplete (no table)"), SqlLiteral("'T'")] IncompleteNoTable = 0x08,
            [GlobalizedName("Check pending "), SqlLiteral("'P'")] CheckPending = 0x10
        }

        [Serializable, Flags]
        public enum TypeEnum
        {
            [GlobalizedName("Any")] Any = 0,
            /// <summary>
            /// The member names I, L, O and K are the same letters as their SQL literals. None is
            /// the single-space code.
            /// </summary>
            [GlobalizedName("Without LOB or MEMBER CLUSTER "), SqlLiteral("' '")] None = 0x01,
            [GlobalizedName("With MEMBER CLUSTER, < 64 GB"), SqlLiteral("'I'")] I = 0x02,
            [GlobalizedName("Can be > 64 GB"), SqlLiteral("'L'")] L = 0x04,
            [GlobalizedName("LOB tablespace"), SqlLiteral("'O'")] O = 0x08,
            [GlobalizedName("With MEMBER CLUSTER, > 64 GB"), SqlLiteral("'K'")] K = 0x10
        }

        #endregion

        /// <summary>
        /// Every sub-filter is created here, so each instance starts with empty criteria objects.
        /// The default and deserializing constructors rely on these initializers, while the copy
        /// constructor replaces them. Enum fields get no initializer and start at 0 (Any).
        /// </summary>
        private readonly StringFilterInfo creator = new StringFilterInfo();
        private readonly StringFilterInfo createdBy = new StringFilterInfo();
        private readonly StringFilterInfo dbname = new StringFilterInfo();
        private readonly StringFilterInfo bpool = new StringFilterInfo();
        private readonly NumberFilterInfo partitions = new NumberFilterInfo();
        private LockruleEnum lockrule;
        private StatusEnum status;
        private ImplicitEnum implicitTs;
        private readonly NumberFilterInfo ntables = new NumberFilterInfo();
        private CloseruleEnum closerule;
        private readonly NumberFilterInfo space = new NumberFilterInfo();
        private readonly NumberFilterInfo segsize = new NumberFilterInfo();
        private readonly NumberFilterInfo lockmax = new NumberFilterInfo();
        private TypeEnum type;
        private EncodingSchemeEnum encodingScheme;
        private readonly NumberFilterInfo sbcsCcsid = new NumberFilterInfo();
        private readonly NumberFilterInfo maxrows = new NumberFilterInfo();
        private LogEnum log;
        private readonly NumberFilterInfo dssize = new NumberFilterInfo();

        /// <summary>
        /// Only dbname takes the filter's CaseSensitive value, read once at construction. The other
        /// string sub-filters keep their own defaults, and this class does not push a later change
        /// of CaseSensitive to dbname.
        /// </summary>
        public TablespaceFilterInfo()
        {
            dbname.CaseSensitive = CaseSensitive;
        }

        /// <summary>
        /// Builds an independent copy: the base part is copied by the base constructor, and then
        /// each field of this class is copied.
        /// </summary>
        public TablespaceFilterInfo(TablespaceFilterInfo copy)
            : base(copy)
        {
            // Readonly fields may still be assigned in a constructor, so these clones replace the
            // instances made by the field initializers. Cloning keeps the copy from sharing
            // mutable sub-filters with the original, so editing one does not change the other.
            creator = (StringFilterInfo)copy.creator.Clone();
            createdBy = (StringFilterInfo)copy.createdBy.Clone();
            dbname = (StringFilterInfo)copy.dbname.Clone();
            bpool = (StringFilterInfo)copy.bpool.Clone();
            partitions = (NumberFilterInfo)copy.partitions.Clone();
            // Enum values are copied directly, since they hold no references.
            lockrule = copy.lockrule;
            status = copy.status;
            implicitTs = copy.implicitTs;
            ntables = (NumberFilterInfo)copy.ntables.Clone();
            closerule = copy.closerule;
            space = (NumberFilterInfo)copy.space.Clone();
            segsize = (NumberFilterInfo)copy.segsize.Clone();
            lockmax = (NumberFilterInfo)copy.lockmax.Clone();
            type = copy.type;
            encodingScheme = copy.encodingScheme;
            sbcsCcsid = (NumberFilterInfo)copy.sbcsCcsid.Clone();
            maxrows = (NumberFilterInfo)copy.maxrows.Clone();
            log = copy.log;
            dssize = (NumberFilterInfo)copy.dssize.Clone();
        }

        /// <summary>
        /// The field initializers have already run when this body starts, so every sub-filter
        /// object exists before ModuleSettings.CustomDeserializer is given this instance.
        /// </summary>
        public TablespaceFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Supplies the name-column expression to the base class. When CaseSensitive is true it
        /// returns Name; otherwise it returns LOWER(Name), so the comparison is made on lowercased
        /// text.
        /// </summary>
        protected override String GetColumnName()
        {
            if (CaseSensitive)
                return "Name";
            else
                return "LOWER(" + "Name" + ")";
        }

        #region Overrides of SqlFilterInfo

        /// <summary>
        /// Returns a deep copy by way of the copy constructor, so the clone's sub-filters are
        /// separate objects.
        /// </summary>
        public override object Clone()
        {
            return new TablespaceFilterInfo(this);
        }

        #region Overrides of FilterInfo

        /// <summary>
        /// Uses only the base hash. Two filters that are Equal have already passed base.Equals, so
        /// they still hash alike as long as the base keeps its own hash and equality consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The base comparison comes first, and the && chain stops at the first field that
            // differs.
            if (!base.Equals(obj))
                return false;
            // The as cast yields null for any other type, so the f != null check returns false for
            // it rather than throwing.
            TablespaceFilterInfo f = obj as TablespaceFilterInfo;
            return
                (f != null)
                && creator.Equals(f.creator)
                && createdBy.Equals(f.createdBy)
                && dbname.Equals(f.dbname)
                && bpool.Equals(f.bpool)
                && partitions.Equals(f.partitions)
                && lockrule.Equals(f.lockrule)
                && status.Equals(f.status)
                && implicitTs.Equals(f.implicitTs)
                && ntables.Equals(f.ntables)
                && closerule.Equals(f.closerule)
                && space.Equals(f.space)
                && segsize.Equals(f.segsize)
                && lockmax.Equals(f.lockmax)
                && type.Equals(f.type)
                && encodingScheme.Equals(f.encodingScheme)
                && sbcsCcsid.Equals(f.sbcsCcsid)
                && maxrows.Equals(f.maxrows)
                && log.Equals(f.log)
                && dssize.Equals(f.dssize);
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Pairs with the SerializationInfo constructor: both directions go through ModuleSettings.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        #endregion

        #endregion
    }
}
