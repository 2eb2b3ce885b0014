/*
 * Loads a dataset's source data into the in-memory database as the data-source step of a refresh.
 * LoadSourceDataIntoIMDB keeps the valid, selected configured columns and checks their global
 * variables. It then opens a reader built by ReaderFactory, loads through IMDDB, and always closes
 * the connection and flushes buffers. runTask locks the workbook, calls the loader, and on success
 * marks the dataset and step refreshed and valid. On failure it logs the error and records it in
 * RefreshError. The two methods share failedDuringConnectionorPrepare, which decides whether
 * RefreshStatus is set to Failed.
 */
using Quest.Analytics.Model;
using Quest.Talsaro.IMDDB;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Talsaro.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.IMDDB.Expressions;

namespace Quest.Analytics.Application
{
    public class DataSourceTask : DataStepTask
    {
        /// <summary>
        /// Set by LoadSourceDataIntoIMDB when opening or preparing the reader throws; runTask then
        /// leaves RefreshStatus unchanged.
        /// </summary>
        bool failedDuringConnectionorPrepare = false;

        public delegate void RefreshStatus(string Message, int status);
        public RefreshStatus RefreshUpdate;

        public override string runDescription
        {
            get { return "Connects to datasource and fetches data"; }
        }

        public override string runDisplayLabel
        {
            get { return "DataSource"; }
        }


        /// <summary>
        /// Substitutes Global Variables present in the given sql.
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public string substituteGlobalVariables(string sql)
        {
            // Handed to the reader as a callback, so global variables in source SQL are replaced
            // using the workbook's IMDDB.
            return GlobalVariableEvaluator.EvaluateGlobalVariablesForSQL(sql, this.CurrentWorkbook.IMDDB);
        }
        public bool LoadSourceDataIntoIMDB()
        {
            // Invalid columns are removed from the step's source configuration itself, not just
            // from this load.
            this.DatasetFact.SourceStep.FactColumnsSourceConfigured.RemoveAll(f => f.IsValid == false);
            MirandaList<FactColumn> temp_selectedCols = new MirandaList<FactColumn>();
            // Cloned before filtering, so FactColumnsConfigured holds copies of the selected
            // source columns.
            temp_selectedCols.AddRange(this.DatasetFact.SourceStep.FactColumnsSourceConfigured.CloneCopy().Where(f => f.IsSelected == true).ToList());
            this.DatasetFact.FactColumnsConfigured = temp_selectedCols;
            // Must run before the global check, because that check compares each column's DataType
            // with its expression's type.
            this.DatasetFact.UpdateColumnTypeOnDataTypeChange();
            // A failure here throws before the try block, so failedDuringConnectionorPrepare stays
            // as it was.
            temp_selectedCols.ValidateExistanceofGlobalVariales(this.CurrentWorkbook.GlobalVariables, this.DatasetFact);            

            // Creates a proper datareader based on source type to read values from the datasource.
            DataReader dataReader = ReaderFactory.GetDataReader(this.DatasetFact);
            /// Assigns the call back function for substituting global variables
            dataReader.OnSubstituteGlobalVariables = substituteGlobalVariables;

			bool result = false;
            try
            {
                try
                {
                    // Open then prepare. Unless the message contains "datatype conflicts", a
                    // failure marks the dataset configuration Invalid. The flag is set and the
                    // exception is rethrown to runTask.
                    dataReader.OpenConnection();
                    dataReader.Prepare();
                }
                catch (Exception e)
                {
                    if(!e.Message.Contains("datatype conflicts"))
                        this.DatasetFact.ConfiguredStatus = ConfiguredStatus.Invalid;
                    failedDuringConnectionorPrepare = true;
                    throw;
                }
				// A false result means some columns did not load; runTask turns it into an error.
				result = IMDDB.LoadData(dataReader);
            }
            finally
            {
                // Runs whether the load succeeded or threw, so the connection is closed and cached
                // buffers are flushed either way.
                dataReader.CloseConnection();                
                this.IMDDB.FlushAllCachedBuffers(this.DatasetFact);
            }

			return result;
        }

        private MirandaDictionary<FactColumn, List<Object>> m_DataDict = new MirandaDictionary<FactColumn, List<Object>>();

        public DataSourceTask() { }      
        

