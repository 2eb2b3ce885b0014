/*
 * Produces Oracle execution plans as an XML document of nested PlanElement nodes. It builds them
 * either by running EXPLAIN PLAN into a plan table or by reading the cached plan of an executed
 * statement from the V$SQL_PLAN view. Explain picks the schema and plan table and writes the plan
 * under a generated statement id, then reads the rows back, maps columns to XML attributes or
 * elements, hangs each row under its parent by id and pid, and deletes its rows. Explain and
 * GetCachedExplain share the connection, adapter, data set and document fields, and return at once
 * when another call holds the lock. IncludeActualExecutionPlan tags statements with a comment id,
 * which AddActualExecutionPlan later finds in SQLAREA to fetch the plan actually used; failures
 * become a single PlanElement carrying an error_h attribute.
 */
using Quest.Toad.ExplainPlan;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Devart.Data.Oracle;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Parser;
using Quest.Toad.Util;
using DbVersion = Quest.Toad.Db.DatabaseVersion;
using System.IO;

namespace Quest.Toad.Oracle
{
    /// <summary>
    /// Keeps only the latest plan: each explain call replaces the document, data set and cost, so
    /// PlanXml, RawDataTable and TotalCost always describe the most recent run.
    /// </summary>
    public class OracleExplain : IDisposable
    {
        /// <summary>
        /// Unqualified name of the plan table created in the chosen schema;
        /// VerifyCreateExplainTable prefixes it with the schema.
        /// </summary>
        private const string tempTableName = "QUEST_TEMP_EXPLAIN";

        /// <summary>
        /// Connection of the last call; Explain compares it by reference to decide whether the
        /// cached plan table name still applies.
        /// </summary>
        private Connection connection;
        /// <summary>
        /// Physical connection borrowed from connection.Db() for one call and handed back with
        /// Release; GetCachedExplainFromSga does not borrow its own, so the caller must have set
        /// this field, as AddActualExecutionPlan does.
        /// </summary>
        private IDbConnection holdConnection;
        /// <summary>
        /// Adapter of the latest query; GetSetExplain and GetRecursiveBranches reuse its
        /// SelectCommand by swapping CommandText between steps.
        /// </summary>
        private ToadDataAdapter adapter;
        /// <summary>
        /// Tables of the last plan: index 0 holds the main plan, later indexes hold recursive
        /// branches in the order GetRecursiveBranches fetched them.
        /// </summary>
        private DataSet dataSet;

        /// <summary>
        /// Schema of the last Explain call; a different value resets the verified plan table.
        /// </summary>
        private string currentSchema;
        /// <summary>
        /// Schema-qualified plan table known to exist, or the table named in the connect options;
        /// null makes VerifyCreateExplainTable check and create it again.
        /// </summary>
        private string verifiedTableName;
        /// <summary>
        /// STATEMENT_ID under which plan rows are written and read back; in actual-plan mode it
        /// holds the comment tag instead.
        /// </summary>
        private string statementId;
        /// <summary>
        /// Root ExplainPlan document, created once and cleared in place by PrepareDocument on each
        /// run.
        /// </summary>
        private XmlDocument explainDocument;
        private string sqlText;
        /// <summary>
        /// Cost of the top PlanElement, or 0 when it is missing or not numeric.
        /// </summary>
        private double totalCost;

        /// <summary>
        /// File text cached after the first successful read, joined line by line.
        /// </summary>
        private string columnDefinitionsXml;
        private string columnDefinitionsFilename;

        /// <summary>
        /// File text cached after the first read, with resfile paths already resolved.
        /// </summary>
        private string metaDataXml;
        private string metaDataFilename;

        /// <summary>
        /// Lock object; callers use TryEnter, so a concurrent request returns immediately instead
        /// of waiting.
        /// </summary>
        private object block = new object();


