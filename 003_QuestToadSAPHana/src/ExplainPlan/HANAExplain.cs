/*
 * Runs an SAP HANA EXPLAIN PLAN for one SQL text and turns the rows it leaves in
 * explain_plan_table into a nested XML tree of PlanElement nodes. It also keeps the root subtree
 * cost and the raw rows as a DataTable. Explain drives everything: it tags the plan with a fresh
 * statement name, reads the rows back ordered by level, and hands them to GenerateXml, which
 * indexes operators by id and recurses through CreateXmlElement; it then deletes its rows. Any
 * exception ends in FormatError, which puts an error document in ExplainXML instead. The column
 * definitions and metadata XML are static, read from files under the application directory on
 * first use and cached.
 */
using Quest.Toad.Db;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Exceptions;

namespace Quest.Toad.SAPHana.ExplainPlan
{
    public class HANAExplain : IDisposable
    {
        /// <summary>
        /// Starts empty and afterwards holds either the plan XML or the error XML from the last
        /// Explain call.
        /// </summary>
        private string explainXml = string.Empty;
        private static string explainPlanColDefs;
        private static string explainPlanMetaData;
        private DataTable rawDataTable;

        /// <summary>
        /// Subtree cost of the row with no parent; it keeps its previous value when Explain fails
        /// before a root row is read.
        /// </summary>
        private double rootCost;

        public void Explain(Connection conn, string text, string currentSchema, object[] parameters)
        {
            // A new GUID as the statement name lets this call find and delete only its own rows in
            // the shared explain_plan_table.
            string statementName = Guid.NewGuid().ToString();
            string sqlEID = string.Format("explain plan set statement_name = '{0}' for {1}", statementName, text);
            // Ordering by level puts each parent operator before its children, which GenerateXml
            // needs so it can attach a child to an already indexed parent.
            string sqlExplainTbl = string.Format("select * from explain_plan_table where statement_name = '{0}' order by level asc, position asc", statementName);
            string sqlClearPlan = string.Format("delete from explain_plan_table where statement_name = '{0}'", statementName);

            // Set before the try so that Sql is available even when the explain fails.
            Sql = text;

            IDbConnection specCon = null;
            try
            {
                specCon = conn.DbWithoutTransaction();
                // The schema is set on the same connection that runs the explain, so unqualified
                // names in text resolve against currentSchema.
                conn.ChangeSchema(specCon, currentSchema);
                conn.Execute(specCon, sqlEID, parameters);

                using (var adap = conn.Adapter(specCon, sqlExplainTbl, null)) {
                    using (var table = new FastTable()) {
                        adap.Fill(table);
                        GenerateXml(table);
                        // The DataTable is taken before the FastTable is disposed at the end of
                        // the using block.
                        rawDataTable = table.GetDataTable();
                    }
                }
                
                // Removes this call's rows, and runs only after the XML has been built.
                conn.Execute(specCon, sqlClearPlan, null);
            }
            catch (Exception e)
            {
                // Any failure becomes an error document rather than an exception to the caller,
                // including an empty result, which leaves no entry for rootId in GenerateXml.
                FormatError(e.Message);
            }
            finally 
            {
                if (specCon != null)
                {
                    // The connection from DbWithoutTransaction is released whether or not the
                    // explain succeeded.
                    conn.Release(specCon);
                }
            }         
        }

        public void Dispose()
        {
            // After disposal RawDataTable returns null, while ExplainXML, Sql and TotalCost stay
            // readable.
            if (rawDataTable != null)
            {
                rawDataTable.Dispose();
                rawDataTable = null;
            }
        }

        public double TotalCost
        {
            get { return rootCost; }
        }

        public string Sql { get; private set; }

        public string ExplainXML
        {
            get { return explainXml; }
        }

        public DataTable RawDataTable
        {
            get { return rawDataTable; }
        }

        public static string ExplainPlanColDefs
        {
            // Loaded on first access and cached. If the file is missing, BaseException is thrown
            // and the next access tries again, because nothing was stored.
            get { return explainPlanColDefs ?? (explainPlanColDefs = LoadPlanColDefFile()); }
        }

        public static string ExplainPlanMetaData
        {
            get { return explainPlanMetaData ?? (explainPlanMetaData = LoadMetaDataFile()); }
        }

        #region private methods

        private string GetFriendlyName(HanaOperatorType operatorType)
        {
            // Reads OperatorFriendlyNameAttribute from the enum field of the same name and falls
            // back to the enum name itself, so UNKNOWN shows as 'UNKNOWN' unless that field
            // carries the attribute.
            MemberInfo[] members = typeof(HanaOperatorType).GetMember(operatorType.ToString());
            if (members != null && members.Length > 0)
            {
                object[] attribs = members[0].GetCustomAttributes(typeof(OperatorFriendlyNameAttribute), false);
                if (attribs != null && attribs.Length > 0)
                {
                    return ((OperatorFriendlyNameAttribute)attribs[0]).Name;
                }
            }

            return operatorType.ToString();
        }