        /// <summary>
        /// Runs the data-source step and turns the result or any exception into dataset and step
        /// status. Failures are logged and recorded rather than rethrown.
        /// </summary>
        public override void runTask()			
        {
            (this.DatasetFact.Steps[this.stepId].task as ITask).logIt(Model.Enums.DataStepLogType.Information, "OW", "Refreshing dataset - " + this.DatasetFact.FriendlyName);            
            try
            {
                (this.DatasetFact.Steps[this.stepId].task as ITask).logIt(Model.Enums.DataStepLogType.Information, "OW", "Opening workbook...");                               
                try
                {
                    // Locking the workbook serializes this refresh with other code that locks the
                    // same workbook object.
                    lock (this.CurrentWorkbook)
                    {
                        (this.DatasetFact.Steps[this.stepId].task as ITask).logIt(Model.Enums.DataStepLogType.Information, "FD", "Fetching data...");
                        // Set before loading, so it is updated even when the load fails.
                        this.DatasetFact.LastRefreshTime = DateTime.Now;                                                                                                    
                        bool isSourceDataLoadedToIMDB = this.LoadSourceDataIntoIMDB();                            
                        if (isSourceDataLoadedToIMDB)
                        {
                            // RefreshError is cleared only for single-step datasets.
                            if (this.DatasetFact.Steps.Count == 1)
                            {
                                this.DatasetFact.RefreshError = "";
							}
                            this.DatasetFact.RefreshStatus = Model.Enums.RefreshStatus.Refreshed;
                            
                            this.DatasetFact.ConfiguredStatus = ConfiguredStatus.Valid;
                            this.DatasetFact.Steps[stepId].IsRefreshed = true;
                            this.DatasetFact.Steps[stepId].IsModified = false;
                            (this.DatasetFact.Steps[0].task as ITask).logIt(Model.Enums.DataStepLogType.Information, "Start", "Data successfully loaded in memory.");
                        }
                        else
                        {
                            // The thrown exception is handled by the catch below, which rewrites
                            // RefreshError from the exception message.
                            this.DatasetFact.RefreshError = "During datasource step, one or more columns could not be loaded.";
                            throw new Exception("One or more columns could not be loaded properly");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Message order: the exception's Data["errormsg"] replaces Message, and an
                    // OutOfMemoryException replaces both with the cache-full text.
                    string errmsg = e.Message;
                    if (e.Data.Contains("errormsg"))
                    {
                        errmsg = Convert.ToString(e.Data["errormsg"]);
                    }
                    if (e is OutOfMemoryException)
                    {
                        errmsg = Res.STSDBColumnCacheFull_OOM_Error;
                    }
                    MirandaLogger.LogError(errmsg, e);
                    (this.DatasetFact.Steps[this.stepId].task as ITask).logIt(Model.Enums.DataStepLogType.Critical, "FW", "Failed to load data ");
                    (this.DatasetFact.Steps[this.stepId].task as ITask).logIt(Model.Enums.DataStepLogType.Critical, "FW", "Error: " + errmsg);
                    this.status = Model.Enums.DataSetStepStatus.Failed;
                    this.DatasetFact.Steps[this.stepId].IsRefreshed = false;
                    this.DatasetFact.RefreshError = "During datasource step, " + errmsg;
                    //Avoid setting refresh staus= Failed for when it is connect with source failed
                    if (!failedDuringConnectionorPrepare)
                    {
                        this.DatasetFact.RefreshStatus = Model.Enums.RefreshStatus.Failed;
                    }
                }
            }
            catch (Exception e)
            {
                MirandaLogger.LogError(e.Message, e);
                (this.DatasetFact.Steps[this.stepId].task as ITask).logIt(Model.Enums.DataStepLogType.Critical, "FW", "Failed to open workbook");                
                this.status = Model.Enums.DataSetStepStatus.Failed;                
                this.DatasetFact.Steps[this.stepId].IsRefreshed = false;
                this.DatasetFact.RefreshError = "During datasource step, " + "Failed to open workbook";
                //Avoid setting refresh staus= Failed for when it is connect with source failed
                if (!failedDuringConnectionorPrepare)
                {
                    this.DatasetFact.RefreshStatus = Model.Enums.RefreshStatus.Failed;
                }
            }
        }        
    }
}
