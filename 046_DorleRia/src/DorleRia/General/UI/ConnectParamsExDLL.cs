/*
 * Extends connection parameters with the database kind (zOS or LUW) and the server version, which
 * the DDL extraction dialog reads through its casts.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
       
namespace DorleRia.General.UI
{

    public class ConnectParamsExDLL : ConnectParams
    {
        private DBInd m_DBInd;

        private Version m_Version;


        public void SetDBInd(DBInd ind)
        {
            m_DBInd = ind;
        }

        public void SetDBInd(bool indzos)
        {
            m_DBInd = indzos ? DBInd.zOS : DBInd.LUW;
        }

        public DBInd GetDBInd
        {
            get
            {
                return m_DBInd;
            }
        }

        public void SetVersion(Version version)
        {
            m_Version = version;
        }

        /// <summary>
        /// A string without a dot is taken as a major number only: "11" gives 11.0.0, while "11.5"
        /// is parsed whole; a non-numeric string throws, and a null string throws on Contains.
        /// </summary>
        public void SetVersion(string version)
        {
            if (!version.Contains("."))
            {
                m_Version = new Version(Convert.ToInt32(version), 0, 0);
            }
            else
            {
                m_Version = new Version(version);
            }            
        }
        
        public Version GetVersion
        {
            get
            {
                return m_Version;
            }
        }
    }

}
