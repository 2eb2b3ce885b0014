using System;
using System.ComponentModel;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>One container of a tablespace: its path, stripe set, partition and pages.</summary>
    public sealed class SpaceAdminContainer : SpaceAdminObject
    {
        public SpaceAdminContainer(SpaceAdminTablespace tablespace)
        {
            Tablespace = tablespace;
        }

        [Browsable(false)]
        public SpaceAdminTablespace Tablespace { get; private set; }

        public long ID { get; set; }
        public string Path { get; set; }
        public long StripeSet { get; set; }
        public long Partition { get; set; }
        public long UsablePages { get; set; }
        public string FileSystemID { get; set; }
        public long FileSystemTotal { get; set; }
        public long FileSystemUsed { get; set; }

        public long FileSystemFree
        {
            get { return Math.Max(0, FileSystemTotal - FileSystemUsed); }
        }

        /// <summary>
        /// Usable pages of a DMS container: its pages less the one extent DB2 keeps for the
        /// container tag, in whole extents. An SMS container's pages are all usable.
        /// </summary>
        public void RecalculateUsablePages()
        {
            long extent = Tablespace == null ? 0 : Tablespace.ExtentSize;
            if (Tablespace == null || Tablespace.SMS || extent <= 0)
            {
                UsablePages = TotalPages;
                return;
            }
            UsablePages = Math.Max(0, (TotalPages - extent) / extent * extent);
        }
    }
}
