namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// TSPartition is a generic class for a table space partition.
    /// </summary>
    public sealed class TSPartition
    {
        // PartNum is the partition number. Accessed as prop.
        public short PartNum { get; set; }

        // Storetype is the table space type (SMS/DMS). Accessed as prop. Actual is m_strStoretype.
        private string m_strStoretype;
        /// <summary>
        /// The free space and update space values are percentages; the Erase and Compress flags are
        /// true for erase and compress.
        /// </summary>
        public string Storetype
        {
            get {return m_strStoretype;}
            set {m_strStoretype = value;}
        }

        // StoreLoc is the table space storage location. Accessed as prop. Actual is m_strStoreLoc.
        private string m_strStoreLoc;
        public string StoreLoc
        {
            get {return m_strStoreLoc;}
            set {m_strStoreLoc = value;}
        }

        // PriQty is the table space primary allocation quantity. Accessed as prop. Actual is m_iPriQty.
        private int m_iPriQty;
        public int PriQty
        {
            get {return m_iPriQty;}
            set {m_iPriQty = value;}
        }

        // SecQty is the table space secondary allocation quantity. Accessed as prop. Actual is m_hSecQty.
        private int m_hSecQty;
        public int SecQty
        {
            get {return m_hSecQty;}
            set {m_hSecQty = value;}
        }

        // Erase is the table space erase flag (false:not erased, true:erased). Accessed as prop.
        public bool Erase { get; set; }

        // FreeSpace is the free space amount (%). Accessed as prop.
        public short FreeSpace { get; set; }

        // UpdateSpace is the update space amount (%). Accessed as prop.
        public short UpdateSpace { get; set; }

        // UseDefaultUpdateSpace is the use default update space flag. Accessed as prop.
        public bool UseDefaultUpdateSpace { get; set; }

        // FreePageInterval is the free page interval. Accessed as prop.
        public short FreePageInterval { get; set; }

        // Bufferpool cache. Accessed as prop.
        public string BPCache { get; set; }

        // TrackMod is the table space track changed pages flag. Accessed as prop. Actual is m_bTrackMod.
        private bool m_bTrackMod;
        public bool TrackMod
        {
            get {return m_bTrackMod;}
            set {m_bTrackMod = value;}
        }

        // Compress is the table space compress flag (false:Don't Compress, true:Compress). Accessed as prop.
        public bool Compress { get; set; }

        // TSPartition constructor.
        public TSPartition()
        {}

        // TSPartition constructor using TSPartition record. The new record is a copy.
        public TSPartition(TSPartition ts)
        {
            // The copy always starts at partition number 0 whatever the source's number is, so the
            // caller has to assign the new partition's number.
            this.PartNum = 0;
            // Every other setting is copied field by field. A new property must be added here too
            // or copies will lose it.
            this.m_strStoretype = ts.m_strStoretype;
            this.m_strStoreLoc = ts.m_strStoreLoc;
            this.m_iPriQty = ts.m_iPriQty;
            this.m_hSecQty = ts.m_hSecQty;
            this.m_bTrackMod = ts.m_bTrackMod;
            this.BPCache = ts.BPCache;
            this.Compress = ts.Compress;
            this.Erase = ts.Erase;
            this.FreePageInterval = ts.FreePageInterval;
            this.FreeSpace = ts.FreeSpace;
            this.UpdateSpace = ts.UpdateSpace;
            this.UseDefaultUpdateSpace = ts.UseDefaultUpdateSpace;
        }
    }
}
