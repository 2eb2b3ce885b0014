// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The fields of one hub data-source object (its columns as the hub describes them) and its nested table.</summary>
    public class AuxTableData
    {
        public List<AuxFieldData> Fields { get; } = new List<AuxFieldData>();
        public AuxSubTableData SubTable { get; set; }
        /// <summary>Some parameterized fields have no value yet.</summary>
        public bool MissingParameters { get; set; }

        /// <summary>The node of an object of a list.</summary>
        public static ITrl CreateTrl(ITrl tableListTrl, string objectName)
        {
            return new AuxTableTrl(tableListTrl.Location + "/" + TrlParser.Encode(objectName), tableListTrl.Connection);
        }

        /// <summary>The fields of the object (read from the hub table's columns), kept until refreshed.</summary>
        public static AuxTableData GetData(ITrl trl, string name, bool refresh)
        {
            var data = refresh ? null : AuxillaryCache.FetchExistingObject(trl, "remote") as AuxTableData;
            if (data != null) return data;
            data = new AuxTableData();
            var parser = new TrlParser(trl);
            string database = parser.Schema ?? trl.Connection.CurrentSchema(trl.Connection.Db());
            using (IDataReader reader = trl.Connection.Query("SELECT column_name, column_type, is_nullable, numeric_precision, numeric_scale FROM information_schema.columns WHERE table_schema = ? AND table_name = ? ORDER BY ordinal_position", database, name))
                while (reader.Read())
                    data.Fields.Add(new AuxFieldData
                    {
                        RemoteFieldName = reader.GetString(0),
                        LocalFieldName = reader.GetString(0),
                        LocalDataObject = name,
                        DataType = reader.GetString(1),
                        AllowNulls = string.Equals(reader.GetString(2), "YES", StringComparison.OrdinalIgnoreCase),
                        Size = reader.IsDBNull(3) ? 0 : Convert.ToInt32(reader.GetValue(3)),
                        Scale = reader.IsDBNull(4) ? 0 : Convert.ToInt32(reader.GetValue(4)),
                    });
            AuxillaryCache.Store(trl.Location, "remote", data);
            return data;
        }
    }
}
