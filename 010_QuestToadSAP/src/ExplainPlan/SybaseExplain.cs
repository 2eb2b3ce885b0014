/*
 * Produces a query plan for a SQL statement on a Sybase-family connection and exposes it as
 * DataSet tables and as plan XML. Explain picks a branch by provider and version: IQ connections
 * run the text under NOEXEC and read HTML_PLAN(), SQL Anywhere connections select PLAN() of the
 * quoted text, other servers below 15.0.0 collect text showplan messages, and newer servers also
 * read showplan_in_xml into a SybasePlan. In the ASE paths the InfoMessage handler gathers server
 * messages into an Explain Output table and parses the estimated I/O cost. Failures go through
 * FormatError into an Errors table or the plan's ErrorXml. Two static properties load and cache
 * XML definition files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Parser;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Util;
using Sybase.Data.AseClient;
using Quest.QP5;

namespace Quest.Toad.SAP.ExplainPlan
{
    /// <summary>
    /// 展現Sybase展現計畫資訊 The Sybase explain.
    /// </summary>
    public sealed class SybaseExplain
    {
        /// <summary>
        /// Text of coldefsSybase.xml cached by LoadPlanColDefFile and shared by all instances; an
        /// empty string means it has not been loaded yet, so the file is read again on the next
        /// request.
        /// </summary>
        private static string _columnsdefStr = "";
        /// <summary>
        /// Same caching for SybaseExplainMetadata.xml, filled by LoadMetaDataFile.
        /// </summary>
        private static string _metadataStr = "";

        /// <summary>
        /// Holds every result table of the most recent Explain; cleared at the start of each call
        /// and filled by the branch taken, the info-message handler, GetTable and FormatError.
        /// </summary>
        private readonly DataSet _dataset = new DataSet("Explain Plan");
        /// <summary>
        /// Estimated I/O cost parsed from the last matching info message; it keeps its value across
        /// calls and is copied to the connection's SAPTotalCost in the ASE 15+ path.
        /// </summary>
        private int cost = 0;

        #region SQL ANYWhere Needs
        private XmlDocument _xmlDocument; //本物件產生的XML文件資訊
        private DatabaseVersion _databaseVersion; //目的連線資料庫之版本
        /// <summary>
        /// Set to null at the start of the ASE paths so that FormatError records errors in an
        /// Errors table; once a SybasePlan exists, FormatError writes into its ErrorXml instead.
        /// </summary>
        private SybasePlan _plan; //Sybase的Plan格式物件，用來轉換產生XML格式(與產品相容)
        #endregion
        /// <summary>
        /// 初始化<see cref="SybaseExplain"/>類別的新執行個體 Explain  constructor
        /// </summary>
        public SybaseExplain()
        {
            // Sql stays empty until an Explain call reaches its end without returning early.
            Sql = "";
        }

        /// <summary>
        /// 要展現的SQL語句 Sql for explain
        /// </summary>
        /// <value>The SQL.</value>
        public string Sql { get; set; }

        /// <summary>
        /// TOAD 系統需要顯示的計畫欄位。The explain plan meta data file
        /// </summary>
        public static string ExplainPlanMetaData
        {
            // Read through LoadMetaDataFile, which returns the cached text after the first
            // non-empty load and throws BaseException when the file is missing.
            get { return LoadMetaDataFile(); }
        }

        /// <summary>
        /// Gets the explain plan col defs.
        /// </summary>
        /// <value>The explain plan col defs.</value>
        public static string ExplainPlanColDefs
        {
            get
            {
                // Read through LoadPlanColDefFile, with the same caching and missing-file
                // behaviour.
                return LoadPlanColDefFile();
            }
        }

        /// <summary>
        /// 展現計畫儲存的DataTable The raw data table.
        /// </summary>
        public DataTable RawDataTable
        {
            get
            {
                // Null until Explain has added a table; otherwise the first table added by the
                // last call, which depends on the branch taken and on errors, for example
                // queryplan for IQ and SQL Anywhere or Errors after a failure.
                if (_dataset == null || _dataset.Tables.Count == 0)
                    return null;
                return _dataset.Tables[0];
            }
        }

        /// <summary>
        /// 這個產品能顯示的XML格式 The data set as explain XML.
        /// </summary>
        public string DataSetAsExplainXML
        {
            get
            {
                // XML exists only when the ASE path has created a SybasePlan and the server is
                // 15.0.0 or later; SybasePlan.ToPlanXml returns its ErrorXml when set, otherwise
                // the wrapped step XML. The IQ and SQL Anywhere branches leave their output in
                // RawDataTable.
                if(_databaseVersion != null &&
                    _plan != null &&
                    _databaseVersion >= new DatabaseVersion(15,0,0))
                {
                    return _plan.ToPlanXml();
                }
               
                    // Servers below 15.0.0, or calls that produced no plan, yield an empty string.
                    return string.Empty;
            }
        }

        /// <summary>
        /// 執行展現計畫 Explain the SQL.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="text">The text to be explained.</param>
        /// <param name="currentSchema">The current schema.</param>
        /// <param name="parameters">Bind parameters.</param>
        public void Explain(
            Connection conn,
            string text,
            string currentSchema,
            object[] parameters
            )
        {
            try
            {
                // Version is captured first because the branch choice below and
                // DataSetAsExplainXML both compare it with 15.0.0; clearing tables drops the
                // results of a previous call on this instance.
                _databaseVersion = conn.Version;
                _dataset.Tables.Clear();
                // Provider checks come before the version check, so IQ and SQL Anywhere
                // connections take their own branch whatever their version; only other providers
                // are split at 15.0.0.
                if (conn.Provider is IQProvider)
                {
                    #region IQ Plan
                    // One adapter command is reused for every step by swapping CommandText: three
                    // options are set, the user's statement runs, HTML_PLAN() is read, and the
                    // options are set back in reverse order.
                    ToadDataAdapter adp = conn.Adapter(ConnectionType.QueryData, "set option QUERY_PLAN_TEXT_ACCESS = ON");
                    adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                    adp.DbDataAdapter.SelectCommand.CommandText = "set option QUERY_PLAN_TEXT_CACHING = ON";
                    adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                    adp.DbDataAdapter.SelectCommand.CommandText = "set option NOEXEC = ON";
                    adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                    adp.DbDataAdapter.SelectCommand.CommandText = text;                    

                    try
                    {
                        // Bind parameters are attached only for the user's statement and removed
                        // before the options are reset, so the set option commands never carry
                        // them.
                        if (parameters != null)
                        {
                            foreach (var p in parameters)
                            {
                                adp.DbDataAdapter.SelectCommand.Parameters.Add(p);
                            }
                        }
                        adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                        adp.DbDataAdapter.SelectCommand.CommandText = "select HTML_PLAN()";
                        IDataReader reader = adp.DbDataAdapter.SelectCommand.ExecuteReader();

                        //資訊很多，這邊直接轉成XHTML來給透過瀏覽器來呈現
                        DataTable dt = new DataTable("queryplan");
                        // DataTable.Load builds its columns from the reader, so the table shape
                        // follows whatever HTML_PLAN() returns.
                        dt.Load(reader);
                        _dataset.Tables.Add(dt);
                    }
                    catch (Exception exe)
                    {
                        //處理執行錯誤訊息
                        DataTable dt = new DataTable("queryplan");
                        dt.Columns.Add("plan", typeof(string));
                        // The error message is wrapped as a one-row 'plan' column holding a
                        // minimal HTML page, e.g. 'Table not found' becomes <HTML><BODY><H1>Table
                        // not found</H1></BODY></HTML>, so the caller reads it where a real plan
                        // would be.
                        dt.Rows.Add(string.Format("<HTML><BODY><H1>{0}</H1></BODY></HTML>", exe.Message));
                        dt.AcceptChanges();
                        _dataset.Tables.Add(dt);
                    }
                    adp.DbDataAdapter.SelectCommand.Parameters.Clear();
                    // These resets run after both success and the inner catch; an exception from
                    // any of them goes to the outer catch.
                    adp.DbDataAdapter.SelectCommand.CommandText = "set option NOEXEC = OFF";
                    adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                    adp.DbDataAdapter.SelectCommand.CommandText = "set option QUERY_PLAN_TEXT_CACHING = OFF";
                    adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                    adp.DbDataAdapter.SelectCommand.CommandText = "set option QUERY_PLAN_TEXT_ACCESS = OFF";
                    adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                    #endregion
                }
                else if (conn.Provider is SQLAnywhereProvider)
                {
                    #region SQL where Plan

                    //Replace linefeeds in text with blank otherwise query plan is nullified.
                    text = text.Replace('\n', ' ').Replace('\r', ' ').Replace("'", "''").Trim();

                    // Single quotes were doubled above so the statement fits inside the
                    // PLAN('...') literal: select * from t where a='x' becomes select PLAN('select
                    // * from t where a=''x''').
                    ToadDataAdapter adp = conn.Adapter(ConnectionType.QueryData, string.Format("select PLAN('{0}')", text));
                    try
                    {
                        if (parameters != null)
                        {
                            foreach (var p in parameters)
                            {
                                adp.DbDataAdapter.SelectCommand.Parameters.Add(p);
                            }
                        }
                        // Parameters are attached to the outer select rather than spliced into the
                        // literal; the returned plan lands in a queryplan table.
                        IDataReader reader = adp.DbDataAdapter.SelectCommand.ExecuteReader();

                        //This resulting plan returned is XML hence create a DataTable.
                        DataTable dt = new DataTable("queryplan");
                        dt.Load(reader);
                        _dataset.Tables.Add(dt);
                    }
                    catch (Exception exe)
                    {
                        // FormatError picks between an Errors table and _plan.ErrorXml by whether
                        // _plan is null.
                        FormatError(exe.Message);
                    }
                    #endregion
                }
                else if (_databaseVersion < new DatabaseVersion(15,0,0)
                    )
                {
                    #region 舊的ASE 14.x 以前的,显示形式为文字
                    // Providers other than IQ and SQL Anywhere on servers below 15.0.0 get only
                    // the text showplan messages collected by UseOldASEExplain.
                    UseOldASEExplain(conn, text, currentSchema, parameters);
                    #endregion
                }
                else
                {
                    
              
                            #region 新的ASE支援
                            //使用DbDataAdapter傳遞控制命令與資料
                            ToadDataAdapter adp = conn.Adapter(ConnectionType.QueryData, "");
    
                            //load up the parsed version of the sql
                            IEnumerable<IParserChunk> chunks = conn.Parser.Chunks(text);
    
                            #region 檢查是否為只讀動作
    
                            // If any parsed chunk's ChunkTypes name starts with 'Create', ignoring
                            // case, nothing is sent to the server; the InformationException
                            // reaches the outer catch and becomes an error through FormatError.
                            if (chunks.Any(chunk => Enum.GetName(typeof (ChunkTypes), chunk.ChunkType).StartsWith(
                                "Create",
                                StringComparison.InvariantCultureIgnoreCase)))
                            {
                                throw new InformationException("Create statements not supported for query plan.");
                            }
                            #endregion
    
                            //show_final_plan_xml, show_execio_xml
                            try
                            {
                                // Asks the server to send the final plan and execution I/O as XML
                                // messages; an AseException here switches to the text showplan
                                // fallback below.
                                adp.DbDataAdapter.SelectCommand.CommandText = "set plan for show_final_plan_xml, show_execio_xml to message on";
                                adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                            }
                            catch (AseException ase)//在14版無法下這個命令
                            {
                                Console.Out.WriteLine(ase.Message);

                                //回復原來的DataBase
                                adp.DbDataAdapter.SelectCommand.Connection.Close();
                                // The connection is closed and reopened after the rejected
                                // command, then ChangeDatabase uses currentSchema as the database
                                // name before the fallback runs.
                                adp.DbDataAdapter.SelectCommand.Connection.Open();
                                adp.DbDataAdapter.SelectCommand.Connection.ChangeDatabase(currentSchema);

                                //使用舊形式Explain SAP 無法支援的情況下
                                UseOldASEExplain(conn, text, currentSchema, parameters);


                                //建立一個錯誤訊息
                                if (_plan == null)
                                {
                                    // UseOldASEExplain sets _plan to null as its first step, so a
                                    // new SybasePlan is created here holding only the server
                                    // message as ErrorXml; DataSetAsExplainXML then returns that
                                    // message while the text showplan stays in the dataset.
                                    _plan = new SybasePlan();
                                }
                                _plan.ErrorXml = ase.Message;
                                // Returning here skips the XML path and leaves Sql unchanged.
                                return;
                            }
    
                            
                            // Showplan and noexec are turned on before the statement runs so the
                            // server reports a plan through info messages without executing it;
                            // they are turned off in reverse order afterwards.
                            adp.DbDataAdapter.SelectCommand.CommandText = "set showplan on";
                            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
    
                            //To avoid chunk part issue, such as "in :inparam", has to bring back the original SQL below
                            string strSimpleSQL = SqlBuilder.EvaluateSql(conn, text.Trim());

                            adp.DbDataAdapter.SelectCommand.CommandText = "set noexec on";
                            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

                            adp.DbDataAdapter.SelectCommand.CommandText = strSimpleSQL;
                            // Cleared before execution so a FormatError during the run lands in an
                            // Errors table rather than in an earlier plan's ErrorXml.
                            _plan = null;
                            
                            if (parameters != null)
                            {
                                foreach (var p in parameters)
                                {
                                    adp.DbDataAdapter.SelectCommand.Parameters.Add(p);
                                }
                            }
                            try
                            {
                                ((AseConnection)adp.DbDataAdapter.SelectCommand.Connection).InfoMessage +=
                                    SybaseExplain_InfoMessage;
                                // The handler is attached for this one execution and detached in
                                // finally, so only this statement's showplan messages fill the
                                // Explain Output table and update cost.
                                adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                            }
                            catch (Exception exe)
                            {
                                FormatError(exe.Message);
                            }
                            finally
                            {
                                ((AseConnection)adp.DbDataAdapter.SelectCommand.Connection).InfoMessage -=
                                    SybaseExplain_InfoMessage;
                            }
    
                            adp.DbDataAdapter.SelectCommand.Parameters.Clear();
                            adp.DbDataAdapter.SelectCommand.CommandText = "set noexec off";
                            // After noexec is off, the cost parsed by the handler is stored on the
                            // connection; the cast requires a SybaseConnection, otherwise it
                            // throws into the outer catch.
                            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                            ((SybaseConnection)conn).SAPTotalCost = cost;
    
                            // The XML plan may arrive spread over several rows;
                            // SybasePlan.LoadFromDataTable joins the first column of every row
                            // before searching for query blocks.
                            adp.DbDataAdapter.SelectCommand.CommandText = "select showplan_in_xml(-1)";
                            IDataReader reader;
                            DataTable dt;
                                reader = adp.DbDataAdapter.SelectCommand.ExecuteReader();
    
                                //產生XML 檔
                                dt = new DataTable("Explain output");
                                dt.Load(reader);
    
                                adp.DbDataAdapter.SelectCommand.CommandText = "set showplan off";
                                adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                                adp.DbDataAdapter.SelectCommand.CommandText = "set plan for show_final_plan_xml, show_execio_xml off";
                                adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
                
                                _plan = new SybasePlan();
                                _plan.LoadFromDataTable(dt);

                                try
                                {
                                    // GetTable turns every step into a grid row; any exception it
                                    // throws is ignored, leaving the XML plan available without
                                    // the grid table.
                                    _dataset.Tables.Add(GetTable(_plan));
                                }
                                catch
                                {

                                }
                            #endregion
                }
                // Reached only when no branch returned early; in the SQL Anywhere branch text was
                // already flattened and quote-doubled, so Sql keeps that form.
                Sql = text.Trim();
            }
            catch (Exception e)
            {
                // Any exception not handled inside a branch, including the Create check and failed
                // set commands, ends here as error XML.
                FormatError(e.Message);
            }
        }

        /// <summary>
        /// Builds a 27-column string grid with one row per entry in Xml.Children; LoadStep adds
        /// every step at every depth to that list, so nested steps appear as separate rows tied
        /// together by the ID and Pid columns.
        /// </summary>
        private DataTable GetTable(SybasePlan Xml)
        {
            DataTable dtAll = new DataTable();

            //欄位處理
            //ID,Pid,Operation,Object Name,Scan Order,Scan Type,ScanCoverage,AuxiliaryScan,Positioning,EstimateRowCount,EstimateRowSize,EstimatePIO
                                //EstimateLIO,IdxIOSizeKB,IdxReplStrategy,PlanVersion,PlanStatementNum,LineNum,TotalLogicalIO,TotalPhysicalIO,CPUCost
                                //NumberofThreads,OptTimeMS,OptTimetoFirstPlanMS,PlanEvaluated,PlanValid,ProcCacheByte
            dtAll.Columns.Add("ID");
            dtAll.Columns.Add("Pid");
            dtAll.Columns.Add("Operation");
            dtAll.Columns.Add("Object Name");
            dtAll.Columns.Add("Scan Order");
            dtAll.Columns.Add("Scan Type");
            dtAll.Columns.Add("ScanCoverage");
            dtAll.Columns.Add("AuxiliaryScan");
            dtAll.Columns.Add("Positioning");
            dtAll.Columns.Add("EstimateRowCount");
            dtAll.Columns.Add("EstimateRowSize");
            dtAll.Columns.Add("EstimatePIO");
            dtAll.Columns.Add("EstimateLIO");
            dtAll.Columns.Add("IdxIOSizeKB");
            dtAll.Columns.Add("IdxReplStrategy");
            dtAll.Columns.Add("PlanVersion");
            dtAll.Columns.Add("PlanStatementNum");
            dtAll.Columns.Add("LineNum");
            dtAll.Columns.Add("TotalLogicalIO");
            dtAll.Columns.Add("TotalPhysicalIO");
            dtAll.Columns.Add("CPUCost");
            dtAll.Columns.Add("NumberofThreads");
            dtAll.Columns.Add("OptTimeMS");
            dtAll.Columns.Add("OptTimetoFirstPlanMS");
            dtAll.Columns.Add("PlanEvaluated");
            dtAll.Columns.Add("PlanValid");
            dtAll.Columns.Add("ProcCacheByte");
            
            foreach (BasePlanStepInfo item in Xml.Children)
            {
                #region
                DataRow dr = dtAll.NewRow();

                // Column names are display names and GetValue keys are plan property names, paired
                // only by position: index 9 'EstimateRowCount' takes 'rowCnt' and index 11
                // 'EstimatePIO' takes 'pio', so adding or moving a column means changing both
                // lists together. LoadStep stores null for AuxiliaryScan and for the keys from
                // PlanVersion onward.
                dr[0] = item.GetValue("id");
                dr[1] = item.GetValue("pid");
                dr[2] = item.GetValue("operation");
                dr[3] = item.GetValue("objName");
                dr[4] = item.GetValue("scanOrder");
                dr[5] = item.GetValue("scanType");
                dr[6] = item.GetValue("scanCoverage");
                dr[7] = item.GetValue("AuxiliaryScan");
                dr[8] = item.GetValue("positioning");
                dr[9] = item.GetValue("rowCnt");
                dr[10] = item.GetValue("rowSz");
                dr[11] = item.GetValue("pio");
                dr[12] = item.GetValue("lio");
                dr[13] = item.GetValue("dataIOSizeInKB");
                dr[14] = item.GetValue("dataBufReplStrategy");
                dr[15] = item.GetValue("PlanVersion");
                dr[16] = item.GetValue("PlanStatementNum");
                dr[17] = item.GetValue("LineNum");
                dr[18] = item.GetValue("TotalLogicalIO");
                dr[19] = item.GetValue("TotalPhysicalIO");
                dr[20] = item.GetValue("CPUCost");
                dr[21] = item.GetValue("NumberofThreads");
                dr[22] = item.GetValue("OptTimeMS");
                dr[23] = item.GetValue("OptTimetoFirstPlanMS");
                dr[24] = item.GetValue("PlanEvaluated");
                dr[25] = item.GetValue("PlanValid");
                dr[26] = item.GetValue("ProcCacheByte");

                dtAll.Rows.Add(dr);
                #endregion
            }


            return dtAll;
        }



        /// <summary>
        /// Called by the ASE client for each batch of server messages while the statement runs
        /// under showplan; each call builds a fresh Explain Output table with one row per message
        /// and replaces any earlier table of that name, so only the latest batch is kept.
        /// </summary>
        private void SybaseExplain_InfoMessage(object obj, AseInfoMessageEventArgs args)
        {
            var dt = new DataTable("Explain Output");
            dt.Columns.Add("output");
            foreach (AseError error in args.Errors)
            {
                dt.Rows.Add(error.Message);
                Int32 pValue;
                // Only messages carrying the total estimated I/O cost update cost; if TryParse
                // fails cost becomes 0, while an exception from Substring is swallowed and leaves
                // cost as it was.
                if (error.Message.Contains("Total estimated I/O cost for statement "))
                {
                    try
                    {
                        string s2 = error.Message.ToString().Trim();
                        // The number is sliced from just after the last ':' up to two characters
                        // before the end of the trimmed message: a tail ': 150 .' gives ' 150',
                        // which int.TryParse reads as 150.
                        int i = s2.LastIndexOf(":") + 1;
                        int n = s2.Length - s2.LastIndexOf(":") - 3;
                        int.TryParse(s2.Substring(i, n), out pValue);
                        cost = pValue;
                    }
                    catch
                    {
                    }
                }
            }

            if (!_dataset.Tables.Contains(dt.TableName))
            {
                _dataset.Tables.Add(dt);
            }
            else
            {
                // Remove then Add keeps a single Explain Output table; the replacement goes to the
                // end of the table list.
                _dataset.Tables.Remove(dt.TableName);
                _dataset.Tables.Add(dt);
            }
        }


        /// <summary>
        /// Runs the statement under showplan and noexec so the plan arrives only as info messages
        /// handled by SybaseExplain_InfoMessage; no SybasePlan is built here, so within this method
        /// FormatError writes to an Errors table.
        /// </summary>
        private void UseOldASEExplain(Connection conn, string text, string currentSchema, object[] parameters)
        {
            //清空之前所有PLAN的資訊，因為有可能出現錯誤。
            _plan = null;

            //使用DbDataAdapter傳遞控制命令與資料
            ToadDataAdapter adp = conn.Adapter(ConnectionType.QueryData, "");

            //load up the parsed version of the sql
            IEnumerable<IParserChunk> chunks = conn.Parser.Chunks(text);

            #region 檢查是否為只讀動作

            // Same Create check as the ASE 15+ path; when reached from that path's fallback the
            // text has already passed it.
            if (chunks.Any(chunk => Enum.GetName(typeof(ChunkTypes), chunk.ChunkType).StartsWith(
                    "Create",
                    StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new InformationException("Create statements not supported for query plan.");
            }
            #endregion

            adp.DbDataAdapter.SelectCommand.CommandText = "set showplan on";
            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

            //To avoid chunk part issue, such as "in :inparam", has to bring back the original SQL below
            string strSimpleSQL = SqlBuilder.EvaluateSql(conn, text.Trim());

            adp.DbDataAdapter.SelectCommand.CommandText = "set noexec on";
            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();

            // The output of SqlBuilder.EvaluateSql runs, not the raw text, and bind parameters are
            // attached to it.
            adp.DbDataAdapter.SelectCommand.CommandText = strSimpleSQL;

            if (parameters != null)
            {
                foreach (var p in parameters)
                {
                    adp.DbDataAdapter.SelectCommand.Parameters.Add(p);
                }
            }
            ((AseConnection)adp.DbDataAdapter.SelectCommand.Connection).InfoMessage +=
                SybaseExplain_InfoMessage;
            // Execution errors are recorded through FormatError and do not stop the reset steps
            // below.
            try
            {
                adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
            }
            catch (Exception exe)
            {
                FormatError(exe.Message);
            }

            adp.DbDataAdapter.SelectCommand.Parameters.Clear();
            ((AseConnection)adp.DbDataAdapter.SelectCommand.Connection).InfoMessage -=
                SybaseExplain_InfoMessage;
            // noexec is turned off before showplan, the reverse of the order they were turned on.
            adp.DbDataAdapter.SelectCommand.CommandText = "set noexec off";
            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
            adp.DbDataAdapter.SelectCommand.CommandText = "set showplan off";
            adp.DbDataAdapter.SelectCommand.ExecuteNonQuery();
        }

        private static string LoadPlanColDefFile()
        {
            // A non-empty cache short-circuits, so a file with no content is read again on every
            // call.
            if (_columnsdefStr.Length > 0)
            {
                return _columnsdefStr;
            }

            string pMetadataPath = Global.ResolveAppPath(@"Plugins\SAP\coldefsSybase.xml");
            if (!File.Exists(pMetadataPath))
            {
                throw new BaseException(Global.GetString("File {0} not found.", pMetadataPath));
            }

            using (StreamReader sr = new StreamReader(pMetadataPath))
            {
                while (sr.ReadLine() is string line)
                {
                    // Lines are appended without separators, so the cached text holds the file's
                    // content with its line breaks removed.
                    _columnsdefStr += line;
                }
            }
            return _columnsdefStr;
        }

        private static string LoadMetaDataFile()
        {
            // Same cache check as LoadPlanColDefFile.
            if (_metadataStr.Length > 0)
            {
                return _metadataStr;
            }

            string metadataPath = Global.ResolveAppPath(@"Plugins\SAP\SybaseExplainMetadata.xml");
            if (!File.Exists(metadataPath))
            {
                throw new BaseException(Global.GetString("File {0} not found.", metadataPath));
            }

            using (StreamReader sr = new StreamReader(metadataPath))
            {
                while (sr.ReadLine() is string line)
                {
                    // Lines are joined without line breaks, as in LoadPlanColDefFile.
                    _metadataStr += line;
                }
            }
            return _metadataStr;
        }

        /// <summary>
        /// Wraps a message as &lt;ExplainPlan&gt;&lt;PlanElement id="1"
        /// error_h="..."/&gt;&lt;/ExplainPlan&gt;, the same root element the plan XML uses, and
        /// replaces _xmlDocument on every call.
        /// </summary>
        private void FormatError(string msg)
        {
            _xmlDocument = new XmlDocument();

            XmlElement rootElement = _xmlDocument.CreateElement("ExplainPlan");
            _xmlDocument.AppendChild(rootElement);
            XmlElement element = _xmlDocument.CreateElement("PlanElement");
            element.SetAttribute("id", "1");
            element.SetAttribute("error_h", msg);
            rootElement.AppendChild(element);
            // Without a plan the XML becomes the single row of an Errors table in the dataset;
            // with one it becomes ErrorXml, which SybasePlan.ToPlanXml returns in place of the
            // steps.
            if (_plan == null)
            {
                var dt = new DataTable("Errors");
                dt.Columns.Add("Error");
                dt.Rows.Add(_xmlDocument.OuterXml);
                dt.AcceptChanges();
                _dataset.Tables.Add(dt);
            }
            else
            {
                _plan.ErrorXml = _xmlDocument.OuterXml;
            }
        }

    }
}
