/*
 * Describes a filter over DB2 LUW tablespace rows. It maps two flags-enum properties and six
 * string or number sub-filters to columns through SqlFilterColumn, with PropertyOrder setting
 * their display order from 1 to 8. Some columns are qualified with t. or b., so the query these
 * criteria go into needs those table aliases. The copy constructor and Equals walk the same eight
 * fields, and serialization is handed to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    [Serializable]
    public sealed class TablespaceFilterInfoLUW : DB2SqlFilterInfo
    {
        #region concrete schema fields

        [GlobalizedName("Type"), SqlFilterColumn("TBSPACETYPE"), PropertyOrder(3)]
        public TbspacetypeEnum Tbspacetype
        {
            get { return tbspacetype; }
            set { tbspacetype = value; }
        }

        [GlobalizedName("Datatype"), SqlFilterColumn("DATATYPE"), PropertyOrder(2)]
        public DatatypeEnum Datatype
        {
            get { return datatype; }
            set { datatype = value; }
        }

        /// <summary>
        /// The display name gives -1 as AUTOMATIC, but this is a plain number filter, so -1 is
        /// matched as an ordinary value.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Prefetch size (-1 AUTOMATIC)")]
        [SqlFilterColumn("PREFETCHSIZE"), PropertyOrder(4)]
        public NumberFilterInfo Prefetchsize
        {
            get { return prefetchsize; }
        }

        /// <summary>
        /// The column is qualified with the t. alias and has no LOWER form, since it holds numbers.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Page size (in bytes) ")]
        [SqlFilterColumn("t.PAGESIZE"), PropertyOrder(5)]
        public NumberFilterInfo Pagesize
        {
            get { return pagesize; }
        }

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Database partition group ")]
        [SqlFilterColumn("t.DBPGNAME", "LOWER(t.DBPGNAME)"), PropertyOrder(1)]
        public StringFilterInfo Dbpgname
        {
            get { return dbpgname; }
        }


        /// <summary>
        /// Unlike the other string columns, this one is read through the b. alias.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Bufferpool")]
        [SqlFilterColumn("b.BPNAME", "LOWER(b.BPNAME)"), PropertyOrder(6)]
        public StringFilterInfo Bufferpool
        {
            get { return bufferpool; }
        }

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Definer")]
        [SqlFilterColumn("t.DEFINER", "LOWER(t.DEFINER)"), PropertyOrder(8)]
        public StringFilterInfo Definer
        {
            get { return definer; }
        }

        /// <summary>
        /// REMARKS is left unqualified, so it has to be unambiguous across the tables in the query.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Remarks")]
        [SqlFilterColumn("REMARKS", "LOWER(REMARKS)"), PropertyOrder(7)]
        public StringFilterInfo Remarks
        {
            get { return remarks; }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Single-bit flags with one literal each. For example, Regular | LargeData is 0x01 | 0x08
        /// = 0x09, carrying 'A' and 'L'; Any (0) has no literal.
        /// </summary>
        [Serializable, Flags]
        public enum DatatypeEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("Regular"), SqlLiteral("'A'")] Regular = 0x01,
            [GlobalizedName("System Temporary"), SqlLiteral("'T'")] SystemTemp = 0x02,
            [GlobalizedName("Temporary"), SqlLiteral("'U'")] Temporary = 0x04,
            [GlobalizedName("Large data "), SqlLiteral("'L'")] LargeData = 0x08,
        }

        [Serializable, Flags]
        public enum TbspacetypeEnum
        {
            [GlobalizedName("Any")] Any = 0,
            [GlobalizedName("Database managed "), SqlLiteral("'D'")] Database = 0x01,
            [GlobalizedName("System managed "), SqlLiteral("'S'")] System = 0x02,
        }

        #endregion

        /// <summary>
        /// The sub-filters are created here and are readonly. The two enum fields start at 0 (Any).
        /// </summary>
        private readonly StringFilterInfo definer = new StringFilterInfo();
        private readonly NumberFilterInfo prefetchsize = new NumberFilterInfo();
        private readonly NumberFilterInfo pagesize = new NumberFilterInfo();
        private readonly StringFilterInfo dbpgname = new StringFilterInfo();
        private readonly StringFilterInfo remarks = new StringFilterInfo();
        private TablespaceFilterInfoLUW.TbspacetypeEnum tbspacetype;
        private TablespaceFilterInfoLUW.DatatypeEnum datatype;
        private readonly StringFilterInfo bufferpool = new StringFilterInfo();

        /// <summary>
        /// When CaseSensitive is true the name criterion uses TBSPACE; otherwise it uses
        /// LOWER(TBSPACE).
        /// </summary>
        protected override String GetColumnName()
        {
            if (CaseSensitive)
                return "TBSPACE";
            else
                return "LOWER(" + "TBSPACE" + ")";
        }

        /// <summary>
        /// Relies on the field initializers alone and sets no case sensitivity on any sub-filter.
        /// </summary>
        public TablespaceFilterInfoLUW()
        {
        }

        /// <summary>
        /// Enum fields are copied directly, and each sub-filter is cloned so that the copy shares
        /// no mutable criteria with the source.
        /// </summary>
        public TablespaceFilterInfoLUW(TablespaceFilterInfoLUW copy)
            : base(copy)
        {
            tbspacetype = copy.tbspacetype;
            datatype = copy.datatype;
            prefetchsize = (NumberFilterInfo)copy.prefetchsize.Clone();
            pagesize = (NumberFilterInfo)copy.pagesize.Clone();
            dbpgname = (StringFilterInfo)copy.dbpgname.Clone();
            remarks = (StringFilterInfo)copy.remarks.Clone();
            bufferpool = (StringFilterInfo)copy.bufferpool.Clone();
            definer = (StringFilterInfo)copy.definer.Clone();
        }


        /// <summary>
        /// The field initializers have run before ModuleSettings.CustomDeserializer receives this
        /// instance.
        /// </summary>
        public TablespaceFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        #region Overrides of SqlFilterInfo

        public override object Clone()
        {
            return new TablespaceFilterInfoLUW(this);
        }

        #region Overrides of FilterInfo

        /// <summary>
        /// The base hash stays consistent with Equals, because Equals requires base.Equals to hold
        /// first.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns false when the base part differs, when obj is not this type, or at the first
        /// field that differs.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            TablespaceFilterInfoLUW f = obj as TablespaceFilterInfoLUW;
            return
                (f != null)
                && tbspacetype.Equals(f.tbspacetype)
                && datatype.Equals(f.datatype)
                && prefetchsize.Equals(f.prefetchsize)
                && pagesize.Equals(f.pagesize)
                && dbpgname.Equals(f.dbpgname)
                && remarks.Equals(f.remarks)
                && definer.Equals(f.definer)
                && bufferpool.Equals(f.bufferpool);
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Serialization is handed to ModuleSettings, the counterpart of the SerializationInfo
        /// constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        #endregion

        #endregion
    }
}
