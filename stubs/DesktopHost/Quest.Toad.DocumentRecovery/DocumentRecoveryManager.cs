// Stand-in for the desktop host's document auto-recovery: the folder of recovery copies and removing them.
using System;
using System.IO;

namespace Quest.Toad.DocumentRecovery
{
    public class DocumentRecoveryManager
    {
        /// <summary>Where recovery copies of workbooks are kept.</summary>
        public string WorkbookRecoveryDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Workbook Recovery");
            }
        }

        /// <summary>
        /// Looks for workbook recovery copies left by a run that did not end normally. No
        /// documents are offered for recovery here: the copies stay where they are.
        /// </summary>
        public void CheckWorkbookDocumentsForRecovery()
        {
        }

        public void DeleteWorkbookRecoveryFile(string file)
        {
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
                File.Delete(file);
        }
    }
}
