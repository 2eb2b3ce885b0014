/*
 * Holds a federated function mapping: its name, server, function name, options and comment.
 * LoadFunctionMapping reads the first properties row, then the option rows under the mapping's
 * locator, appending each as a DBFunctionMappingOption. It returns false when either query gives
 * no rows and keeps whatever was already filled.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Mouseover;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DB
{
    [XmlRoot(ElementName = "FunctionMapping")]
    public sealed class DBFunctionMapping : DBObject
    {
        public DBFunctionMapping()
            : base()
        {
            // The options list is created here and has a private setter, so it is never null;
            // loads append to it without clearing it.
            this.FunctionMappingOptions = new List<DBFunctionMappingOption>();
        }

        public DBFunctionMapping(IConnection connection)
            : this()
        {
            this.Connection = connection;
        }

        public String Name { get; set; }
        public String Server { get; set; }
        public String Function { get; set; }
        public Boolean INFIX { get; set; }
        public IList<DBFunctionMappingOption> FunctionMappingOptions { get; private set; }
        public String Comment { get; set; }

        /// <summary>
        /// Only the first properties row is used. Function is FUNCNAME alone when FUNCSCHEMA is
        /// empty, otherwise schema and name joined by a dot, so SYSFUN and ABS give SYSFUN.ABS. A
        /// mapping with no options still returns false, even though its properties are already set.
        /// </summary>
        public bool LoadFunctionMapping(FunctionMappingTrl functionMappingTrl)
        {
            bool result = true;
            this.Connection = functionMappingTrl.Connection;

            FunctionMappingPropertyTrl trl = new FunctionMappingPropertyTrl(functionMappingTrl.Location + "/PROPERTIES", functionMappingTrl.Connection);
            trl.InvalidateCache();
            FastData.FastTable table = trl.FastTable;
            if (table.Rows.Count > 0)
            {
                FastData.FastRow row = table.Rows[0];
                Name = row["FUNCTION_MAPPING"].ToString().TrimEnd();
                Server = row["SERVERNAME"].ToString().TrimEnd();
                Comment = row["REMARKS"].ToString().TrimEnd();
                String schema = row["FUNCSCHEMA"].ToString().TrimEnd();
                if( String.IsNullOrEmpty(schema) == true)
                    Function = row["FUNCNAME"].ToString().TrimEnd();
                else
                    Function = schema + "." + row["FUNCNAME"].ToString().TrimEnd();

                FunctionMappingOptionsTrl trl1 = new FunctionMappingOptionsTrl(functionMappingTrl.Location + "/OPTIONS", functionMappingTrl.Connection);
                FastData.FastTable table1 = trl1.FastTable;
                if (table1.Rows.Count > 0)
                {
                    foreach (FastData.FastRow row1 in table1.Rows)
                    {
                        // Option and setting values are stored as they come, without trimming.
                        this.FunctionMappingOptions.Add(new DBFunctionMappingOption(row1["OPTION"].ToString(), row1["SETTING"].ToString()));
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