        /// <summary>
        /// Explains text and builds the XML document; failures after the schema switch become an
        /// error element rather than an exception. Nothing happens when conn is null or the lock is
        /// taken.
        /// </summary>
        public void Explain(Connection conn, string text, string currentSchema, object[] parameters)
        {
	        if (conn == null) return;
	        if (!Monitor.TryEnter(block)) return;
            try
            {
                // A different connection object or schema invalidates the cached table, borrowed
                // connection and adapter; string.Compare treats two nulls as equal, so an
                // unchanged null schema keeps the cache.
                if (!ReferenceEquals(connection, conn) || string.Compare(this.currentSchema, currentSchema) != 0)
                {
                    verifiedTableName = null;
                    holdConnection = null;
                    adapter = null;
                }

                // Honor explain plan table connectoptions if available
		        var options = conn.ConnectOptions as OracleConnectMediator;
		        // A plan table set in the connect options replaces the cached or created one and,
		        // being non-null, makes VerifyCreateExplainTable skip its check and creation.
		        if (!string.IsNullOrEmpty(options.ExplainPlanTable))
		        {
			        verifiedTableName = options.ExplainPlanTable;
		        }

                connection = conn;
                this.currentSchema = currentSchema;

                // Borrowed here and returned in the finally below, even when the schema switch
                // throws.
                holdConnection = conn.Db();
                
                try
                {
                    // Switches the session schema first, so unqualified names in the statement and
                    // the plan table resolve against currentSchema.
                    if (currentSchema != null && currentSchema.Length > 0)
                        connection.ChangeSchema(holdConnection, currentSchema);

                    // Reset before work starts, so a failed run reports 0 rather than the previous
                    // cost.
                    totalCost = 0;

                    // The entire block of code for the explain plan is wrapped in a try/catch
                    // because even the process of saving off the values before executing could
                    // cause an exception.
                    try
                    {
                        // A fresh id per run keeps these plan rows apart from other rows in the
                        // same table and lets the later delete remove only them.
                        GenerateStatementId();

                        VerifyCreateExplainTable();

                        sqlText = text.Trim();

                        // Whitespace-only text is empty after Trim and is reported through
                        // FormatError like any other failure.
                        if (sqlText.Length == 0)
                        {
                            throw new Exception(
                                "SQL statement was empty for explain request. Please high light sql statement.");
                        }

                        GetSetExplain(sqlText, parameters);
                    }
                    catch (Exception e)
                    {
                        // Turns any failure of this block into an error PlanElement, so callers
                        // get a document instead of an exception.
                        FormatError(e.Message);
                    }
                }
                finally
                {
                    // Runs on every path out of the block above, so the borrowed connection is
                    // always handed back.
                    connection.Release(holdConnection);
                }
            }
            finally
            {
	            Monitor.Exit(block);
            }
        }

	    /// <summary>
	    /// Builds the document from the cached plan identified by hash_value and address, under the
	    /// same lock as Explain; it reuses holdConnection as left by the caller.
	    /// </summary>
	    public void GetCachedExplain(Connection conn, string hash_value, string address)
	    {
		    if (conn == null) return;
		    if (!Monitor.TryEnter(block)) return;
		    try
		    {
		    connection = conn;		
		    GetCachedExplainFromSga(hash_value, address);
		    }
		    finally
		    {
			    Monitor.Exit(block);
		    }
	    }


