/*
 * Reads a routine's package REBIND options for a property grid. The constructor runs one catalog
 * query for the package the routine depends on, takes the first row's names and option codes, and
 * maps them onto enum properties. Resolve is not read from the catalog and stays Na. Clone gives
 * an independent copy because every property is a string or an enum.
 */
using System;
using System.ComponentModel;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Doe.PackageLUW
{
    /// <summary>
    /// The REBIND options of a routine's package (SYSPROC.REBIND_ROUTINE_PACKAGE): APREUSE, REOPT
    /// and RESOLVE, read from the package the routine depends on.
    /// </summary>
    public sealed class SubroutinePackageRebindProperties : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// BTYPE 'K' keeps only package dependencies. FOR FETCH ONLY WITH UR reads the rows
        /// read-only at uncommitted-read isolation.
        /// </summary>
        private const string PackageQuery =
            "SELECT p.PKGSCHEMA, p.PKGNAME, p.APREUSE, p.REOPTVAR\r\n" +
            "  FROM SYSCAT.PACKAGES p, SYSCAT.ROUTINEDEP r\r\n" +
            "  WHERE r.ROUTINESCHEMA = ? AND r.SPECIFICNAME = ? AND r.BTYPE = 'K' AND\r\n" +
            "    (r.BSCHEMA, r.BNAME) = (p.PKGSCHEMA, p.PKGNAME)\r\n" +
            "  FOR FETCH ONLY\r\n" +
            "  WITH UR";

        public SubroutinePackageRebindProperties(DB2.Trl.Subroutine.SubroutineTrl trl)
        {
            FastTable dt = new FastTable();
            // The routine's schema and specific name fill the two placeholders, in that order.
            trl.Connection.Adapter(ConnectionType.Read, PackageQuery, ((BaseTrl)trl).Parser.Schema, ((BaseTrl)trl).Parser.DatabaseObject).Fill(dt);
            // Only the first row is used; with none the options stay at their defaults.
            if (dt.Rows.Count >= 1)
            {
                FastRow dr = dt.Rows[0];
                PackageSchema = dr["PKGSCHEMA"].ToString().TrimEnd();
                PackageName = dr["PKGNAME"].ToString().TrimEnd();
                // Only "Y" gives Yes; any other code gives No.
                Apreuse = dr["APREUSE"].ToString() == "Y" ? YesNoEnum.Yes : YesNoEnum.No;
                // Any code other than A, O or N leaves Reopt at Na.
                switch (dr["REOPTVAR"].ToString())
                {
                    case "A": Reopt = ReoptEnum.Always; break;
                    case "O": Reopt = ReoptEnum.Once; break;
                    case "N": Reopt = ReoptEnum.None; break;
                }
            }
        }

        [Browsable(false)]
        public string PackageSchema { get; private set; }

        [Browsable(false)]
        public string PackageName { get; private set; }

        [GlobalizedName("Reuse access plans")]
        public YesNoEnum Apreuse { get; set; }

        [GlobalizedName("Reoptimize")]
        public ReoptEnum Reopt { get; set; } = ReoptEnum.Na;

        [GlobalizedName("Resolve")]
        public ResolveEnum Resolve { get; set; } = ResolveEnum.Na;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
