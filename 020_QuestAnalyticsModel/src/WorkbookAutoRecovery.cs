/*
 * Finds and cleans up autosave folders under a base temp folder. CreateAutoSaveInfo writes a JSON
 * autosave.log into a workbook's temp folder, and GetRecoverWorkbook later reads those logs back
 * into DiscoveredList, deleting folders it cannot use. A caller then fills RecoverList with the
 * entries to restore. CleanRequiredTempRecoverFiles and CleanAllTempRecoverFiles both loop over
 * DiscoveredList, so GetRecoverWorkbook must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using Quest.Talsaro.Logger;

namespace Quest.Analytics.Model
{
    public static class WorkbookAutoRecovery
    {
        /// <summary>
        /// Null until GetRecoverWorkbook first runs, and replaced by a new list on each run. While
        /// it is still null, the cleanup loops fail, and the error is caught and logged.
        /// </summary>
        private static List<WorkbookAutoSaveInfo> _discoveredList;

        public static List<WorkbookAutoSaveInfo> DiscoveredList
        {
            get { return _discoveredList; }
            set { _discoveredList = value; }
        }
        private static List<WorkbookAutoSaveInfo> _recoverList = new List<WorkbookAutoSaveInfo>();

        public static List<WorkbookAutoSaveInfo> RecoverList
        {
            get { return _recoverList; }
            set { _recoverList = value; }
        }

        public static void GetRecoverWorkbook(string BaseTempFolder)
        {
            try
            {
                _discoveredList = new List<WorkbookAutoSaveInfo>();
                DirectoryInfo tempDir = new DirectoryInfo(BaseTempFolder);
                if (tempDir.Exists)
                {
                    List<string> invalidFolderNames = new List<string>();
                    // Subfolders without an autosave.log are skipped and never deleted. A folder
                    // is kept only when its log parses, it holds a workbook.xml, and no kept entry
                    // already has the same WBFilePath. So of two folders logged for one workbook,
                    // only the first found survives.
                    foreach (DirectoryInfo tmpfolder in tempDir.GetDirectories())
                    {
                        string logPath = tmpfolder.FullName + @"\autosave.log";
                        if (File.Exists(logPath))
                        {
                            String json = File.ReadAllText(logPath);
                            try
                            {
                                WorkbookAutoSaveInfo wsi = (WorkbookAutoSaveInfo)JsonConvert.DeserializeObject(json, typeof(WorkbookAutoSaveInfo));
                                string wbxmlPath = tmpfolder.FullName + @"\workbook.xml";
                                if (File.Exists(wbxmlPath) && _discoveredList.Where(f=> f.WBFilePath == wsi.WBFilePath).Count() == 0)
                                {
                                    // FolderPath is reset to the folder actually scanned, whatever
                                    // path the log recorded.
                                    wsi.FolderPath = tmpfolder.FullName;
                                    _discoveredList.Add(wsi);
                                }
                                else
                                {
                                    invalidFolderNames.Add(tmpfolder.FullName);
                                }

                            }
                            catch (Exception ex)
                            {
                                invalidFolderNames.Add(tmpfolder.FullName);
                                MirandaLogger.LogError("GetRecoverWorkbook" + ex.Message, ex);
                            }

                        }
                    }

                    // Rejected folders are deleted with all their contents after the scan. A
                    // folder that cannot be deleted is skipped without logging.
                    foreach (string invalidFolder in invalidFolderNames)
                    {
                        try
                        {
                            Directory.Delete(invalidFolder, true);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("GetRecoverWorkbook" + ex.Message, ex);
            }
        }

        public static void CleanTempRecoverFiles(WorkbookAutoSaveInfo autoRecoveryInfo)
        {
            try
            {
                Directory.Delete(autoRecoveryInfo.FolderPath, true);
            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("CleanTempRecoverFiles" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Clean all the recovery files those not Required for recovery
        /// </summary>
        public static void CleanRequiredTempRecoverFiles()
        {
            try
            {
                // Matching uses reference equality, since WorkbookAutoSaveInfo does not override
                // Equals, so RecoverList must hold the very objects taken from DiscoveredList. One
                // try wraps the whole loop, so the first failed delete stops the rest.
                foreach (WorkbookAutoSaveInfo ai in _discoveredList)
                {
                    if (_recoverList.IndexOf(ai) == -1)
                    {
                        Directory.Delete(ai.FolderPath, true);
                    }
                }

            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("CleanRequiredTempRecoverFiles" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Clean all the discovered recovery files
        /// </summary>
        public static void CleanAllTempRecoverFiles()
        {
            try
            {
                foreach (WorkbookAutoSaveInfo ai in _discoveredList)
                {
                    Directory.Delete(ai.FolderPath, true);
                }

            }
            catch (Exception ex)
            {
                MirandaLogger.LogError("CleanRequiredTempRecoverFiles" + ex.Message, ex);
            }
        }


    }
    public class WorkbookAutoSaveInfo
    {
        public const string AutoSaveFileName = "autosave.log";
        public const string AutoSaveType_save = "save";
        public const string AutoSaveType_recover = "recover";
        public int ProcessID;
        /// <summary>
        /// Copies name and path from the workbook and records the process id and a UTC time text in
        /// the current culture's long formats. It then writes this object as JSON to autosave.log
        /// in the workbook's temp folder, replacing any earlier log. FolderPath is set after
        /// serializing, so the JSON holds its earlier value, and GetRecoverWorkbook resets it on
        /// reading.
        /// </summary>
        public void CreateAutoSaveInfo(Workbook wb, string Type)
        {
            WBName = wb.Name;
            WBFilePath = wb.FilePath;
            AutoSaveType = Type;
            ProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;
            LastSaveTime = DateTime.UtcNow.ToLongDateString() + " " + DateTime.UtcNow.ToLongTimeString();
            string workInfoJson = JsonConvert.SerializeObject(this);
            string infoPath = wb.TempFolder + @"\autosave.log";
            FolderPath = wb.TempFolder;
            File.WriteAllText(infoPath, workInfoJson);
        }

        public string WBName = String.Empty;
        public string WBFilePath = String.Empty;
        public string LastSaveTime = string.Empty;
        public string FolderPath = String.Empty;
        public string AutoSaveType = AutoSaveType_save;

    }
}
