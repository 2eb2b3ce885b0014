/*
 * Holds a flat set of DB2 LUW space-exception settings as integer values paired into a severe
 * value and a warning value, plus one highlight color for each level. Each public property reads
 * and writes exactly one private field, and no setter checks ranges or compares a severe value
 * with its warning partner. The defaults come from the field initializers, and the DefaultValue
 * attributes repeat them for the property grid. Properties are grouped by the " Severe" and "
 * Warning" category strings and numbered by PropertyOrder within each group. Saving and loading
 * both pass the whole instance to ModuleSettings helpers through ISerializable.
 */
using System;
using System.Drawing;
using Quest.Toad;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Quest.Toad.DB2.Settings.LUW
{
    /// <summary>
    /// Because the class is sealed, the serialization constructor can be public with no protected
    /// variant for subclasses. [Serializable] together with ISerializable makes a formatter call
    /// GetObjectData when writing and the (SerializationInfo, StreamingContext) constructor when
    /// reading, not copy fields on its own.
    /// </summary>
    [System.Serializable]
    public sealed class SpaceExceptionsSettingsLUW : GlobalizedObject, ISerializable
    {
        /// <summary>
        /// These initializers are the only place defaults are set, because a DefaultValue attribute
        /// never assigns a field. When one default changes, the matching attribute must change too,
        /// or the grid compares against the wrong value. Each field pairs with a warning field, for
        /// example m_overflowpct 5 and m_overflowpctwarn 2.
        /// </summary>
        private int m_tsfreepagepct = 5;
        private int m_tsfreepagepctwarn = 20;
        private int m_tsFSfreesizepct = 5;
        private int m_tsFSfreesizepctwarn = 20;
        private int m_tsreclaimablepagepct = 50;
        private int m_tsreclaimablepagepctwarn = 30;
        /// <summary>
        /// Backs TSMaxSizePct and TSMaxSizePctWarn, with defaults 90 and 75.
        /// </summary>
        private int m_tsMaxSizePct = 90;
        private int m_tsMaxSizePctWarn = 75;
        private int m_overflowpct = 5;
        private int m_overflowpctwarn = 2;
        private int m_usedspacepct = 70;
        private int m_usedspacepctwarn = 90;
        private int m_usedpagepct = 80;
        private int m_usedpagepctwarn = 90;
        /// <summary>
        /// These are day counts, exposed as DaysSinceRunstatsTable and DaysSinceRunstatsTableWarn,
        /// with defaults 60 and 30.
        /// </summary>
        private int m_tbrunstatselapsed = 60;
        private int m_tbrunstatselapsedwarn = 30;
        private int m_clusterpct = 80;
        private int m_clusterpctwarn = 90;
        private int m_ixusedspacepct = 50;
        private int m_ixusedspacepctwarn = 60;
        private int m_numentriespct = 90;
        private int m_numentriespctwarn = 80;
        private int m_pseudodelridspct = 20;
        private int m_pseudodelridspctwarn = 10;
        private int m_emptyleafpct = 20;
        private int m_emptyleafpctwarn = 10;
        private int m_ixrunstatselapsed = 60;
        private int m_ixrunstatselapsedwarn = 30;
        private int m_ixcardfullkeypct = 10;
        private int m_ixcardfullkeypctwarn = 30;
        /// <summary>
        /// This pair backs DaysSinceIndexLastUse and DaysSinceIndexLastUseWarn, with defaults 30
        /// and 10.
        /// </summary>
        private int m_ixunusedlastusedpct = 30;
        private int m_ixunusedlastusedpctwarn = 10;
        /// <summary>
        /// Color is a struct, so these fields never hold null. Their properties carry no
        /// DefaultValue attribute, so only these initializers define Red and Orange as the starting
        /// values.
        /// </summary>
        private Color m_severecolor = Color.Red;
        private Color m_warningcolor = Color.Orange;


        // Public constructor
        public SpaceExceptionsSettingsLUW()
        {
               }

        // Implementation of ISerializeable
        public SpaceExceptionsSettingsLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            // Field initializers run before this body, so every field already holds its declared
            // default when CustomDeserializer fills the instance from sinfo. Any field the helper
            // leaves unset keeps that default.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }
        /// <summary>
        /// Called by the formatter when writing; it pairs with the constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing is handed to ModuleSettings.CustomSerializer with the same instance,
            // mirroring CustomDeserializer in the constructor. The two must agree for a saved
            // object to load back with the same values.
            ModuleSettings.CustomSerializer(this, info, context);
        }


        /// <summary>
        /// The severe and warning overflow properties share the display name "Overflow percent";
        /// only the category string and the property itself tell them apart. Any int is stored as
        /// given, including negatives or values above 100.
        /// </summary>
        [GlobalizedName("Overflow percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(1)]
        [DefaultValue(5)]
        public int OverflowPct
        {
            get { return m_overflowpct; }
            set { m_overflowpct = value; }
        }


		/// <summary>
		/// The severe default 5 pairs with 20 on TSFreePagePctWarn, and the attribute matches
		/// m_tsfreepagepct.
		/// </summary>
		[GlobalizedName("Tablespace free page percent")]
		[GlobalizedCategory(" Severe")]
        [PropertyOrder(2)]
        [DefaultValue(5)]
		public int TSFreePagePct
		{
			get { return m_tsfreepagepct; }
			set { m_tsfreepagepct = value; }
		}

        /// <summary>
        /// Backed by m_tsFSfreesizepct, with a severe default of 5 against 20 on
        /// TSFSFreeSizePctWarn.
        /// </summary>
        [GlobalizedName("Tablespace SMS FS free space percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(3)]
        [DefaultValue(5)]
        public int TSFSFreeSizePct
        {
            get { return m_tsFSfreesizepct; }
            set { m_tsFSfreesizepct = value; }
        }

        /// <summary>
        /// The severe default 50 is higher than the warning default 30 on TSReclaimablePagePctWarn.
        /// </summary>
        [GlobalizedName("Tablespace reclaimable page percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(4)]
        [DefaultValue(50)]
        public int TSReclaimablePagePct
        {
            get { return m_tsreclaimablepagepct; }
            set { m_tsreclaimablepagepct = value; }
        }

        /// <summary>
        /// The severe default 70 is lower than the warning default 90 on UsedSpacePctWarn. Nothing
        /// here enforces which of the two should be larger.
        /// </summary>
        [GlobalizedName("Used space percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(5)]
        [DefaultValue(70)]
        public int UsedSpacePct
        {
            get { return m_usedspacepct; }
            set { m_usedspacepct = value; }
        }
     
        /// <summary>
        /// The severe default 80 pairs with 90 on UsedPagePctWarn.
        /// </summary>
        [GlobalizedName("Used page percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(6)]
        [DefaultValue(80)]
        public int UsedPagePct
        {
            get { return m_usedpagepct; }
            set { m_usedpagepct = value; }
        }

        /// <summary>
        /// The severe default 80 pairs with 90 on ClusterPctWarn.
        /// </summary>
        [GlobalizedName("Clustered percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(7)]
        [DefaultValue(80)]
        public int ClusterPct
        {
            get { return m_clusterpct; }
            set { m_clusterpct = value; }
        }

        [GlobalizedName("Index used space percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(8)]
        [DefaultValue(50)]
        public int IXUsedSpacePct
        {
            get { return m_ixusedspacepct; }
            set { m_ixusedspacepct = value; }
        }

        /// <summary>
        /// The severe default 90 pairs with 80 on NumEntriesPctWarn.
        /// </summary>
        [GlobalizedName("Number of entries percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(9)]
        [DefaultValue(90)]
        public int NumEntriesPct
        {
            get { return m_numentriespct; }
            set { m_numentriespct = value; }
        }

        [GlobalizedName("Pseudo-deleted RIDS percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(10)]
        [DefaultValue(20)]
        public int PseudoDeletedRidsPct
        {
            get { return m_pseudodelridspct; }
            set { m_pseudodelridspct = value; }
        }

        [GlobalizedName("Empty leaf percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(11)]
        [DefaultValue(20)]
        public int EmptyLeafPct
        {
            get { return m_emptyleafpct; }
            set { m_emptyleafpct = value; }
        }

        /// <summary>
        /// The severe default 10 pairs with 30 on IXCardFullKeyPctWarn.
        /// </summary>
        [GlobalizedName("Full key unique percent")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(12)]
        [DefaultValue(10)]
        public int IXCardFullKeyPct
        {
            get { return m_ixcardfullkeypct; }
            set { m_ixcardfullkeypct = value; }
        }

        /// <summary>
        /// This is a count of days, not a percentage; the severe default 60 pairs with 30 on the
        /// warning side.
        /// </summary>
        [GlobalizedName("Days since last runstats on table")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(13)]
        [DefaultValue(60)]
        public int DaysSinceRunstatsTable
        {
            get { return m_tbrunstatselapsed; }
            set { m_tbrunstatselapsed = value; }
        }

        [GlobalizedName("Days since last runstats on index")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(14)]
        [DefaultValue(60)]
        public int DaysSinceRunstatsIndex
        {
            get { return m_ixrunstatselapsed; }
            set { m_ixrunstatselapsed = value; }
        }

        /// <summary>
        /// Reads and writes m_ixunusedlastusedpct, which is initialised to 30.
        /// </summary>
        [GlobalizedName("Days since index last use")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(15)]
        [DefaultValue(30)]
        public int DaysSinceIndexLastUse
        {
            get { return m_ixunusedlastusedpct; }
            set { m_ixunusedlastusedpct = value; }
        }

        /// <summary>
        /// With no DefaultValue attribute, this value has no attribute default for the grid to
        /// compare against. Red comes only from the field initializer.
        /// </summary>
        [GlobalizedName("Color for severe values")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(16)]
        public Color SevereColor
        {
            get { return m_severecolor; }
            set { m_severecolor = value; }
        }

        /// <summary>
        /// This is PropertyOrder 17, the highest number in the " Severe" group, and its default is
        /// 90.
        /// </summary>
        [GlobalizedName("Tablespace Max. size percents")]
        [GlobalizedCategory(" Severe")]
        [PropertyOrder(17)]
        [DefaultValue(90)]
        public int TSMaxSizePct
        {
            get { return m_tsMaxSizePct; }
            set { m_tsMaxSizePct = value; }
        }
        
        /// <summary>
        /// PropertyOrder numbering starts again at 1 in the " Warning" group. The DefaultValue 2
        /// matches m_overflowpctwarn.
        /// </summary>
        [GlobalizedName("Overflow percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(1)]
        [DefaultValue(2)]
        public int OverflowPctWarn
        {
            get { return m_overflowpctwarn; }
            set { m_overflowpctwarn = value; }
        }


        /// <summary>
        /// Shares its display name with TSFreePagePct; its default is 20.
        /// </summary>
        [GlobalizedName("Tablespace free page percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(2)]
        [DefaultValue(20)]
        public int TSFreePagePctWarn
        {
            get { return m_tsfreepagepctwarn; }
            set { m_tsfreepagepctwarn = value; }
        }

        [GlobalizedName("Tablespace SMS FS free space percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(3)]
        [DefaultValue(20)]
        public int TSFSFreeSizePctWarn
        {
            get { return m_tsFSfreesizepctwarn; }
            set { m_tsFSfreesizepctwarn = value; }
        }

        [GlobalizedName("Tablespace reclaimable page percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(4)]
        [DefaultValue(30)]
        public int TSReclaimablePagePctWarn
        {
            get { return m_tsreclaimablepagepctwarn; }
            set { m_tsreclaimablepagepctwarn = value; }
        }

        /// <summary>
        /// The warning default 90 is above the severe default 70 on UsedSpacePct.
        /// </summary>
        [GlobalizedName("Used space percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(5)]
        [DefaultValue(90)]
        public int UsedSpacePctWarn
        {
            get { return m_usedspacepctwarn; }
            set { m_usedspacepctwarn = value; }
        }

        [GlobalizedName("Used page percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(6)]
        [DefaultValue(90)]
        public int UsedPagePctWarn
        {
            get { return m_usedpagepctwarn; }
            set { m_usedpagepctwarn = value; }
        }

        [GlobalizedName("Clustered percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(7)]
        [DefaultValue(90)]
        public int ClusterPctWarn
        {
            get { return m_clusterpctwarn; }
            set { m_clusterpctwarn = value; }
        }

        [GlobalizedName("Index used space percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(8)]
        [DefaultValue(60)]
        public int IXUsedSpacePctWarn
        {
            get { return m_ixusedspacepctwarn; }
            set { m_ixusedspacepctwarn = value; }
        }

        /// <summary>
        /// The warning default 80 is below the severe default 90 on NumEntriesPct.
        /// </summary>
        [GlobalizedName("Number of entries percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(8)]
        [DefaultValue(80)]
        public int NumEntriesPctWarn
        {
            get { return m_numentriespctwarn; }
            set { m_numentriespctwarn = value; }
        }

        [GlobalizedName("Pseudo-deleted RIDS percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(9)]
        [DefaultValue(10)]
        public int PseudoDeletedRidsPctWarn
        {
            get { return m_pseudodelridspctwarn; }
            set { m_pseudodelridspctwarn = value; }
        }

        /// <summary>
        /// The warning default 10 is half the severe default 20 on EmptyLeafPct.
        /// </summary>
        [GlobalizedName("Empty leaf percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(10)]
        [DefaultValue(10)]
        public int EmptyLeafPctWarn
        {
            get { return m_emptyleafpctwarn; }
            set { m_emptyleafpctwarn = value; }
        }

        [GlobalizedName("Full key unique percent")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(11)]
        [DefaultValue(30)]
        public int IXCardFullKeyPctWarn
        {
            get { return m_ixcardfullkeypctwarn; }
            set { m_ixcardfullkeypctwarn = value; }
        }

        /// <summary>
        /// This is a count of days; the warning default 30 sits against 60 on
        /// DaysSinceRunstatsTable.
        /// </summary>
        [GlobalizedName("Days since last runstats on table")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(12)]
        [DefaultValue(30)]
        public int DaysSinceRunstatsTableWarn
        {
            get { return m_tbrunstatselapsedwarn; }
            set { m_tbrunstatselapsedwarn = value; }
        }

        /// <summary>
        /// Backed by m_ixrunstatselapsedwarn, with a default of 30 against 60 on the severe side.
        /// </summary>
        [GlobalizedName("Days since last runstats on index")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(13)]
        [DefaultValue(30)]
        public int DaysSinceRunstatsIndexWarn
        {
            get { return m_ixrunstatselapsedwarn; }
            set { m_ixrunstatselapsedwarn = value; }
        }

        [GlobalizedName("Days since index last use")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(14)]
        [DefaultValue(10)]
        public int DaysSinceIndexLastUseWarn
        {
            // Reads and writes m_ixunusedlastusedpctwarn, which is initialised to 10.
            get { return m_ixunusedlastusedpctwarn; }
            set { m_ixunusedlastusedpctwarn = value; }
        }

        /// <summary>
        /// Unlike the other warning properties, its display name adds "warning", so it does not
        /// repeat the severe label. Its default is 75.
        /// </summary>
        [GlobalizedName("Tablespace Max. size percents warning")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(15)]
        [DefaultValue(75)]
        public int TSMaxSizePctWarn
        {
            get { return m_tsMaxSizePctWarn; }
            set { m_tsMaxSizePctWarn = value; }
        }

        /// <summary>
        /// Has no DefaultValue attribute; Orange comes only from m_warningcolor's initializer.
        /// </summary>
        [GlobalizedName("Color for warning values")]
        [GlobalizedCategory(" Warning")]
        [PropertyOrder(16)]
        public Color WarningColor
        {
            get { return m_warningcolor; }
            set { m_warningcolor = value; }
        }


    }
}
