/*
 * Builds SQL Server execution plans for the explain-plan feature and converts them into the
 * application's plan XML. Explain gets an estimated plan by turning SHOWPLAN_XML on, running the
 * statement with declared parameters prepended, and filling the returned plan into the dataset.
 * AddActualExecutionPlan instead recognises a showplan column in an ordinary result produced by
 * SQL wrapped with IncludeActualExecutionPlan. Either way the raw XML lands in the first cell of
 * the dataset's first table, and ConvertToQExplainXml transforms it with SqlServerPlanConverter,
 * appends missing-index suggestions and records the total cost. Failures are stored as a small
 * error XML document, which the conversion returns in place of a plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Exceptions;
using Quest.Toad.ExplainPlan;
using Quest.Toad.Db;
using Quest.Toad.QueryBuilder;

using System.Xml;
using System.Xml.Linq;
using System.Data.SqlClient;
using Quest.FastData;
using System.Globalization;
using Quest.Toad.Util;
using System.Web;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common;


namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// Summary description for SqlServerExplain.
    /// </summary>
    public sealed class SqlServerExplain : BaseExplainPlan, IDisposable
    {

        #region Constructors
        public SqlServerExplain()
        {
        }
        #endregion

        #region Explain Plan Dataset
        /// <summary>
        /// Holds the raw plan, with the showplan XML in the first cell of its first table. It is
        /// replaced by each Explain or actual-plan capture and released by Dispose.
        /// </summary>
        private DataSet dataset;

        #endregion

        #region Public Methods

        public override IEnumerable<ExplainIndexInfo> GetMissingIndexesFromXml(XElement xeMissingIndexes, IConnection iconnection)
        {
            // The default namespace is read from the first child node so the lookups below use the
            // showplan namespace; that node must be an element for the cast.
            XElement xeMissingIndex = (XElement)xeMissingIndexes.FirstNode;
            if (xeMissingIndex != null)
            {
                string sDatabaseName;
                string sSchemaName;
                string sTableName;
                string sColumnName;

                XNamespace xnspDefault = xeMissingIndex.GetDefaultNamespace();

                // Produces one result per MissingIndex inside each direct MissingIndexGroup child,
                // and each result gets a fresh Guid as its ID.
                foreach (XElement xeMissingIndexPar in xeMissingIndexes.Elements(xnspDefault + "MissingIndexGroup").Elements(xnspDefault + "MissingIndex"))
                {
                    SqlServerExplainIndexInfo indexInfo = new SqlServerExplainIndexInfo();
                    indexInfo.ID = Guid.NewGuid();

                    // The Database, Schema and Table attributes must be present, or reading Value
                    // throws.
                    ScriptUtils.ParseNameInScript(xeMissingIndexPar.Attribute("Database").Value, out sDatabaseName);
                    ScriptUtils.ParseNameInScript(xeMissingIndexPar.Attribute("Schema").Value, out sSchemaName);
                    ScriptUtils.ParseNameInScript(xeMissingIndexPar.Attribute("Table").Value, out sTableName);
                    indexInfo.DatabaseName = sDatabaseName;
                    indexInfo.SchemaName = sSchemaName;
                    indexInfo.ParentName = sTableName;

                    // Key columns list EQUALITY groups before INEQUALITY groups, so the sample
                    // plan below yields CategoryID, MinimumOrderQty, then EndDate. The query is
                    // deferred and reads the XML whenever ColumnNames is enumerated.
                    IEnumerable<String> lsValues = (
                        from xeColumnGroupPar in xeMissingIndexPar.Elements(xnspDefault + "ColumnGroup")
                        where xeColumnGroupPar.Attribute("Usage").Value == "EQUALITY"
                        select xeColumnGroupPar).Concat(
                        from xeColumnGroupPar in xeMissingIndexPar.Elements(xnspDefault + "ColumnGroup")
                        where xeColumnGroupPar.Attribute("Usage").Value == "INEQUALITY"
                        select xeColumnGroupPar).SelectMany(
                        xeColumnGroupPar =>
                            xeColumnGroupPar.Elements(xnspDefault + "Column").Select(xeColumnPar =>
                            {
                                ScriptUtils.ParseNameInScript(xeColumnPar.Attribute("Name").Value, out sColumnName);
                                return sColumnName;
                            }));
                    
                    indexInfo.ColumnNames = lsValues;

                    // INCLUDE groups become the included columns, for example ListPrice in the
                    // sample plan.
                    IEnumerable<String> lsInclude = (
                        from xeColumnGroupPar in xeMissingIndexPar.Elements(xnspDefault + "ColumnGroup")
                        where xeColumnGroupPar.Attribute("Usage").Value == "INCLUDE"
                            select xeColumnGroupPar).SelectMany(
                        xeColumnGroupPar =>
                            xeColumnGroupPar.Elements(xnspDefault + "Column").Select(xeColumnPar =>
                            {
                                ScriptUtils.ParseNameInScript(xeColumnPar.Attribute("Name").Value, out sColumnName);
                                return sColumnName;
                            }));

                    indexInfo.IncludedColumnNames = lsInclude;


                    // Results are yielded one at a time, so this method runs lazily as the caller
                    // enumerates.
                    yield return indexInfo;
                }

            }
        }



        public override string GetMissingIndexesImpactMessageFromXml(XElement xeMissingIndexes, IConnection iconnection)
        {
            // Only the first MissingIndexGroup's Impact is reported; Impact="99.9959" gives
            // "Missing index impact is 99.9959%".
            String sMessage = Global.GetString("Missing index impact is {0}%");


            String sImpact = null;


            XElement xeMissingIndex = (XElement)xeMissingIndexes.FirstNode;
            if (xeMissingIndex != null)
            {
                XNamespace xnspDefault = xeMissingIndex.GetDefaultNamespace();
                XElement xeMissingIndexGroup = xeMissingIndexes.Element(xnspDefault + "MissingIndexGroup");
                if (xeMissingIndexGroup != null)
                    sImpact = xeMissingIndexGroup.Attribute("Impact").Value;

            }
            // Returns null when the element has no child node or no MissingIndexGroup.
            sMessage = (sImpact == null) ? null : String.Format(sMessage, sImpact);
            return sMessage;
        }




        #endregion

        #region Public Properties


        //Get the XML version of the Metadata... required by plugin

        /**
         * Method to get the MS Explain Plan Metadata file and pass back as string
         */
        public static string ExplainPlanMetaData
        {
            get
            {
                // Loaded from disk on first access and cached in the static field that the loader
                // fills. A missing file throws on every access until it exists.
                string sResult = metadataStr ?? LoadMetaDataFile();
                return sResult;
            }
        }

        /**
         * Method to get the MS Explain Plan Column Definition file and pass back as string
         */
        public static string ExplainPlanColDefs
        {
            get
            {
                // Uses the same lazy, cached loading as ExplainPlanMetaData, for the column
                // definition file.
                string sResult = columndefsMSstr ?? LoadPlanColDefFile();
                return sResult;
            }
        }

        static private string columndefsMSstr = null;
        static private string metadataStr = null;


        public string Sql
        {
            get { return sqlText; }
            set { sqlText = value; }
        }

        private string sqlText = String.Empty;

        public DataTable RawDataTable
        {
            get
            {
                // Null until a plan has been captured, or when the dataset has no tables.
                return (dataset != null && dataset.Tables.Count > 0 ? dataset.Tables[0] : null);
            }
        }

        public string DataSetAsExplainXML
        {
            get
            {
                // Recomputed on every read, which also refreshes TotalCost and may store an error.
                string sResult = ConvertToQExplainXml();
                return sResult;
            }
        }

        public double TotalCost
        {
            get
            {
                // Set only by a successful conversion; otherwise it keeps its last value.
                return totalCost;
            }
        }
        #endregion

        #region Public Methods

        public void Explain(Connection connection, string text, string currentSchema, object[] parameters)
        {
            try
            {
                if (connection == null)
                    throw new ArgumentNullException("connection");

                if (text == null)
                {
                    throw new ArgumentNullException("text");
                }

                // The trimmed text is also what Sql returns, so whitespace-only input is rejected
                // below.
                sqlText = text.Trim();

                if (sqlText.Length == 0)
                {
                    throw new ArgumentException("SQL statement was empty for explain request. Please high light sql statement.");
                }

                // A new dataset replaces any earlier plan before anything runs; if the statement
                // fails, it stays empty.
                dataset = new DataSet("Explain Plan");

                // SET SHOWPLAN_XML ON is sent first on the adapter's command. While it is on, SQL
                // Server returns the plan for each statement instead of executing it.
                ToadDataAdapter adapter = connection.Adapter(
                    ConnectionType.OLEDB,
                    ConstStrings.SET_SHOWPLAN_XML_ON + " ",
                   null
                    );

                adapter.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                //prepare the command with relevant substitutions
                string tempSql = SqlBuilder.EvaluateSql(connection, sqlText);

                // The same command object is reused so the statement runs under the showplan
                // setting just applied.
                adapter.DbDataAdapter.SelectCommand.CommandText = tempSql;

                if (parameters != null)
                {
                    StringBuilder parmString = new StringBuilder(tempSql);

                    // Each parameter must be a SqlParameter. Both strings are inserted at position
                    // 0, set first and then declare, so declare ends up above set: @id of type Int
                    // with value 5 gives "declare @id Int", "set @id = 5", then the statement. A
                    // later parameter's pair lands above an earlier one's.
                    foreach (SqlParameter parameter in parameters)
                    {
                        string tempValue = "set {0} = {1}\n";
                        object value = parameter.Value;
                        if (Global.IsDbTypeStringType(parameter.DbType))
                        {
                            // String-typed values are quoted, with embedded quotes doubled, so
                            // O'Neil becomes 'O''Neil'.
                            tempValue = "set {0} = '{1}'\n";
                            value = Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''");
                        }
                        parmString.Insert(0, string.Format(CultureInfo.InvariantCulture, tempValue, parameter.ParameterName, value));
                        parmString.Insert(0, string.Format(CultureInfo.InvariantCulture, "declare {0} {1}\n", parameter.ParameterName, parameter.SqlDbType));
                    }

                    adapter.DbDataAdapter.SelectCommand.CommandText = Global.SubstituteParameters(parmString.ToString(), (IDataParameter[])parameters);
                }

                // Need ExecuteNonQuery here. Do NOT use an alternative like ExecuteScalar.
                // Need ExecuteNonQuery to get XML back.
                adapter.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                // The tables from Fill are converted using the adapter's connection and copied
                // into the dataset, so the first one carries the plan XML.
                foreach (FastTable table in adapter.Fill())
                {
                    dataset.Tables.Add(table.GetDataTable(adapter.Connection));
                }
                // Success clears any earlier error so the conversion reads the plan.
                _planAsXmlError = null;
                return;
            }
            catch (Exception e)
            {
                // Any failure, including the argument checks above, is stored as error XML instead
                // of thrown; callers see it through DataSetAsExplainXML.
                _planAsXmlError = FormatError(e.Message);
                return;
            }
            finally
            {
                if (connection != null)
                {
                    // Showplan is a session setting, so it is switched off even after a failure;
                    // otherwise later statements would return plans instead of running.
                    connection.Execute(ConnectionType.OLEDB, ConstStrings.SET_SHOWPLAN_XML_OFF);
                }
            }
        }

        public string IncludeActualExecutionPlan(Connection connection, string sql)
        {
            // The statement is placed between the statistics XML on and off statements, each on
            // its own line.
            string newSql = string.Join(Environment.NewLine, new string[] { ConstStrings.SET_STATISTICS_XML_ON_STM, sql, ConstStrings.SET_STATISTICS_XML_OFF_STM });
            return newSql;
        }

        public bool AddActualExecutionPlan(CommandResult result, bool checkOnly)
        {
            bool isForPlan = false;
            var fastTable = result.Result as FastTable;
            if (fastTable != null)
            {
                // A result counts as a plan only when its first column has the showplan column
                // name.
                if (fastTable.Columns[0].ColumnName == ConstStrings.SqlSysColumnName_Microsoft_SQL_Server_2005_XML_Showplan)
                {
                    isForPlan = true;
                }

                // With checkOnly set, the method only reports detection and builds nothing.
                if (!checkOnly && isForPlan)
                {
                    GenerateActualExecutionXml(result);
                }
            }
            return isForPlan;
        }

        #endregion Public Methods

        #region Private Methods

        private string _planAsXmlError;
        private double totalCost;

        void GenerateActualExecutionXml(CommandResult result)
        {
            // Each actual plan clears the stored error and replaces the dataset before conversion.
            _planAsXmlError = null;
            dataset = new DataSet("Explain Plan");
            var fastTable = result.Result as FastTable;
            var dataTable = fastTable.GetDataTable((Connection)null);
            dataset.Tables.Add(dataTable);
            // The statistics on/off text is removed so the stored command shows only the user's
            // statement. ConvertToQExplainXml runs before TotalCost in the argument list, so the
            // cost stored is this plan's.
            string commandText = result.Command.Replace(ConstStrings.SET_STATISTICS_XML_ON, string.Empty).Replace(ConstStrings.SET_STATISTICS_XML_OFF, string.Empty).Trim();
            (result.Connection as Connection).PlanDataList.Add(new ActualPlanData(ConvertToQExplainXml(), dataTable, commandText, TotalCost));
        }


        private string ConvertToQExplainXml()
        {

            //http://msdn.microsoft.com/en-us/library/ms345620(v=sql.110).aspx
            //<missingindexcolumn columnid="1" columnname="CategoryID"/>
            //<missingindexcolumn columnid="2" columnname="MinimumOrderQty" usage="EQUALITY"/>
            //<missingindexcolumn columnid="4" columnname="EndDate" usage="INEQUALITY"/>
            //<missingindexcolumn columnid="3" columnname="ListPrice" usage="INCLUDE"/>

            //<MissingIndexes xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns="http://schemas.microsoft.com/sqlserver/2004/07/showplan">
            //  <MissingIndexGroup Impact="99.9959">
            //    <MissingIndex Database="[AdventureWorks2008]" Schema="[dbo]" Table="[Product]">
            //      <ColumnGroup Usage="EQUALITY">
            //        <Column Name="[CategoryID]" ColumnId="1"/>
            //        <Column Name="[MinimumOrderQty]" ColumnId="2"/> 
            //      </ColumnGroup> 
            //      <ColumnGroup Usage="INEQUALITY">
            //        <Column Name="[EndDate]" ColumnId="4"/>
            //      </ColumnGroup> 
            //      <ColumnGroup Usage="INCLUDE">
            //        <Column Name="[ListPrice]" ColumnId="3"/>
            //      </ColumnGroup> 
            //    </MissingIndex>
            //  </MissingIndexGroup>
            //</MissingIndexes>




            string sQExplainXml = "";
            // With an error and no dataset, the error XML is returned directly.
            if (dataset == null && _planAsXmlError != null)
            {
                return _planAsXmlError;
            }
            if (dataset != null)
            {
                try
                {
                    // With an error stored, its error_h text is added as a row of the first table,
                    // creating the Error table or column when missing, and the error XML is
                    // returned instead of a plan.
                    if (_planAsXmlError != null)
                    {
                        if (!dataset.Tables.Contains("Error"))
                        {
                            dataset.Tables.Add("Error");
                        }
                        if (!dataset.Tables[0].Columns.Contains("Error"))
                        {
                            dataset.Tables[0].Columns.Add("Error");
                        }
                        var doc = new System.Xml.XmlDocument();
                        doc.LoadXml(_planAsXmlError);
                        System.Xml.XmlNode node = doc.SelectSingleNode("//PlanElement[@error_h]");
                        if (node != null && node.Attributes["error_h"] != null)
                        {
                            dataset.Tables[0].Rows.Add(node.Attributes["error_h"].Value);
                        }
                        return _planAsXmlError;
                    }

                    // No tables, or an empty first table, throw SqlServerExplainException, which
                    // the catch below turns into error XML.
                    if (dataset.Tables.Count <= 0)
                    {
                        throw new SqlServerExplainException("Statement(s) did not successfully explain.");
                    }
                    else
                    {
                        DataTable dataTable;
                        dataTable = dataset.Tables[0];
                        if (dataTable.Columns.Count < 1 || dataTable.Rows.Count < 1)
                        {
                            throw new SqlServerExplainException("Sstatement(s) did not successfully return explain data.");
                        }
                        // The first cell of the first table holds the server's raw showplan XML.
                        sQExplainXml = (String)dataTable.Rows[0][0];
                    }

                    // Missing-index elements are taken from the raw showplan before conversion and
                    // appended to the converted plan's root afterwards.
                    XElement xeMissingIndexes = GetMissingIndexesXml(sQExplainXml);

                    SqlServerPlanConverter spcTransform = new SqlServerPlanConverter();

                    spcTransform.LoadXMLPlan(sQExplainXml);
                    sQExplainXml = CommonExplainUtils.FormatXML(spcTransform.ToPlanXML());

                    if (xeMissingIndexes != null)
                        sQExplainXml = AddToRoot(sQExplainXml, xeMissingIndexes).ToString();

                    // The root step's TotalSubtreeCost becomes TotalCost, which
                    // GenerateActualExecutionXml stores with the plan.
                    totalCost = (spcTransform.RootStep as SqlServerPlanConverter.SQLServerPlanStepInfo).TotalSubtreeCost;
                }
                catch (SqlServerExplainException e)
                {
                    // Only SqlServerExplainException is caught here; XML parsing or conversion
                    // errors propagate to the caller.
                    _planAsXmlError = FormatError(e.Message);
                    sQExplainXml = _planAsXmlError;
                }
            }
            // Empty string when there is neither a dataset nor an error.
            return sQExplainXml;
        }

        static private XElement GetMissingIndexesXml(string sSSExplainXml)
        {
            // Returns a namespace-less MissingIndexes wrapper holding every MissingIndexes element
            // found directly under any QueryPlan, or null when there are none. Parse throws if the
            // raw XML is not well formed.
            XElement xeMissingIndexes = null;

            XElement xeSSExplainXml = XElement.Parse(sSSExplainXml);
            XNamespace xnspDefault = xeSSExplainXml.GetDefaultNamespace();

            IEnumerable<XElement> xelQueryPlanMissingIndexes = xeSSExplainXml.Descendants(xnspDefault + "QueryPlan")
                                        .Elements(xnspDefault + "MissingIndexes");

            if (xelQueryPlanMissingIndexes.Any())
            {
                xeMissingIndexes = new XElement("MissingIndexes");
                xeMissingIndexes.Add(xelQueryPlanMissingIndexes);
            }
            return xeMissingIndexes;
        }

        static private XElement AddToRoot(String sQExplainXml, XElement xeToAdd)
        {
            // Parses the converted plan and adds the element as the last child of its root.
            XElement xe = XElement.Parse(sQExplainXml);
            xe.Add(xeToAdd);
            return xe;
        }

        private String FormatError(String msg)
        {
            // Builds an ExplainPlan root holding one PlanElement with StatementId 1 and the
            // message, HTML-encoded, in error_h, which is the shape ConvertToQExplainXml searches
            // for.
            XmlDocument xDoc = new XmlDocument();

            XmlElement xppeBase = xDoc.CreateElement("ExplainPlan");
            xDoc.AppendChild(xppeBase);

            XmlElement xppe = xDoc.CreateElement("PlanElement");
            xppe.SetAttribute("StatementId", "1");
            xppe.SetAttribute("error_h", HttpUtility.HtmlEncode(msg));

            xppeBase.AppendChild(xppe);

            string returnResult = xDoc.OuterXml;
            return returnResult;
        }

        /**
         * Method to read in the plan col def file used by MS SQL Server explain plan
         * 
         */
        private static String LoadPlanColDefFile()
        {
            // Lines are joined without separators into the static cache field, which the property
            // returns from then on; a missing file throws.
            string fileLocation = Global.ResolveAppPath("Plugins\\SqlServer\\columndefsMS.xml");

            if (!File.Exists(fileLocation))
            {
                throw new SqlServerExplainException(Global.GetString("File {0} not found.", fileLocation));
            }

            using (StreamReader sr = new StreamReader(fileLocation))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    columndefsMSstr += line;
                }
            }
            return columndefsMSstr;
        }

        /**
         * Method to read in the XML planinfo MetaData file used by MS SQL Server explain plan
         * 
         */
        private static String LoadMetaDataFile()
        {
            string fileLocation = Global.ResolveAppPath("Plugins\\SqlServer\\MSExplainMetaData.xml");

            if (!File.Exists(fileLocation))
            {
                throw new SqlServerExplainException(Global.GetString("File {0} not found.", fileLocation));
            }

            // Every mention of SqlServerResources.dll in the metadata file is replaced with the
            // plugin DLL's resolved full path.
            var pluginDllLoc = Global.ResolveAppPath("Plugins\\SqlServer\\SqlServerResources.dll");

            using (StreamReader sr = new StreamReader(fileLocation))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Replace("SqlServerResources.dll", pluginDllLoc);

                    metadataStr += line;
                }
            }
            return metadataStr;
        }

        #endregion Private Methods

        #region Release...

        /// <summary>
        /// Standart implementation for the dispose pattern.
        /// </summary>
        /// 
        public void Dispose()
        {
            // There is no finalizer, so release happens only through this call.
            Dispose(true);
        }

        private void Dispose(Boolean bTrueAlways)
        {
            if (bTrueAlways)
            {
                sqlText = null;

                if (dataset != null)
                {
                    // The using block disposes the dataset it captured before the field is nulled,
                    // so the field is cleared and the old instance is still disposed.
                    using (dataset)
                    {
                        dataset = null;
                    }
                }
            }
        }
        #endregion
    }
}
