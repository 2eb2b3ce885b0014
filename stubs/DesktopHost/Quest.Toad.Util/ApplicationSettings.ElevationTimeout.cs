// Stand-in for the desktop application host framework (not in the repository): the options the DB2 parts read.
using System;

namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Seconds an idle helper process started without elevation is kept.</summary>
        public int ElevationTimeout { get; set; } = 300;
    }
}
