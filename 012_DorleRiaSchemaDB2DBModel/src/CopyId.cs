/*
 * Identifies a copied package by the inherited name, collection and location plus a COPYVER string
 * and a copy option. Clone copies those five values, and IsEquals adds the two extra ones to the
 * base comparison.
 */
using System;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed class CopyId : CNS2Plan_ZOS.PackageId
    {
        public CopyOptonsInd Optons
        {
            get => m_indCopyOptons;
            set => m_indCopyOptons = value;
        }
        public string COPYVER
        {
            get => m_sCOPYVER;
            set => m_sCOPYVER = value;
        }

        public enum CopyOptonsInd
        {
            Undefined = 0,
            COMPOSITE = 1,
            COMMAND = 2,
            /// <summary>
            /// Alias with the same value as Undefined, so the two compare equal.
            /// </summary>
            None = Undefined,
        }

        public object Clone()
        {
            CopyId oClone = new CopyId
            {
                Name = Name,
                Collection = Collection,
                Location = Location,
                m_sCOPYVER = m_sCOPYVER,
                m_indCopyOptons = m_indCopyOptons
            };
            return oClone;
        }

        /// <summary>
        /// Throws ArgumentException for any other type, null included, instead of returning false.
        /// </summary>
        public override bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
        {
            CopyId oSecond = oTarget as CopyId;
            if (oSecond == null)
                throw new System.ArgumentException("Wrong type.", "oTarget");
            if (base.IsEquals(oTarget) &&
                oSecond.m_sCOPYVER == m_sCOPYVER &&
                oSecond.m_indCopyOptons == m_indCopyOptons)
                return true;
            return false;
        }

        private string m_sCOPYVER;
        private CopyOptonsInd m_indCopyOptons;
    }
}