        private HanaOperatorType GetOperatorType(string operatorName)
        {
            if (!string.IsNullOrEmpty(operatorName))
            {
                // Case is ignored. An argument list in parentheses is cut off together with the
                // character just before '(': 'Hash Join (x)' has '(' at index 10, and Substring(0,
                // 9) gives 'HASH JOIN'.
                var name = operatorName.Trim().ToUpper();
                int result = name.IndexOf('(');
                if (result > 0)
                {
                    name = name.Substring(0, result - 1);
                }

                switch (name)
                {
                    case "COLUMN SEARCH":
                        return HanaOperatorType.ColumnSearch;
                    case "LIMIT":
                        return HanaOperatorType.Limit;
                    case "ORDER BY":
                        return HanaOperatorType.OrderBy;
                    case "HAVING":
                        return HanaOperatorType.Having;
                    case "GROUP BY":
                        return HanaOperatorType.GroupBy;
                    case "DISTINCT":
                        return HanaOperatorType.Distinct;
                    case "FILTER":
                        return HanaOperatorType.Filter;
                    case "JOIN":
                        return HanaOperatorType.Join;
                    case "COLUMN TABLE":
                        return HanaOperatorType.ColumnTable;
                    case "MULTIPROVIDER":
                        return HanaOperatorType.Multiprovider;
                    case "ROW SEARCH":
                        return HanaOperatorType.RowSearch;
                    case "MERGE AGGREGATION":
                        return HanaOperatorType.MergeAggregation;
                    case "UNION ALL":
                        return HanaOperatorType.UnionAll;
                    case "MATERIALIZED UNION ALL":
                        return HanaOperatorType.MaterializedUnionAll;
                    case "BTREE INDEX JOIN":
                        return HanaOperatorType.BtreeIndexJoin;
                    case "CPBTREE INDEX JOIN":
                        return HanaOperatorType.CpbtreeIndexJoin;
                    case "HASH JOIN":
                        return HanaOperatorType.HashJoin;
                    case "NESTED LOOP JOIN":
                        return HanaOperatorType.NestedLoopJoin;
                    case "MIXED INVERTED INDEX JOIN":
                        return HanaOperatorType.MixedInvertedIndexJoin;
                    case "BTREE INDEX SEARCH":
                        return HanaOperatorType.BtreeIndexSearch;
                    case "CPBTREE INDEX SEARCH":
                        return HanaOperatorType.CpbtreeIndexSearch;
                    case "TABLE SCAN":
                        return HanaOperatorType.TableScan;
                    case "AGGR TABLE":
                        return HanaOperatorType.AggrTable;
                    case "MONITOR SEARCH":
                        return HanaOperatorType.MonitorSearch;
                    case "MONITOR SCAN":
                        return HanaOperatorType.MonitorScan;
                }
            }
            // Null, empty or unmatched names all yield UNKNOWN.
            return HanaOperatorType.UNKNOWN;
        }

        static string LoadFile(string relativePath)
        {
            var s = new StringBuilder();
            string path = Quest.Toad.Util.Global.ApplicationDirectory + relativePath;
            if (File.Exists(path))
            {
                using (var sr = new StreamReader(path))
                {
                    string line;
                    // Reading line by line with AppendLine rewrites the line endings to
                    // Environment.NewLine and ends the text with one.
                    while ((line = sr.ReadLine()) != null)
                    {
                        s.AppendLine(line);
                    }
                }
            }
            else
            {
                throw new BaseException(Quest.Toad.Util.Global.GetString("File {0} not found.", path));
            }
            return s.ToString();
        }

        private static string LoadPlanColDefFile()
        {
            return LoadFile(@"Plugins\SAP\coldefsHANA.xml");
        }

        private static string LoadMetaDataFile()
        {
            return LoadFile(@"Plugins\SAP\HANAExplainMetadata.xml");
        }

