/*
 * Wraps an object-compare Engine built from a project file. LoadProjectAndExecute creates the
 * Engine on its first call and runs it, and later calls reuse and rerun that same Engine.
 * GetSyncScript and GenerateReport act only once an Engine exists; before that they return an
 * empty script or do nothing. The two server DataSource properties need LoadProjectAndExecute to
 * have run first.
 */
using System;
using System.Windows.Forms;
using DorleRia.Schema.DB2.Migration.Wrapper.ObjectCompareEngine;

namespace DorleRia.Schema.DB2.Migration.Wrapper
{
    public class CompareActivityInterface : IDisposable
    {
        #region Constructors

        public CompareActivityInterface(string pProjectFile)
        {
            m_projectFile = pProjectFile;
        }

        #endregion

        #region Fields

        private Engine m_engine;

        private string m_projectFile;

        #endregion

        #region Properties

        public string SourceServerConnectMediator
        {
            get
            {
                return m_engine.RootManager.ServerFirst.Connection.Parameters.DataSource.ToString();
            }
        }

        public string TargetServerConnectMediator
        {
            get
            {
                return m_engine.RootManager.ServerSecond.Connection.Parameters.DataSource.ToString();
            }
        }

        #endregion

        #region Methods

        public void LoadProjectAndExecute()
        {
            if (m_engine == null)
            {
                m_engine = new Engine(m_projectFile);
            }
            m_engine.Run();
        }

        public string GetSyncScript()
        {
            if (m_engine == null)
                return string.Empty;

            return m_engine.GetSyncScript();
        }

        public void GenerateReport(string reportFile)
        {
            if (m_engine != null)
                m_engine.GenerateReport(reportFile);
        }

        /// <summary>
        /// A null path starts a new object compare through MigrationFactory with no arguments
        /// beyond the sender; any other path is opened as a file instead.
        /// </summary>
        public static void ConfigureObjectCompare(object sender, string path)
        {
            if (path == null)
            {
                MigrationFactory.CompareObjects(sender, null);
            }
            else
            {
                MigrationFactory.OpenFile(path);
            }
        }

        /// <summary>
        /// Holds nothing to release here; the Engine is not disposed by this method.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
