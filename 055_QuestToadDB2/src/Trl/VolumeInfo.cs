/*
 * Two query classes fetch volume information through the same DB2 z/OS table function and share
 * one SELECT. They differ only in the hex literal hard-coded as the function's second argument and
 * in the Name they report. Each class keeps its own static Sql, which its Init builds; the
 * constructors copy it into the instance, so Init must run before any instance is created. The
 * caller's parameters fill the four ? markers in order. When the query finishes, Done sets the
 * column captions and then signals completion.
 */
using System;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl
{
    public sealed class VolumeInfoZOSNoSpaceDetailTrl : SqlTrl
    {
        /// <summary>
        /// Assigned only by Init; if an instance is constructed before Init runs, its Sql is set to
        /// null.
        /// </summary>
        private static Sql sqlVolumeInfoZOS;

        //Constructors

        public VolumeInfoZOSNoSpaceDetailTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            // The parser argument is not read here; the instance takes the query built by Init.
            Sql = sqlVolumeInfoZOS;
        }

        public VolumeInfoZOSNoSpaceDetailTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
            // Defaults for the four ? markers in SELECT order: volume filter '*', volume type 'A',
            // unit type "ALL", space type 'C'.
            Parameters = new object[] { '*', 'A', "ALL", 'C'};
        }

        public VolumeInfoZOSNoSpaceDetailTrl (string trl, IConnection conn, string VolFilter, string VolType, string UnitType, string SpaceType) : this(trl, new TrlParser(trl), conn)
        {
            // Only the first character of VolType and SpaceType is sent, so "Active" becomes 'A';
            // an empty string throws IndexOutOfRangeException.
            char VolTypeVal = VolType[0];
            char SpaceTypeVal = SpaceType[0];
            // The filter and unit type are passed as char arrays for the CHAR(6) and CHAR(5)
            // casts, and the unit type is upper-cased invariantly, so "all" becomes "ALL".
            Parameters = new object[] {VolFilter.ToCharArray(), VolTypeVal, UnitType.ToUpperInvariant().ToCharArray(), SpaceTypeVal };
        }
        public static void Init()
        {
            // The second function argument is fixed in the SQL text as x'00', not taken from
            // Parameters. FOR FETCH ONLY makes the cursor read-only, and WITH UR reads uncommitted
            // rows.
            sqlVolumeInfoZOS =
               new Sql(
                  typeof(VolumeInfoZOSNoSpaceDetailTrl),
                  "VolumeInfoZOS",
                  "Volume Info",
                  @"SELECT VOLNAME, 
            VOLTYPE, UNITTYPE, 
            ONLINE, VOLSTORTYPE, 
            TOTALSPACE, PCTUSED, FREESPACE, 
            LARGESTSPACE, EXTENTS, TRKSPERCYL 
          FROM TABLE (QUEST.QC200GETVOLUMEINFO( CAST (? AS CHAR(6)), CAST(x'00' AS CHAR(1)), CAST(? AS CHAR(1)), CAST(? AS CHAR(5)), CAST(? AS CHAR(1)) ) )  
          AS GV FOR FETCH ONLY WITH UR",
                  "DB2ZOS",
                  "8.1");
        }

        /// <summary>
        /// This is a different string from the "VolumeInfoZOS" name given to the Sql object.
        /// </summary>
        public override string Name
        {
            get { return "VolumeInfoNoSpaceDetailZOS"; }
        }

        protected override object EncapsulateData(object data)
        {
            // Results are wrapped in an UncachedCache rather than a filtering or live cache.
            return new UncachedCache(this, data);
        }
        /// <summary>
        /// Captions are matched by the column names in the SELECT list. CompletelyDone comes last,
        /// so completion is signalled only after every caption is set.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.SetColumnCaption(FastTable, "VOLNAME", DB2.Common.GlobalString.Name);
            TrlUtil.SetColumnCaption(FastTable, "VOLTYPE", DB2.Common.GlobalString.VolType);
            TrlUtil.SetColumnCaption(FastTable, "UNITTYPE", DB2.Common.GlobalString.UnitType);
            TrlUtil.SetColumnCaption(FastTable, "ONLINE", DB2.Common.GlobalString.Online);
            TrlUtil.SetColumnCaption(FastTable, "VOLSTORTYPE", DB2.Common.GlobalString.StorageType);
            TrlUtil.SetColumnCaption(FastTable, "TOTALSPACE", DB2.Common.GlobalString.TotalSpace);
            TrlUtil.SetColumnCaption(FastTable, "PCTUSED", DB2.Common.GlobalString.PctUsed);
            TrlUtil.SetColumnCaption(FastTable, "FREESPACE", DB2.Common.GlobalString.FreeSpace);
            TrlUtil.SetColumnCaption(FastTable, "LARGESTSPACE", DB2.Common.GlobalString.LargestSpace);
            TrlUtil.SetColumnCaption(FastTable, "TRKSPERCYL", DB2.Common.GlobalString.TrksCylinder);
            TrlUtil.SetColumnCaption(FastTable, "EXTENTS", DB2.Common.GlobalString.Extents);

            CompletelyDone();
        }
    }

    /// <summary>
    /// Same query, parameters and captions as the class above, but the second function argument is
    /// fixed to x'01' and Name differs. This class has its own static Sql, so its Init must also be
    /// called.
    /// </summary>
    public sealed class VolumeInfoZOSWithSpaceDetailTrl : SqlTrl
    {
        private static Sql sqlVolumeInfoZOS;

        //Constructors

        public VolumeInfoZOSWithSpaceDetailTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            Sql = sqlVolumeInfoZOS;
        }

        public VolumeInfoZOSWithSpaceDetailTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
              // Same four defaults as the other class: '*', 'A', "ALL", 'C'.
              Parameters = new object[] { '*', 'A', "ALL", 'C'};
        }

        public VolumeInfoZOSWithSpaceDetailTrl (string trl, IConnection conn, string VolFilter, string VolType, string UnitType, string SpaceType) : this(trl, new TrlParser(trl), conn)
        {
            // Only the first character of each string is kept; an empty VolType or SpaceType
            // throws.
            char VolTypeVal = VolType[0];
            char SpaceTypeVal = SpaceType[0];
            Parameters = new object[] {VolFilter.ToCharArray(), VolTypeVal, UnitType.ToUpperInvariant().ToCharArray(), SpaceTypeVal };
        }
        public static void Init()
        {
            // Identical to the other Init except that the literal second argument is x'01'.
            sqlVolumeInfoZOS =
               new Sql(
                  typeof(VolumeInfoZOSWithSpaceDetailTrl),
                  "VolumeInfoZOS",
                  "Volume Info",
                  @"SELECT VOLNAME, 
            VOLTYPE, UNITTYPE, 
            ONLINE, VOLSTORTYPE, 
            TOTALSPACE, PCTUSED, FREESPACE, 
            LARGESTSPACE, EXTENTS, TRKSPERCYL 
          FROM TABLE (QUEST.QC200GETVOLUMEINFO( CAST (? AS CHAR(6)), CAST(x'01' AS CHAR(1)), CAST(? AS CHAR(1)), CAST(? AS CHAR(5)), CAST(? AS CHAR(1)) ) )  
          AS GV FOR FETCH ONLY WITH UR",
                  "DB2ZOS",
                  "8.1");
        }

        public override string Name
        {
            // This Name and the Sql name "VolumeInfoZOS" are separate strings.
            get { return "VolumeInfoWithSpaceDetailZOS"; }
        }

        protected override object EncapsulateData(object data)
        {
            return new UncachedCache(this, data);
        }
        /// <summary>
        /// Sets captions for the eleven selected columns, then calls CompletelyDone.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.SetColumnCaption(FastTable, "VOLNAME", DB2.Common.GlobalString.Name);
            TrlUtil.SetColumnCaption(FastTable, "VOLTYPE", DB2.Common.GlobalString.VolType);
            TrlUtil.SetColumnCaption(FastTable, "UNITTYPE", DB2.Common.GlobalString.UnitType);
            TrlUtil.SetColumnCaption(FastTable, "ONLINE", DB2.Common.GlobalString.Online);
            TrlUtil.SetColumnCaption(FastTable, "VOLSTORTYPE", DB2.Common.GlobalString.StorageType);
            TrlUtil.SetColumnCaption(FastTable, "TOTALSPACE", DB2.Common.GlobalString.TotalSpace);
            TrlUtil.SetColumnCaption(FastTable, "PCTUSED", DB2.Common.GlobalString.PctUsed);
            TrlUtil.SetColumnCaption(FastTable, "FREESPACE", DB2.Common.GlobalString.FreeSpace);
            TrlUtil.SetColumnCaption(FastTable, "LARGESTSPACE", DB2.Common.GlobalString.LargestSpace);
            TrlUtil.SetColumnCaption(FastTable, "TRKSPERCYL", DB2.Common.GlobalString.TrksCylinder);
            TrlUtil.SetColumnCaption(FastTable, "EXTENTS", DB2.Common.GlobalString.Extents);

            CompletelyDone();
        }
    }


}