        /// <summary>
        /// Reads the cached plan rows with a single query and then runs the same mapping,
        /// tree-building and cost steps as GetSetExplain.
        /// </summary>
        private void GetCachedExplainFromSga(string hash, string address)
        {
            dataSet = new DataSet("Explain Plan");
            // Equals the literal STATEMENT_ID that the cache queries select, so AddXmlElement
            // recognises the row with id 0 as the root.
            statementId = "TOAD_STATEMENT_ID";

	        // this will not work if they don't have access to the v$ view, but doing this should
	        // end up with just one db call from the client instead of killing them with multiple roundtrips.
	        try
	        {

		        // hash and address are quoted into string literals; the 8i text selects from DUAL
		        // with WHERE 1=2 and so always yields the no-data error below.
		        adapter = connection.Adapter(holdConnection, string.Format(OracleExplainSql.GetCacheExplain.String(connection), QuoteLiteral(hash), QuoteLiteral(address)));

		        List<FastTable> tables = adapter.Fill();

                foreach (FastTable table in tables)
                {
                    DataTable explainTable = table.GetDataTable(adapter.Connection);
                    explainTable.TableName = hash;
                    dataSet.Tables.Add(explainTable);
                }
			
		        // Requires at least one row, unlike GetSetExplain, which only requires a table.
		        if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
		        {
			        // The order matters: clear the document, set captions and mappings that
			        // CreateElement reads, build the tree, then read the cost from its root.
			        PrepareDocument();
			        ApplyXmlMapping(dataSet.Tables[0]);
			        BuildXmlDocument(dataSet.Tables[0]);
			        CalculateCost();
		        }
		        else
		        {
			        FormatError(Global.GetString("No data for execution plan available."));
		        }
	        }		
	        catch
	        {
		        // The bare catch reports every failure with this privilege message, not only
		        // missing grants.
		        FormatError(Global.GetString("You need execute privileges on SYS.V_$SQL_PLAN."));
	        }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' literal of formatted SQL,
        /// e.g. it's becomes it''s; null passes through and formats as an empty string.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// xml representation of last explain
        /// </summary>
        public string DataSetAsExplainXML
        {
            // Returns the same text as PlanXml, including its debug-file side effect.
            get
            {
                return PlanXml;
            }
        }

        /// <summary>
        /// Plan compatible with .NET
        /// </summary>
        public string PlanXml
        {
            // When the oraclelastplan command-line argument is 1, every read also writes the
            // current document to lastplan.xml in the application data directory, overwriting the
            // previous file.
            get
            {
				// stuff to help debug last plan issues.
				if (Global.CommandLineArguments["oraclelastplan"] == "1")
				{
					XmlWriter writer = XmlWriter.Create(Global.ApplicationDataDirectory + "\\lastplan.xml");
					try
					{
                        if (explainDocument != null) explainDocument.WriteContentTo(writer);
					}
					finally
					{
						writer.Close();
					}
				}

                // Returns an empty string, not null, before anything has been explained.
                if (explainDocument == null) return string.Empty;
                return explainDocument.OuterXml;
            }
        }

        /// <summary>
        /// used for caching explains by hashcode of the sql text
        /// </summary>
        public string Sql { get { return sqlText; } }

        /// <summary>
        /// determine if an explain can be done
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static bool CanExplain(Connection conn)
        {
            return conn != null && conn.Version >= new DbVersion("8.1.0.0");
        }

        /// <summary>
        /// raw data
        /// </summary>
        public DataTable RawDataTable
        {
            get
            {
                // Null before any explain and after Dispose; otherwise only the main plan at index
                // 0, not the recursive branch tables.
                if (dataSet == null) return null;

                return dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
            }
        }

        public string ColumnDefinitionsXml
        {
            get
            {
                // A non-empty cached value is returned without touching the file; line breaks are
                // lost because lines are joined directly.
                if (!string.IsNullOrEmpty(columnDefinitionsXml)) return columnDefinitionsXml;
                columnDefinitionsFilename = Global.ResolveAppPath(@"Plugins\Oracle\OracleColumnDefs.xml");
                // Null when the file is missing; the path is then rebuilt and checked again on
                // every later read.
                if(!File.Exists(columnDefinitionsFilename)) return null;

                using (StreamReader reader = new StreamReader(columnDefinitionsFilename))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Appending to a null string starts from empty, so the first line needs no
                        // special case.
                        columnDefinitionsXml += line;
                    }
                }               
                return columnDefinitionsXml;
            }
        }

