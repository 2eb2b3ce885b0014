/*
 * Identifies a deploy source package by the inherited name, collection and location plus a COPYVER
 * string. Clone copies all four values, and IsEquals adds COPYVER to the base comparison, passing
 * the settings on.
 */
using System;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed class DeployId : CNS2Plan_ZOS.PackageId
    {
        public string COPYVER
        {
            get => m_sCOPYVER;
            set => m_sCOPYVER = value;
        }

        public object Clone()
        {
            DeployId oClone = new DeployId
            {
                Name = Name,
                Collection = Collection,
                Location = Location,
                m_sCOPYVER = m_sCOPYVER
            };
            return oClone;
        }

        /// <summary>
        /// Throws ArgumentException for any other type, null included, instead of returning false.
        /// </summary>
        public override bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
        {
            DeployId oSecond = oTarget as DeployId;
            if (oSecond == null)
                throw new System.ArgumentException("Wrong type.", "oTarget");
            if (base.IsEquals(oTarget, plSettings) &&
                oSecond.m_sCOPYVER == m_sCOPYVER)
                return true;
            return false;
        }

        private string m_sCOPYVER;
    }
}
