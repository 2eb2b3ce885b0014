/*
 * Holds one DB2ZOSEnvironment entry: an environment kind, an enabled flag and an ordered list of
 * connection names, together with enums for related bind options. Clone produces an independent
 * copy, and IsEquals compares two entries field by field, including the connection order.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using DorleRia.General.SysInterfaces;
    using DorleRia.Schema.Common.Pl;
    using DorleRia.Schema.Common.PlInterfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DB2ZOSEnvironment : ICloneable, ICNSComparable
    {
        private List<string> m_lConnections = new List<string>();
        private DB2ZOSEnvironment.EnvironmentInd m_indId;
        private bool m_bEnabled;

        public EnvironmentInd Id
        {
            get { return m_indId; }
            set { m_indId = value; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        /// <summary>
        /// There is no setter, so callers change the list in place, and Clone and IsEquals work on
        /// its current contents.
        /// </summary>
        public List<string> Connections
        {
            get { return m_lConnections; }
        }

        public object Clone()
        {
            DB2ZOSEnvironment oEnvironment = new DB2ZOSEnvironment();

            oEnvironment.m_indId      = m_indId;
            oEnvironment.m_bEnabled   = m_bEnabled;
            // A new list, so changes to the clone's connections do not reach this instance.
            oEnvironment.m_lConnections = new List<string>(m_lConnections);

            return oEnvironment;
        }

        public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
        {
            DB2ZOSEnvironment oEnvironment = oTarget as DB2ZOSEnvironment;
            // The as-cast yields null both for a null target and for another type, so both cases
            // throw ArgumentException instead of returning false.
            if (oEnvironment == null)
                throw new ArgumentException("Wrong type", "oTarget");

            if (oEnvironment.m_indId != m_indId || oEnvironment.m_bEnabled != m_bEnabled)
                return false;
            if (oEnvironment.m_lConnections.Count != m_lConnections.Count)
                return false;

            // The comparison is order-sensitive: ["A","B"] and ["B","A"] are not equal.
            for (int i = 0; i < m_lConnections.Count; i++)
            {
                if (oEnvironment.m_lConnections[i] != m_lConnections[i])
                    return false;
            }
            return true;
        }

        public enum EnvironmentInd
        {
            /// <summary>
            /// Zero value, so a new instance reports Unknown until Id is set.
            /// </summary>
            Unknown = 0,
            BATCH,
            CICS,
            DB2CALL,
            DLIBATCH,
            IMSBMP,
            IMSMPP,
            RRSAF,
            IMS,
            REMOTE
        }

        public enum ReleaseInd
        {
            Undefined = 0,
            COMMIT,
            DEALLOCATE, 
            INHERITFROMPLAN,
            /// <summary>
            /// NOT_SPECIFIED is an alias with the same value as Undefined.
            /// </summary>
            NOT_SPECIFIED = Undefined,
        }
        public enum DBProtocolInd
        {
            Undefined = 0,
            DRDA,
            PRIVATE,
            NOT_SPECIFIED = Undefined,
        }
        public enum DeferPrepareInd
        {
            Undefined = 0,
            DEFER,
            NODEFER,
            INHERITFROMPLAN,
            /// <summary>
            /// The explicit 4 follows INHERITFROMPLAN's implicit 3, so no value is shared;
            /// NOT_SPECIFIED again aliases 0.
            /// </summary>
            NO = 4,
            NOT_SPECIFIED = Undefined,
        }
    }
}