        private void GenerateXml(FastTable table)
        {         
            // Maps each operator_id to its row and to the ids of its direct children, in the order
            // the rows arrive.
            var operatorInfo = new Dictionary<int, Tuple<FastRow, List<int>>>();
            // Stays 1 if no row has a null parent_operator_id.
            var rootId = 1;

            foreach (FastRow row in table.Rows)
            {
                int operatorId = Convert.ToInt32(row["operator_id"]);
                var parentOperatorId = row["parent_operator_id"];
                var value = new Tuple<FastRow, List<int>>(row, new List<int>());
                // Because this is an indexer assignment, a repeated operator_id replaces the
                // earlier row along with the child list gathered for it.
                operatorInfo[operatorId] = value;

                if (parentOperatorId == null || parentOperatorId is DBNull)
                {
                    rootId = operatorId;
                    // A missing root cost counts as 0; the decimal is converted to double for
                    // TotalCost.
                    var cost = (row["subtree_cost"] == null || row["subtree_cost"] is DBNull)
                        ? decimal.Zero
                        : Convert.ToDecimal(row["subtree_cost"]);
                    rootCost = (double) cost;
                }
                else
                {
                    // This parent lookup relies on the level ordering in Explain having already
                    // added the parent.
                    operatorInfo[Convert.ToInt32(parentOperatorId)].Item2.Add(operatorId);
                }
            }

            var xml = new XmlDocument();
            var rootNode = xml.CreateElement("ExplainPlan");
            var node1 = xml.CreateElement("PlanElements");
            xml.AppendChild(rootNode);
            rootNode.AppendChild(node1);          
            // The result is ExplainPlan > PlanElements > one root PlanElement, with all
            // descendants nested below it.
            node1.AppendChild(CreateXmlElement(xml, rootId, operatorInfo));

            explainXml = xml.OuterXml;
        }

        /// <summary>
        /// Builds one PlanElement for the given id and recurses depth-first through its children.
        /// Each child is nested inside the element's own PlanElements child, which is present even
        /// for leaves.
        /// </summary>
        private XmlElement CreateXmlElement(XmlDocument xml, int rootId, Dictionary<int, Tuple<FastRow, List<int>>> dictOperatorId)
        {
            var item = dictOperatorId[rootId];
            FastRow row = item.Item1;
            var operatorId = (row["operator_id"] == null || row["operator_id"] is DBNull)
                ? (int?)null
                : Convert.ToInt32(row["operator_id"]);
            var operatorName = GetOperatorType(row["operator_name"].ToString());
            var cost = (row["subtree_cost"] == null || row["subtree_cost"] is DBNull)
                ? (decimal?) null
                : Convert.ToDecimal(row["subtree_cost"]);
            var tableSize = (row["table_size"] == null || row["table_size"] is DBNull)
                ? (decimal?) null
                : Convert.ToDecimal(row["table_size"]);
            var outputSize = (row["output_size"] == null || row["output_size"] is DBNull)
                ? (decimal?) null
                : Convert.ToDecimal(row["output_size"]);
           
            var element = xml.CreateElement("PlanElement");
            var node2 = xml.CreateElement("PlanElements");
            // A null operator_id gives an empty id attribute, since an empty Nullable<int> prints
            // as an empty string.
            element.SetAttribute("id", operatorId.ToString());
            element.SetAttribute("operation", GetFriendlyName(operatorName));
            element.SetAttribute("operator_details", row["operator_details"].ToString());
            element.SetAttribute("execution_engine", row["execution_engine"].ToString());
            element.SetAttribute("schema_name", row["schema_name"].ToString());
            element.SetAttribute("table_name", row["table_name"].ToString());
            element.SetAttribute("table_type", row["table_type"].ToString());
            // Numbers use the invariant culture, so a cost of 1.5 is written '1.5' in every
            // locale; null or DBNull values give an empty attribute.
            element.SetAttribute("subtree_cost", cost.HasValue ? cost.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
            element.SetAttribute("table_size", tableSize.HasValue ? tableSize.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
            element.SetAttribute("output_size", outputSize.HasValue ? outputSize.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
            element.AppendChild(node2);


            foreach (var childOperatorId in item.Item2)
            {
                node2.AppendChild(CreateXmlElement(xml, childOperatorId, dictOperatorId));
            }           
            return element;
        }

        private void FormatError(string msg)
        {
            // The error document has a single PlanElement with id 1 and the message in error_h,
            // placed directly under ExplainPlan without a PlanElements wrapper.
            var xml = new XmlDocument();
            var rootNode = xml.CreateElement("ExplainPlan");
            xml.AppendChild(rootNode);
            var node1 = xml.CreateElement("PlanElement");
            node1.SetAttribute("id", "1");
            node1.SetAttribute("error_h", msg);
            rootNode.AppendChild(node1);
            explainXml = xml.OuterXml;
        }

        #endregion
    }

    /// <summary>
    /// GetFriendlyName reads this from HanaOperatorType fields to get display names; fields are the
    /// only allowed target.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class OperatorFriendlyNameAttribute : Attribute
    {
        public OperatorFriendlyNameAttribute(string friendlyName)
        {
            Name = friendlyName;
        }
        public string Name { get; private set; }
    }
}
