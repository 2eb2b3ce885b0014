using System;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.Migration.Wrapper.ObjectCompareEngine
{
    /// <summary>
    /// High-level wrapper provides access to 
    /// CnS root manager object and its properties.
    /// </summary>
    public class Engine
    {
        #region Member objects

        /// <summary>
        /// Project file path
        /// </summary>
        private string projectFilePath;
        /// <summary>
        /// Root manager
        /// </summary>
        private ICNSRootManager rootManager;
        /// <summary>
        /// Generated sync script
        /// </summary>
        private ICNSScript syncScript;
        /// <summary>
        /// This object is used for progress reporting and stores current progress state
        /// </summary>
        private EngineRunProgress progress;

        #endregion

        #region Access properties

        /// <summary>
        /// Returns project file path
        /// </summary>
        public string ProjectFile
        {
            get
            {
                return this.projectFilePath;
            }
        }

        /// <summary>
        /// Returns root manager object
        /// </summary>
        public ICNSRootManager RootManager
        {
            get
            {
                return this.rootManager;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="projectFile">Project file to work with</param>
        public Engine( string projectFile )
        {
            this.projectFilePath = projectFile;

            // create new root manager
            this.rootManager = new CNS2RootManager();

            // create progress monitoring object
            this.progress = new EngineRunProgress();
        }

        #endregion

        #region Processing methods

        /// <summary>
        /// Performs full compare and sync script building
        /// </summary>
        public void Run()
        {
            // Steps must run in this order: the sync list comes from the loaded project's filter,
            // the pair can only be filled after the model loads, and the script needs the filled
            // pair.
            ReportProgress("Loading project from file");

            // Load predefined compare mapping into the root manager
            this.LoadProject();

            ReportProgress("Building sync list.");

            // set items to synchronize
            this.RootManager.SyncIdList = rootManager.FilterComponent.GetCheckedIDsListSource(false);

            ReportProgress("Loading database model.");

            // load model
            this.RootManager.LoadModel( this.progress, true );

            ReportProgress("Filling Root Pair");

            // Fill root pair
            this.RootManager.GetRootPair().Fill();

            ReportProgress("Generating sync script");

            // build sync script
            this.syncScript = this.RootManager.ScriptGenerate( true, this.progress );

            ReportProgress("Engine run finished.");
        }

        /// <summary>
        /// Generate report and save it to a file
        /// </summary>
        /// <param name="reportFileName">Output file name</param>
        public void GenerateReport( string reportFileName ) 
        {
            // Reads the root manager's current state, so it reflects results only after Run has
            // completed.
            DorleRia.General.UI.Report reportObj = new DorleRia.General.UI.Report( this.RootManager );
            reportObj.SaveReport( reportFileName, true, true );
        }

        /// <summary>
        /// Returns generated sync script
        /// </summary>
        /// <returns>String containing ALL pair sync script</returns>
        public string GetSyncScript()
        {
            // Throws NullReferenceException if called before Run has produced a script.
            return this.syncScript.Text;
        }

        private void ReportProgress( string message ) 
        {
            this.progress.SetMessage( message );
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Returns false for an empty path; load exceptions, including a missing file, propagate. Run
        /// ignores the result and continues with an unloaded root manager.
        /// </summary>
        private bool LoadProject()
        {
            bool fLoadOk = false;
            if( this.ProjectFile != "" )
            {
                try
                {
                    rootManager.LoadProject( this.ProjectFile, this.progress );
                    fLoadOk = true;
                }

                catch ( System.IO.FileNotFoundException )
                {
                    // The failure is recorded as the progress message and rethrown.
                    progress.SetMessage(
                        "Project file not found: " + this.ProjectFile );
                    throw;
                }
            }

            return fLoadOk;
        }

        #endregion
    }
}
