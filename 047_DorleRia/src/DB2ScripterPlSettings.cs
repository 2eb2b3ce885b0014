using System;
using DorleRia.Schema.Common.Pl.Scripter;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2. Scripter
{
    /// <summary>
    /// <see cref="ScripterPlSettings"/>
    /// </summary>
    [Serializable]
    public class DB2ScripterPlSettings : ScripterPlSettings
    {
        /// <summary>
        /// <see cref="ScripterPlSettings"/>
        /// </summary>
        public DB2ScripterPlSettings() : base()
        {
        }        
    } // class DB2ScripterPlSettings
} // namespace DorleRia.Schema.DB2. Scripter