        public string MetaDataXml
        {
            get
            {
                // Cached after the first non-empty read; later reads skip the file.
                if (!string.IsNullOrEmpty(metaDataXml)) return metaDataXml;
                metaDataFilename = Global.ResolveAppPath(@"Plugins\Oracle\OracleExplainMetaData.xml");
                if (!File.Exists(metaDataFilename)) return null;

                // Resolved plugin folder prefixed onto each resfile attribute value, e.g.
                // resfile="x.dll" becomes resfile="<plugin folder>x.dll".
                string unResolvedDllPath = Global.ResolveAppPath(@"Plugins\Oracle\");
                using (StreamReader reader = new StreamReader(metaDataFilename))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        metaDataXml += line.Replace("resfile=\"", "resfile=\"" + unResolvedDllPath);
                    }
                }
                return metaDataXml;
            }
        }

        /// <summary>
        /// Total cost from explain
        /// </summary>
        public double TotalCost { get { return totalCost; } }

        #region Private XML generation methods

        /// <summary>
        /// Runs EXPLAIN PLAN into verifiedTableName, reads the rows back by statementId, builds the
        /// document, then deletes those rows and commits; StartExecutingCommand and
        /// DoneExecutingCommand bracket the whole sequence.
        /// </summary>
        private void GetSetExplain(string sqlText, object[] parameters)
        {
            // The delete is limited to this run's statement id, so rows other runs left in a
            // shared table stay.
            string deleteString = "delete from {0} where statement_id = '{1}'";
            parameters = null;
            dataSet = new DataSet("Explain Plan");

            // Fills table, id and statement into the template, e.g. EXPLAIN PLAN SET STATEMENT_ID
            // 'App_0315221234' INTO HR.QUEST_TEMP_EXPLAIN FOR select 1 from dual.
            adapter = connection.Adapter(holdConnection, string.Format(OracleExplainSql.SetExplain.String(connection),
                verifiedTableName, statementId, sqlText), parameters);
            connection.StartExecutingCommand(adapter.DbDataAdapter.SelectCommand);
            try
            {
                // EXPLAIN writes rows and returns none, so it runs as a non-query before the
                // command is switched to the read.
                adapter.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                // Cleared so no parameters from the EXPLAIN call go out with the select.
                adapter.DbDataAdapter.SelectCommand.Parameters.Clear();
                adapter.DbDataAdapter.SelectCommand.CommandText =
                    string.Format(OracleExplainSql.GetExplain.String(connection), verifiedTableName, statementId);

                List<FastTable> tables = adapter.Fill();
                foreach (FastTable table in tables)
                {
                    DataTable explainTable = table.GetDataTable(adapter.Connection);
                    explainTable.TableName = statementId;
                    dataSet.Tables.Add(explainTable);
                }

                // A table with zero rows still goes through the builder and yields an empty
                // ExplainPlan, unlike the cached path.
                if (dataSet.Tables.Count > 0)
                {
                    PrepareDocument();
                    ApplyXmlMapping(dataSet.Tables[0]);
                    BuildXmlDocument(dataSet.Tables[0]);
                    CalculateCost();
                }
                else
                    FormatError(Global.GetString("No data for explain found in plan table."));

                // The delete runs only after BuildXmlDocument, which may still query the plan
                // table for recursive branches.
                adapter.DbDataAdapter.DeleteCommand = holdConnection.CreateCommand();
                // use statement id so temp tables can be supported, and only delete the ones we created.
                adapter.DbDataAdapter.DeleteCommand.CommandText = string.Format(deleteString, verifiedTableName, statementId);
                adapter.DbDataAdapter.DeleteCommand.ExecuteNonQuery();

                // Commit makes the delete permanent; the created table preserves rows across
                // commits, so undeleted rows would stay for the session.
                var oraConnection = holdConnection.ToOraConnection(false);
                oraConnection.Commit();
            }
            finally
            {
                connection.DoneExecutingCommand(adapter.DbDataAdapter.SelectCommand);
            }
        }

        /// <summary>
        /// Builds an xml tree.
        /// </summary>
        /// <param name="table"></param>
        private void BuildXmlDocument(DataTable table)
        {
            // recursive branches will be processed after the root nodes are processed
            // holding the ref to the xml element of the recursive execution node so we can
            // attach the branches once the root node is processed
            List<XmlNode> recursiveList = new List<XmlNode>();

            // enumerate through all the rows in the table setting up the parent/child tree.
            foreach (DataRow row in table.Rows)
            {
                // Rows arrive ordered by ID, so a parent is normally placed before its children;
                // recursive-execution rows are held back.
                XmlElement childElement = CreateElement(row);

                // Find and save the recursive branches.
                if (childElement.HasAttribute("operation") && String.Compare(childElement.Attributes["operation"].Value, "RECURSIVE EXECUTION", true) == 0)
                {
                    recursiveList.Add(childElement);
                }
                else
                {
                    AddXmlElement(childElement);
                }
            }

            // Branches attach only after every ordinary row is placed, so their parents and
            // anchors are already in the tree.
            GetRecursiveBranches(recursiveList);
        }

        /// <summary>
        /// For each held-back element, places it among its parent's children and then loads the
        /// rows whose STATEMENT_ID equals its object_name and whose TIMESTAMP is at or after its
        /// own.
        /// </summary>
        private void GetRecursiveBranches(List<XmlNode> recList)
        {
            int position = 0;
            foreach (XmlElement recursiveElement in recList)
            {
                // position counts recursive elements, so the first is inserted as child 0 and the
                // second as child 1 of its parent's container, ahead of ordinary children.
                AddXmlElement(recursiveElement, position++);

                adapter.DbDataAdapter.SelectCommand.CommandText = string.Format(OracleExplainSql.GetRecursiveExplain.String(connection),
                    verifiedTableName, recursiveElement.Attributes["object_name"].Value, recursiveElement.Attributes["timestamp"].Value);

                // run the sql
                List<FastTable> tables = adapter.Fill();
                foreach (FastTable table in tables)
                {
                    DataTable explainTable = table.GetDataTable(adapter.Connection);
                    explainTable.TableName = recursiveElement.Attributes["object_name"].Value;
                    dataSet.Tables.Add(explainTable);
                }
                // Relies on each fill adding one table after the main plan: after the first branch
                // position is 1, which indexes that branch's table.
                if (dataSet.Tables.Count > position)
                {
                    // Each new table needs its captions and mappings set before CreateElement
                    // reads them.
                    ApplyXmlMapping(dataSet.Tables[position]);

                    foreach (DataRow row in dataSet.Tables[position].Rows)
                    {
                        XmlElement childElement = CreateElement(row);
                        AddRecursiveXmlElement(childElement, recursiveElement);
                    } 
                }
            }
        }

        /// <summary>
        /// -1 means append at the end of the parent's children.
        /// </summary>
        private void AddXmlElement(XmlElement childElement)
        {
            AddXmlElement(childElement, -1);
        }

        /// <summary>
        /// recursive branches of the plan are be added onto the main plan after the root notes are built
        /// use this method to process them
        /// </summary>
        /// <param name="childElement">This is the recursive branch element features from PLAN_TABLE</param>
        /// <param name="recursiveElement">This is the parent element of the recursive node of the main plan</param>
        private void AddRecursiveXmlElement(XmlElement childElement, XmlElement recursiveElement)
        {
            // A branch row with id 0 gets the recursive element's id as pid and is looked up under
            // that element's statement id, so it hangs directly beneath it; other rows look for
            // their parent within their own statement id.
            string selectAttribute;

            if (childElement.HasAttribute("id") && childElement.Attributes["id"].Value == "0")
            {
                childElement.Attributes["pid"].Value = recursiveElement.Attributes["id"].Value;
                selectAttribute = string.Format("//PlanElement[@id=\"{0}\" and @statement_id=\"{1}\"]",
                    childElement.Attributes["pid"].Value, recursiveElement.Attributes["statement_id"].Value);
            }
            else
            {
                selectAttribute = string.Format("//PlanElement[@id=\"{0}\" and @statement_id=\"{1}\"]",
                                                        childElement.Attributes["pid"].Value,
                                                        childElement.Attributes["statement_id"].Value);
            }

            // find parent element
            XmlNode parent = explainDocument.SelectSingleNode(selectAttribute);
            if (parent != null)
            {
                XmlNode childNodes = parent.SelectSingleNode("PlanElements");
                if (childNodes == null)
                {
                    childNodes = explainDocument.CreateElement("PlanElements");
                    // InsertAfter with a null reference node puts the new container first among
                    // the parent's children.
                    parent.InsertAfter(childNodes, null);
                }

                //  append to parent
                childNodes.AppendChild(childElement);
            }
            else if (childElement.Attributes["pid"].Value == "0" &&
                 childElement.Attributes["statement_id"].Value == statementId)
            {
                XmlElement childNodes = explainDocument.CreateElement("PlanElements");
                childNodes.InsertAfter(childElement, null);
                explainDocument.DocumentElement.AppendChild(childNodes);
            }
        }

        /// <summary>
        /// Adds an element to the document.
        /// </summary>
        /// <param name="childElement"></param>
        /// <param name="pos"></param>
        private void AddXmlElement(XmlElement childElement, int pos)
        {
            // The parent is found by XPath on id equal to this row's pid within the same
            // statement_id; e.g. a row with pid 2 joins the element with id 2.
            string selectAttribute = string.Format("//PlanElement[@id=\"{0}\" and @statement_id=\"{1}\"]",
                childElement.Attributes["pid"].Value, childElement.Attributes["statement_id"].Value);

            // find parent element
            XmlNode parent = explainDocument.SelectSingleNode(selectAttribute);
            if (parent != null)
            {
                XmlNode childNodes = parent.SelectSingleNode("PlanElements");
                if (childNodes == null)
                {
                    childNodes = explainDocument.CreateElement("PlanElements");
                    parent.InsertAfter(childNodes, null);
                }

                // -1, or a position past the end, appends; otherwise the element is inserted
                // before the child currently at pos.
                if (pos == -1 || pos >= childNodes.ChildNodes.Count)
                {
                    // append to parent 
                    childNodes.AppendChild(childElement);
                }
                else
                {
                    childNodes.InsertBefore(childElement, childNodes.ChildNodes[pos]);
                }
            }
            else if (childElement.Attributes["id"].Value == "0" &&
                 string.Compare(childElement.Attributes["statement_id"].Value, statementId, true) == 0)
            {
                XmlElement childNodes = explainDocument.CreateElement("PlanElements");
                explainDocument.DocumentElement.AppendChild(childElement);
                explainDocument.DocumentElement.InsertAfter(childNodes, null);
            }
        }

        /// <summary>
        /// Helper method for building XML explain plan
        /// </summary>
        /// <param name="row"></param>
        private XmlElement CreateElement(DataRow row)
        {
            // Attribute-mapped columns become attributes named by their lower-cased caption;
            // element-mapped columns become child elements only when their text is non-empty.
            XmlElement element = explainDocument.CreateElement("PlanElement");

            // Build the attribute elements into the parent element.
            foreach (DataColumn col in row.Table.Columns)
            {
                switch (col.ColumnMapping)
                {
                    case MappingType.Attribute:
                        XmlAttribute childElement = explainDocument.CreateAttribute(col.Caption.ToLower());
                        // TIMESTAMP is written as yyyy-MM-dd HH:mm:ss to match the YYYY-MM-DD
                        // HH24:MI:SS mask GetRecursiveExplain parses; a null value leaves the
                        // attribute empty.
                        if (col.ColumnName == "TIMESTAMP")
                        {
                            if (row[col] is DateTime)
                            {
                                childElement.Value = ((DateTime)row[col]).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else if (row[col] is OracleDate)
                            {
                                childElement.Value = ((OracleDate)row[col]).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                        }
                        else
                        {
                            // DBNull becomes an empty value; e.g. a root row's null PARENT_ID
                            // gives pid="".
                            childElement.Value = row[col].ToString();
                        }
                        element.Attributes.Append(childElement);

                        break;
                    case MappingType.Element:
                        // Build the sub-elements as long as there is data.
                        string value = row[col].ToString();
                        // Empty values are skipped, so a missing OTHER text adds no node.
                        if (!string.IsNullOrEmpty(value))
	                    {
                            XmlElement xmlElement = explainDocument.CreateElement(col.Caption);
                            xmlElement.InnerText = row[col].ToString();
                            element.AppendChild(xmlElement);
                        }
                        break;
                }
            }

            return element;

        }

        /// <summary>
        /// Applies the Attribute / Element mappings to columns
        /// based on what column is in the dataset.
        /// </summary>
        /// <param name="resultTable">Reference to the Explain Results DataTable</param>
        private static void ApplyXmlMapping(DataTable resultTable)
        {
            // Apply the Attribute / Element mappings.  The default
            // is Attribute mapping.
            foreach (DataColumn col in resultTable.Columns)
            {
                // Captions become the XML names: PARENT_ID becomes pid and OPTIONS becomes option,
                // which the parent lookup relies on; OTHER becomes a child element, everything
                // else a lower-cased attribute.
                switch (col.ColumnName)
                {
                    case "OTHER":
                        col.Caption = "Other";
                        col.ColumnMapping = MappingType.Element;
                        break;
                    case "PARENT_ID":
                        col.Caption = "pid";
                        col.ColumnMapping = MappingType.Attribute;
                        break;
                    case "OPTIONS":
                        col.Caption = "option";
                        col.ColumnMapping = MappingType.Attribute;
                        break;
                    default:
                        col.Caption = col.ColumnName.ToLower();
                        col.ColumnMapping = MappingType.Attribute;
                        break;
                }
            }
        }

        private void CalculateCost()
        {
            totalCost = 0;
            // Only a PlanElement directly under ExplainPlan counts, i.e. the root row; totalCost
            // stays 0 when its cost is empty or not numeric.
            XmlElement element = (XmlElement)explainDocument.SelectSingleNode("/ExplainPlan/PlanElement");
            if (element != null && element.HasAttribute("cost"))
            {
                double.TryParse(element.Attributes["cost"].Value, out totalCost);
            }
        }

        private void FormatError(string msg)
        {
            // Clears any partial tree first, so the error element is the document's only content.
            PrepareDocument();
            XmlElement element = explainDocument.CreateElement("PlanElement");
            element.SetAttribute("StatementId", "1");
            element.SetAttribute("error_h", msg);
            explainDocument.DocumentElement.AppendChild(element);
        }

        private void PrepareDocument()
        {
            // The document object is kept across runs; clearing the root's InnerXml drops all
            // earlier plan elements but keeps the ExplainPlan root.
            if (explainDocument == null)
            {
                explainDocument = new XmlDocument();
                explainDocument.AppendChild(explainDocument.CreateElement("ExplainPlan"));
            }
            else
            {
                explainDocument.DocumentElement.InnerXml = "";
            }
        }

        #endregion

        #region temp table management

        private void GenerateStatementId()
        {
            // Builds title_hhmmssffff from the 12-hour clock, e.g. App_0315221234 at
            // 03:15:22.1234.
            statementId = Global.ApplicationTitle;
            statementId += "_";
            statementId += DateTime.Now.ToString("hhmmssffff");

            // if this is an old version of toad overflow may happen, defend aginst this
            if (statementId.Length > 29)
            {
                statementId = "Toad_" + DateTime.Now.ToString("hhmmssffff");
            }
        }

        private bool VerifyCreateExplainTable()
        {
            // Already verified or configured: no database call is made.
            if (verifiedTableName != null) return true;

            // Schema priority is the current schema, then the connection's default schema, then
            // the upper-cased user name, e.g. user hr with neither set gives HR.
            string schema = null;
            if (currentSchema != null && currentSchema.Length > 0)
            {
                schema = currentSchema;
            }
            // only use default schema if it is set
            else if (connection.DefaultSchema != null && connection.DefaultSchema.Length > 0)
            {
                schema = connection.DefaultSchema;
            }
            else
            {
                schema = connection.ConnectOptions.UserName.ToUpper();
            }

			try
			{
                // only drop and recreate the explain plan table when it is not
                // a session temporary table, to prevent endlessly creating and
                // dropping a temporary table each time a plan is explained.
				if (VerifyTempTableType(schema, tempTableName) == false)
				{
					DropTempTable(schema, tempTableName);

					CreateExplainTable(schema, tempTableName);
				}
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the wrapped database error in place of the reflection wrapper; this
				// rethrow is not handled by the 955 clause below.
				OracleException dbException = e.InnerException as OracleException;
				if (dbException != null)
				{
					throw dbException;
				}
                
                throw; // just in case we try to catch another exception, preserve the stack.
			}
			catch(OracleException e)
			{
				// Code 955 is swallowed and the table name is still recorded; any other code
				// propagates, leaving verifiedTableName null so the next run checks again.
				if (e.Code != 955)
				{
					throw;
				}
			}

            verifiedTableName = schema + "." + tempTableName;

            return verifiedTableName != null;
        }

        private void DropTempTable(string schema, string table)
        {
            try
            {
                // Error 942 means there was nothing to drop and is ignored.
                connection.Execute(holdConnection, string.Format(@"DROP TABLE {0}.{1}", schema, table), null);
            }
            catch (TargetInvocationException e)
            {
                OracleException dbException = e.InnerException as OracleException;
                if (dbException != null)
                {
                    // ORA-00942 is expected when the table is being created for the first time.
                    if (dbException.Code == 942)
                    {
                        return;
                    }
                    throw dbException;
                }

                throw; // just in case we try to catch another exception, preserve the stack.
            }
			catch(OracleException e)
			{
                // 14452 is turned into a message asking to close the sessions that use the table.
                if (e.Code == 14452)
                {
                    throw new DatabaseException(
                    Global.GetString(
                    "Error encountered when updating plan table {0}.{1}.\r\nTo drop the table all sessions using this table must be closed.",
                    schema, table), connection, e);
                }

				if (e.Code != 942)
				{
					throw;
				}
			}
        }

        private bool VerifyTempTableType(string schema, string tableName)
        {
            ToadDataAdapter adapter = connection.Adapter(holdConnection, string.Format(
                OracleExplainSql.TempTableType.String(connection), QuoteLiteral(schema), QuoteLiteral(tableName)), null);
            // ExecuteScalar gives null when no row matches, so a missing table counts as not
            // temporary.
            object v = adapter.DbDataAdapter.SelectCommand.ExecuteScalar();
            return (v != null && String.Compare(v.ToString(), "SYS$SESSION", StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        private bool CreateExplainTable(string schema, string table)
        {
            // Creates a session temporary table whose rows survive commits; the method returns
            // true or throws.
            connection.Execute(holdConnection, string.Format(OracleExplainSql.CreateExplainTable.String(connection), schema, table), null);
            return true;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the data set is disposed and cleared; RawDataTable then returns null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (dataSet != null)
                        dataSet.Dispose();
                }
            }
            finally
            {
                dataSet = null;
            }
        }

        #endregion

        /// <summary>
        /// Finds the comment tag IncludeActualExecutionPlan added and, unless checkOnly, looks the
        /// statement up in SQLAREA and records its cached plan in connection.PlanDataList; every
        /// normal return gives false.
        /// </summary>
        public bool AddActualExecutionPlan(CommandResult result, bool checkOnly)
        {
            string sql = string.Empty;
            statementId = FindExplainTag(result);
            if (!string.IsNullOrEmpty(statementId) && checkOnly == false)
            {
                // The stored SQL has the tag text removed.
                sql = result.Command.Replace(statementId, string.Empty);

                List<FastTable> tables = new List<FastTable>();

                holdConnection = connection.Db();


                try
                {

                    // Matches SQLAREA rows whose text contains the tag, excluding this lookup's
                    // own entry, which mentions SYS.V_$SQLAREA.
                    adapter = connection.Adapter(holdConnection, string.Format(OracleExplainSql.GetUniqueSqlId.String(connection), QuoteLiteral(statementId)));

                    tables = adapter.Fill();

                    // An empty result list throws here and is handled by the catch below like any
                    // other failure.
                    if (tables[0] != null)
                    {
                        FastTable cachedresult = tables[0];
                        if (cachedresult.Rows.Count > 0)
                        {

                            // Column 1 is hash_value and column 0 the address, matching the select
                            // order; only the first matching row is used.
                            GetCachedExplain(connection, cachedresult.Rows[0][1].ToString(), cachedresult.Rows[0][0].ToString());

                            // Recorded after GetCachedExplain, so PlanXml, RawDataTable and
                            // totalCost already describe this statement.
                            connection.PlanDataList.Add(new ActualPlanData(PlanXml, RawDataTable, sql, totalCost));
                        }
                    }
                }
                catch
                {
                    // Any failure still records an entry, carrying the privilege error document.
                    FormatError(Global.GetString("You need to have execute privileges on SYS.V_$SQLAREA and SYS.V_$SQL_PLAN."));
                    connection.PlanDataList.Add(new ActualPlanData(PlanXml, RawDataTable, sql, totalCost));
                }
                finally
                {
                    connection.Release(holdConnection);
                }
            }
            return false;
        }

        private string FindExplainTag(CommandResult cmd)
        {
            string sql;

            // Prefers the adapter's select text and falls back to cmd.Command.
            if (cmd.Adapter != null && cmd.Adapter.DbDataAdapter != null && cmd.Adapter.DbDataAdapter.SelectCommand != null)
            {
                sql = cmd.Adapter.DbDataAdapter.SelectCommand.CommandText;

            }
            else
            {
                sql = cmd.Command;
            }
            string statementId = string.Empty;
            Regex idTag = new Regex(@"/\*Toad.*\*/");
            Match tagSearch = idTag.Match(sql);
            // No match leaves an empty id, which makes AddActualExecutionPlan skip the lookup.
            if (tagSearch.Groups[0].Success)
            {
                statementId = tagSearch.Groups[0].Value;
            }

            return statementId;
        }

        /// <summary>
        /// Add unique identifying tag to sql statement so we can find and remove actual explain
        /// plan output in
        /// </summary>
        /// <param name="oracleToadConnection"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public string IncludeActualExecutionPlan(OracleToadConnection oracleToadConnection, string sql)
        {
            // Sets the shared connection field, so later calls on this instance use this
            // connection.
            connection = oracleToadConnection;

            string explainWrappedSql = string.Empty;
            foreach (IParserChunk chunk in connection.Parser.Chunks(sql))
            {
                ParserChunk statement = (ParserChunk)chunk;
                switch (statement.ChunkType)
                {
                    case ChunkTypes.Select:
                    case ChunkTypes.WithQueryExpression:
                    case ChunkTypes.Update:
                    case ChunkTypes.Delete:
                    case ChunkTypes.Insert:
                    case ChunkTypes.Merge:
                        // A new id for each statement lets each one be found separately in
                        // SQLAREA.
                        GenerateStatementId();

                        explainWrappedSql += string.Format("{0} /*{1}*/{2}", statement.Text,
                            statementId, statement.Chunk.Terminator);
                        explainWrappedSql += Environment.NewLine;
                        break;
                    default:
                        explainWrappedSql += statement.Text + statement.Chunk.Terminator;
                        explainWrappedSql += Environment.NewLine;
                        break;
                }
            }
            return explainWrappedSql;
        }
    }
}
