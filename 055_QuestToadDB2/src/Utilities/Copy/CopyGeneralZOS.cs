/*
 * Holds the general options for a copy run as attributed properties, each with a category, display
 * name, keyword description, default value and display order. PropertyFilter decides which
 * properties appear: Clone and Scope need a stored connection whose major version is 9 or higher,
 * and ParallelObjects appears only while Parallel is ObjectLimit. Because the filter reads the
 * connection passed to the constructor and the current Parallel value, visibility can change
 * whenever either changes.
 */
using System;
using System.Linq;

using System.ComponentModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Copy
{
    public sealed class CopyGeneralZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// The connection kept here is the one PropertyFilter checks, so passing null hides Clone
        /// and Scope for the life of the object.
        /// </summary>
        public CopyGeneralZOS(Toad.Db.IConnection _conn)
        {
            Connection = _conn;
        }

        protected override bool PropertyFilter(PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "Clone":
                    // Example: Major 8 returns false and hides Clone, and Major 9 or 11 returns
                    // true and shows it.
                    return (Connection != null ? Connection.Version.Major >= 9 : false);
                case "Scope":
                    return (Connection != null ? Connection.Version.Major >= 9 : false);
                case "ParallelObjects":
                    // Only the visibility depends on Parallel, so a ParallelObjects value set
                    // earlier stays on the object after Parallel changes away from ObjectLimit.
                    return (Parallel == CopyObjParallelEnum.ObjectLimit);
            }
            // Any property not named above is always shown.
            return true;
        }

        protected override bool ForceReadOnly(PropertyDescriptor oProperty)
        {
            // No rule is added here, so read-only behaviour is whatever the base class decides.
            return base.ForceReadOnly(oProperty);
        }

        [GlobalizedCategory("\t General"), GlobalizedName("Share level"), GlobalizedDescription("Keyword: SHRLEVEL"), DefaultValue(CopyShrLevelEnum.Reference)]
        [PropertyChange(true), PropertyOrder(0)]
        public CopyShrLevelEnum ShareLevel { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("Only copy objects in copy pending status"), GlobalizedDescription("Keyword: SCOPE"), DefaultValue(CopyScopeEnum.All)]
        [PropertyOrder(1)]
        public CopyScopeEnum Scope { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("Copy clone tables only"), GlobalizedDescription("Keyword: CLONE"), DefaultValue(false)]
        [PropertyChange(true), PropertyOrder(2)]
        public bool Clone { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("Parallel processing"), GlobalizedDescription("Keyword: PARALLEL"), DefaultValue(CopyObjParallelEnum.None)]
        [PropertyChange(true), PropertyOrder(3)]
        public CopyObjParallelEnum Parallel { get; set; }

        /// <summary>
        /// Defaults to 0, and no range check is made on this value.
        /// </summary>
        [GlobalizedCategory("\t General"), GlobalizedName("\t Parallel objects"), GlobalizedDescription("Keyword: PARALLEL"), DefaultValue(0)]
        [PropertyChange(true), PropertyOrder(4)]
        public int ParallelObjects { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("Check pages"), GlobalizedDescription("Keyword: CHECKPAGE"), DefaultValue(false)]
        [PropertyChange(true), PropertyOrder(5)]
        public bool CheckPages { get; set; }

        [GlobalizedCategory("\t General"), GlobalizedName("System Pages at beginning of copy"), GlobalizedDescription("Keyword: SYSTEMPAGES"), DefaultValue(YesNoEnum.Yes)]
        [PropertyChange(true), PropertyOrder(7)]
        public YesNoEnum SystemPages { get; set; }
    }
}
