// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Quest.Toad.Util
{
    /// <summary>What the installed edition offers: its data folders and the facilities listed for a product feature.</summary>
    public partial class ProductIdentity
    {
        private static readonly ProductIdentity instance = new ProductIdentity();
        public static ProductIdentity Instance { get { return instance; } }

        /// <summary>The folder of the local hub's database files.</summary>
        public string InternalDatabaseDataDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "datahub", "data"); }
        }

        /// <summary>The same folder as the 5.6 hub kept it.</summary>
        public string InternalDatabaseDataDirectory_v56
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "datahub", "data"); }
        }

        /// <summary>The facilities registered for a feature: "HUBProvider/&lt;TYPE&gt;" gives a facility named &lt;TYPE&gt;.</summary>
        public IEnumerable<Facility> GetProductSpecificFacilitys(string feature)
        {
            string prefix = feature + "/";
            return FacilityFactory.GetFacilities(prefix).Select(f => new Facility(f.Name.Substring(prefix.Length), f.ImplementationType)).ToList();
        }
    }
}
