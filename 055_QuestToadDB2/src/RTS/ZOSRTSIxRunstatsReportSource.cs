/*
 * A list of index runstats report rows that also exposes a product caption.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.DB2.RTS
{
    public class ZOSRTSIxRunstatsReportSource : List<ZOSRTSIxRunstatsReportItem>
    {
        public string ProductName
        {
            get
            {
                // Joins the entry assembly's name and four-part version with a space.
                return String.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
        }
    }
}
