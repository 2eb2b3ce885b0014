using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>What the LUW table editors' properties share: schema, tablespace, CCSID, comment and distribution.</summary>
    public class BaseTableProperties_LUW : BaseObjectProperties, IBaseTableProperties_LUW
    {
        [Browsable(false)]
        public string Schema { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl Tablespace { get; set; }

        [Browsable(false)]
        public Table.EncodingEnum CCSID { get; set; }

        [Browsable(false)]
        public string Comment { get; set; }

        /// <summary>Whether the table is distributed by hash over the database partitions.</summary>
        [Browsable(false)]
        public virtual bool IsHashDistributed { get; set; }
    }
}
