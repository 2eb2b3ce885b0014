/*
 * Holds one DB2 for z/OS dataset template as a flat set of string options and turns them into a
 * name-to-value dictionary. As a node it reports itself as a DSTemplate item for DB2 z/OS, and the
 * parent link and the remaining node behaviour come from the base class.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

using DorleRia.General.SysInterfaces;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract()]
    class CNS2DatasetsTemplates : CNS2NodeWithParentLink
    {
        #region Properties



        /// <summary>
        /// Every option is kept as an unparsed string and nothing here checks it, so numeric
        /// options such as PQTY or GDGLIMIT may hold any text or null.
        /// </summary>
        public string DatasetTemplateName { get; set; }
        
        public string NAME { get; set; }
        
        public string CREATEDBY { get; set; }
        
        public string MODIFIEDBY { get; set; }
        
        public string DSNMASK { get; set; }
        
        public string DISPSTATUS { get; set; }
        
        public string DISPNORMAL { get; set; }
        
        public string DISPABNORMAL { get; set; }
        
        public string DEVICETYPE { get; set; }
        
        public string MODELDCB { get; set; }
        
        public string BUFNO { get; set; }
        
        public string VOLCOUNT { get; set; }
        
        public string DATACLAS { get; set; }
        
        public string MGMTCLAS { get; set; }
        
        public string STORCLAS { get; set; }
        
        public string DSVOLSER { get; set; }
        
        public string GDGLIMIT { get; set; }
        
        public string EXPDL { get; set; }
        
        public string RETPD { get; set; }
        
        public string UNITTYPE { get; set; }
        
        public string PQTY { get; set; }
        
        public string SQTY { get; set; }
        
        public string SPACEUNIT { get; set; }
        
        public string PCTPRIMARY { get; set; }
        
        public string PCTSECONDARY { get; set; }
        
        public string MAXPRIMARY { get; set; }
        
        public string NBRSECONDARY { get; set; }
        
        public string UNITCOUNT { get; set; }
        
        public string STACK { get; set; }
        
        public string JES3DD { get; set; }
        
        public string TRTCH { get; set; }
        
        public string LIMITMAX { get; set; }
        
        public string LIMITUNIT { get; set; }
        
        public string LIMITNEW { get; set; }



        #endregion

        /// <summary>
        /// Builds a new dictionary on each call with 34 entries, one per property, each keyed by
        /// the exact property name, so callers can change the result without touching the node.
        /// Unset properties appear with null values rather than being left out. The collection
        /// initializer adds entries one by one, so a new option needs its own entry here to show
        /// up, and a key used twice would throw ArgumentException at runtime.
        /// </summary>
        public IDictionary<string, string> GetDictionaryOptions()
        {
            return new Dictionary<string, string>()
            {
                {"DatasetTemplateName", DatasetTemplateName},
                {"NAME", NAME},
                {"CREATEDBY", CREATEDBY},
                {"MODIFIEDBY", MODIFIEDBY},
                {"DSNMASK", DSNMASK},
                {"DISPSTATUS", DISPSTATUS},
                {"DISPNORMAL", DISPNORMAL},
                {"DISPABNORMAL", DISPABNORMAL},
                {"DEVICETYPE", DEVICETYPE},
                {"MODELDCB", MODELDCB},
                {"BUFNO", BUFNO},
                {"VOLCOUNT", VOLCOUNT},
                {"DATACLAS", DATACLAS},
                {"MGMTCLAS", MGMTCLAS},
                {"STORCLAS", STORCLAS},
                {"DSVOLSER", DSVOLSER},
                {"GDGLIMIT", GDGLIMIT},
                {"EXPDL", EXPDL},
                {"RETPD", RETPD},
                {"UNITTYPE", UNITTYPE},
                {"PQTY", PQTY},
                {"SQTY", SQTY},
                {"SPACEUNIT", SPACEUNIT},
                {"PCTPRIMARY", PCTPRIMARY},
                {"PCTSECONDARY", PCTSECONDARY},
                {"MAXPRIMARY", MAXPRIMARY},
                {"NBRSECONDARY", NBRSECONDARY},
                {"UNITCOUNT", UNITCOUNT},
                {"STACK", STACK},
                {"JES3DD", JES3DD},
                {"TRTCH", TRTCH},
                {"LIMITMAX", LIMITMAX},
                {"LIMITUNIT", LIMITUNIT},
                {"LIMITNEW",LIMITNEW}
                

            };
        }

        #region ICNSNode Members

        /// <summary>
        /// Node kind used by the shared model code; DBType below ties the template to DB2 for z/OS.
        /// </summary>
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.DSTemplate;
            }
        }
        public override DBInd DBType
        {
            get
            {
                return DBInd.DB2ZOS;
            }
        }

        #endregion
    }
}
