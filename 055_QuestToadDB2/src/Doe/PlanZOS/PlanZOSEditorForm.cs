/*
 * The z/OS plan editor gathers DBRM member names, DBRM libraries and packages into lists that the
 * Add methods append to. It also records how connection types are enabled, and maps catalog
 * environments to connection types through the package editor's mapping.
 */
using System.Collections.Generic;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Doe.PackageZOS;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
    /// <summary>The z/OS plan editor (BIND / REBIND PLAN): members, libraries, packages and connections.</summary>
    public class PlanZOSEditorForm : DB2BaseDoeForm
    {
        /// <summary>How the connection types on the connections page are offered.</summary>
        public enum EnableButtonIndex
        {
            EnableAll,
            EnableSelected,
            DisableSelected
        }

        /// <summary>
        /// These lists keep insertion order and accept duplicates; no value is checked here.
        /// </summary>
        public List<string> DBRMNames { get; } = new List<string>();
        public List<string> DBRMLibraries { get; } = new List<string>();
        public List<PlanPackage> Packages { get; } = new List<PlanPackage>();

        /// <summary>
        /// Starts as EnableAll, the enum's default value, until SetConnEnable is called.
        /// </summary>
        public EnableButtonIndex ConnectionEnable { get; private set; }

        public void AddDBRMName(string name)
        {
            DBRMNames.Add(name);
        }

        public void AddDBRMLibrary(string library)
        {
            DBRMLibraries.Add(library);
        }

        public void AddPackage(string location, string collection, string name)
        {
            // Each call wraps the three parts in a new PlanPackage, passed in location,
            // collection, name order.
            Packages.Add(new PlanPackage(location, collection, name));
        }

        public void SetConnEnable(EnableButtonIndex index)
        {
            ConnectionEnable = index;
        }

        /// <summary>The connection type of a catalog environment.</summary>
        public ConnectionTypeEnum SetSelectedConnection(DB2ZOSEnvironment.EnvironmentInd environment)
        {
            // This reuses the package editor's switch, so both editors map environments alike,
            // with unmatched ones giving Unknown.
            return PackageZOSEditorForm.ToConnectionType(environment);
        }
    }
}
