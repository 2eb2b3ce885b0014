/*
 * Holds the options for one test run, edited through the startup form. Properties with DisplayName
 * and Category are shown for editing, and Browsable(false) ones stay hidden but are still read by
 * the tester. CloseErrorDialogs decides whether the dialog-closing thread does any work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Toad.DB2.Testing
{
    internal class AutoTesterSettings
    {

        [Browsable(false)]
        public bool RunDoeAutoTests { get; set; }

        [Browsable(false)]
        public IList<DoeAutoTest> DoeAutoTests { get; set; }

        [Browsable(false)]
        public bool ExplorerSelectedNodesOnly { get; set; }


        [DisplayName("Log passed test results")]
        [Category("Settings")]
        public bool LogPassedTests { get; set; }

        [DisplayName("Results path")]
        [Category("Settings")]
        public string ResultsPath { get; set; }

        [DisplayName("Start in separate thread")]
        [Category("Settings")]
        public bool StartInSeparateThread { get; set; }

        [Browsable(false)]
        public string LogFilePathPattern
        {
            get
            {
                // The placeholders in braces stay in the path and are filled in by RunTests at the
                // start of each run.
                return System.IO.Path.Combine(ResultsPath, "TDB2AutoTest_{testtype}_{dbname}_{date}_{time}.txt");
            }
        }

        [Browsable(false)]
        public bool CloseErrorDialogs { get; set; }

        [DisplayName("Run alter test")]
        [Category("Tests")]
        [Description("Opens alter dialog -> goes to the script tab -> checks output script is \"--No changes detected\"")]
        public bool RunAlterObjectWithNoChangesTest { get; set; }


        [DisplayName("Run privileges test")]
        [Category("Tests")]
        [Description("Opens prvileges dialog -> goes to the script tab -> checks output script is \"--No changes detected\"")]
        public bool RunObjectPrivilegesWithNoChangesTest { get; set; }


        [DisplayName("Run main menu create object test")]
        [Category("Tests")]
        [Description("Opens create dialog -> closes dialog.")]
        [Browsable(false)]
        public bool RunMainMenuCreateObjectTest { get; set; }


        [DisplayName("Run RHS Script Test")]
        [Category("Tests")]
        [Description("Locates object script tab on the RHS and checks script is not empty.")]
        [Browsable(false)]
        public bool RunRhsScriptTest
        {
            get
            {
                // Reads true only while StartInSeparateThread is also true. Setting it throws
                // unless StartInSeparateThread is already true, so that one must be set first.
                return StartInSeparateThread && _runRhsScriptTest;
            }
            set
            {
                if (!StartInSeparateThread)
                    throw new InvalidOperationException("Only can run in separate thread");
                _runRhsScriptTest = value;
            }
        }

        private bool _runRhsScriptTest;

        /// <summary>
        /// Defaults enable dialog closing, turn off logging of passed tests and point ResultsPath
        /// at a fixed local folder.
        /// </summary>
        public AutoTesterSettings()
        {
            LogPassedTests = false;
            RunAlterObjectWithNoChangesTest = true;
            RunObjectPrivilegesWithNoChangesTest = true;
            RunObjectPrivilegesWithNoChangesTest = false;
            CloseErrorDialogs = true;
            ResultsPath = @"C:\Work\Autotests\";
        }

    }
}
