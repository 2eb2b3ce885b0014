using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>What the LUW table editors' properties share: schema, tablespace, CCSID, comment and distribution.</summary>
    public class BaseTableProperties_LUW : BaseObjectProperties, IBaseTableProperties_LUW
    {
        public BaseTableProperties_LUW()
        {
        }

        public BaseTableProperties_LUW(IConnection connection)
        {
            Connection = connection;
        }

        /// <summary>The tablespaces a table's data can go to (regular and large ones).</summary>
        [Browsable(false)]
        [Unfiltered(true)]
        public ITrl TablespaceList
        {
            get
            {
                ITrl trl = Connection.TypeTrl;
                return new TablespaceRegularListTrl(trl.Location + "TABLESPACEREGULARLIST/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            }
        }

        /// <summary>
        /// Whether the chosen tablespace is system managed (SMS): its indexes and long data cannot
        /// go to other tablespaces then. False while no tablespace is chosen.
        /// </summary>
        [Browsable(false)]
        public bool TablespaceIsSMS
        {
            get
            {
                if (Tablespace == null || string.IsNullOrEmpty(Tablespace.Name) || Connection == null)
                    return false;
                FastTable table = TablespaceList.FastTable;
                if (table == null)
                    return false;
                foreach (FastRow row in table.Rows)
                {
                    if (string.Equals(Convert.ToString(row["TBSPACE"]).TrimEnd(), Tablespace.Name.TrimEnd(), StringComparison.Ordinal))
                        return Convert.ToString(row["TBSPACETYPE"]).TrimEnd() == "S";
                }
                return false;
            }
        }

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
