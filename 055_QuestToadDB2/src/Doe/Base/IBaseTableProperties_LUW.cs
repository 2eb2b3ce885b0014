/*
 * Defines LUW table settings (encoding, tablespace, hash distribution, schema and comment), plus a
 * PropertiesUpdated event that subscribers can attach to.
 */
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.Doe.Base
{
    internal interface IBaseTableProperties_LUW : IHasComment
    {
        Table.EncodingEnum CCSID { get; set; }
        ITrl Tablespace { get; set; }
        bool IsHashDistributed { get; set; }
        string Schema { get; set; }
        event EventHandler PropertiesUpdated;
    }
}
