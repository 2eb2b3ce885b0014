/*
 * Runs a workflow step that connects to an FTP server through the library's SecureFTPConnection
 * and uploads or downloads files, either from an explicit per-file list or by a file mask with an
 * optional date window. Execute builds a fresh connection and reads its settings from stored
 * connection XML whose password fields have been decrypted. It then loops: connect if needed, test
 * the configured precondition, then run the upload pass followed by the download pass. Any
 * exception, including an unmet condition, leads to a pause and another attempt, up to
 * RetryAttempts more times, while movedEntries remembers list entries already moved so later
 * attempts skip them. Connection events are routed to the workflow service's log, and the public
 * properties carry the settings edited in the designer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using EnterpriseDT.Net.Ftp;
using Quest.Toad.Automation;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Encryption = Quest.Toad.Util.Encryption;
using Quest.Toad.FTP;
namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// The per-run fields (service, secureFTPConn, movedEntries) only hold useful values during
    /// Execute. Execute assigns them before any private helper or event handler reads them, so
    /// those members must not be called on their own.
    /// </summary>
    [ToolboxBitmap(typeof(FtpActivity), "Ftp.FtpActivityImage.png")]
    [ToolboxCaption(typeof(FtpActivity), "Ftp")]
    [Quest.Toad.Workflow.UI.InstanceNameBase("FTP_")]
    [Description("Download or upload one or more files using Toad's FTP utility")]
    [ActivityValidator(typeof (FtpActivityValidator))]
    [Designer(typeof (FtpActivityDesigner))]
    [Snippet(typeof (FtpActivitySnippet))]
    [ToolboxItem(typeof (FileToolBoxItem))]
    [ToolBoxOrder(6)]
    public sealed class FtpActivity : BaseActivity
    {
        #region Private Class Variables

        /// <summary>
        /// Created anew by each Execute call and closed in its finally block; the condition check,
        /// upload pass and download pass all act on this one instance.
        /// </summary>
        private SecureFTPConnection secureFTPConn;
        /// <summary>
        /// Logging sink taken from the execution context at the start of Execute; every helper and
        /// FTP event handler logs through it, so none of them may run before Execute has set it.
        /// </summary>
        private ToadWorkflowService service;
        /// <summary>
        /// Backing value for FtpXmlData, returned unchanged except while PublishingScript is set.
        /// </summary>
        private string ftpXmlData;
        /// <summary>
        /// Shared by UploadFiles, which rebuilds it on each read, and UploadFilePaths, which
        /// replaces its contents on each set, so either property sees whatever the other last
        /// wrote.
        /// </summary>
        private readonly List<FileDescription> uploadFileList = new List<FileDescription>();
        /// <summary>
        /// Shared by DownLoadFiles and DownLoadFilePaths in the same way as the upload list.
        /// </summary>
        private readonly List<FileDescription> downloadFileList = new List<FileDescription>();
        private string conditionLocalDirectory = string.Empty;
        private string conditionLocalWildcard = string.Empty;
        private string conditionRemoteDirectory = string.Empty;
        private string conditionRemoteWildcard = string.Empty;
        /// <summary>
        /// The constructor fills in defaults, and the date-window branches of PerformUpload and
        /// PerformDownload overwrite FromDate and ToDate on this object whenever they run.
        /// </summary>
        private FtpOperationOptions ftpOperationOptions = new FtpOperationOptions();
        /// <summary>
        /// List entries already moved during the current Execute, meaning transferred and then
        /// deleted at the source. It is cleared before the retry loop, and both passes skip entries
        /// found here, so a retry does not ask for a file whose source is already gone.
        /// </summary>
        private readonly List<FtpFileDescription> movedEntries = new List<FtpFileDescription>();

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults describe a download of every file matching "*.*" from the server root into the
        /// user's Personal folder, with no date filter. RetryAttempts 0 gives a single attempt, and
        /// WaitAmount 5 sets the pause in seconds if retries are later configured.
        /// </summary>
        public FtpActivity()
        {
            ftpOperationOptions.LocalDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ftpOperationOptions.RemoteDirectory = "/";
            ftpOperationOptions.FileMask = "*.*";
            ftpOperationOptions.Operation = "Download";
            ftpOperationOptions.DateOption = DateOptions.None;

            RetryAttempts = 0;
            WaitAmount = 5;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the remote target path for one upload from the entry's RemoteDirectory after
        /// bind-variable substitution, keeping only the last segment of fileName. There are three
        /// cases, chosen by the directory's form: a trailing slash, enclosing single quotes, or
        /// anything else.
        /// </summary>
        private string GenerateUpload(FtpFileDescription file, string fileName)
        {
            string upload;
            string remoteDir = BindVariableCheck.SubstituteVarsAndCheck(this, file.RemoteDirectory, false);
            // A directory that already ends in "/" is joined directly: "/pub/" and "a.txt" give
            // "/pub/a.txt", and "/" gives "/a.txt".
            if (remoteDir.EndsWith("/"))
            {
                upload = remoteDir + Path.GetFileName(fileName);
            }
            else
            {
                // A directory wrapped in single quotes keeps the quotes around the whole result.
                // The quotes are blanked and trimmed, then the name is appended with no separator,
                // so "'PROD.'" and "REPORT" give "'PROD.REPORT'". Any quote inside the directory
                // is also removed by the Replace.
                if (remoteDir.StartsWith("'") && remoteDir.EndsWith("'"))
                {
                    string temp = remoteDir.Replace("'", " ").Trim();
                    upload = "'" + temp + Path.GetFileName(fileName) + "'";
                }
                else
                {
                    // Any other directory gets a "/" separator: "/pub" and "a.txt" give
                    // "/pub/a.txt".
                    upload = remoteDir + "/" + Path.GetFileName(fileName);
                }
            }
            return upload;
        }

        /// <summary>
        /// Uploads in one of two modes chosen by UseFileMask. In list mode it sends each entry
        /// whose Operation equals "Upload" exactly (case-sensitive). In mask mode, only when the
        /// options' Operation is "Upload" in any case, it sends every local file matching the mask.
        /// Nothing happens when FtpOperationOptions is null. Exceptions are not caught here; they
        /// end the pass and reach the retry loop in Execute.
        /// </summary>
        private void PerformUpload()
        {
            if (FtpOperationOptions != null)
            {
                if (!FtpOperationOptions.UseFileMask)
                {
                    foreach (FtpFileDescription file in FtpOperationOptions.FileList)
                    {
                        if (file.Operation.Equals("Upload") && !movedEntries.Contains(file))
                        {
                            string fileName = string.Empty;
                            string upload = string.Empty;

                            // An entry without a Description names a file directly by
                            // LocalDirectory and FileName, both run through bind-variable
                            // substitution. An entry with a Description stands for a report
                            // located by FindReport.
                            if (string.IsNullOrEmpty(file.Description)) //direct file path
                            {
                                fileName =
                                    Path.Combine(
                                        BindVariableCheck.SubstituteVarsAndCheck(this, file.LocalDirectory, false),
                                        BindVariableCheck.SubstituteVarsAndCheck(this, file.FileName, false));

                                if (File.Exists(fileName))
                                {
                                    // Only the bare file name goes into GenerateUpload, so the
                                    // remote file keeps the local name under the entry's remote
                                    // directory.
                                    upload = GenerateUpload(file, Path.GetFileName(fileName));
                                    service.LogMessage(592, Global.GetString("Uploading file {0}", fileName));
                                    secureFTPConn.UploadFile(fileName, upload);
                                    service.LogMessage(592, Global.GetString("Successfully uploaded {0}", fileName));
                                    // Moving deletes the local source after the upload call
                                    // returns. DeleteLocalFile logs rather than throws if the
                                    // delete fails, and the entry is recorded as moved either way,
                                    // so later attempts skip it.
                                    if (FtpOperationOptions.MoveFiles)
                                    {
                                        DeleteLocalFile(fileName);
                                        movedEntries.Add(file);
                                    }
                                }
                                else
                                {
                                    // A missing file stops the whole upload with an exception.
                                    // Entries already uploaded stay uploaded, and the retry loop
                                    // runs the list again from the start, skipping entries
                                    // already moved.
                                    throw new ApplicationException(Global.GetString("File not found: {0}", fileName));
                                }
                            }
                            else //Upload Report
                            {
                                // Only the Description is copied into a fresh FileDescription for
                                // the lookup; a null or empty result counts as not found and
                                // throws below.
                                var item = new FileDescription();
                                item.Description = file.Description;
                                fileName = Quest.Toad.Workflow.UI.ToadFile.FindReport(this, item);

                                if (!string.IsNullOrEmpty(fileName))
                                {
                                    // The remote name comes from the FindReport result, while the
                                    // local path joins that result to the entry's LocalDirectory
                                    // as stored, without bind-variable substitution.
                                    upload = GenerateUpload(file, fileName);
                                    fileName = Path.Combine(file.LocalDirectory, fileName);
                                    service.LogMessage(592, Global.GetString("Uploading file {0}", fileName));
                                    secureFTPConn.UploadFile(fileName, upload);
                                    service.LogMessage(592, Global.GetString("Successfully uploaded {0}", fileName));
                                    if (FtpOperationOptions.MoveFiles)
                                    {
                                        DeleteLocalFile(fileName);
                                        movedEntries.Add(file);
                                    }
                                }
                                else
                                {
                                    // The error text shows the entry's FileName expanded by
                                    // GenerateFullPath, not the Description used for the lookup.
                                    throw new ApplicationException(Global.GetString("Report not found: {0}",
                                                                                    Quest.Toad.Workflow.UI.ToadFile.
                                                                                        GenerateFullPath(
                                                                                            file.FileName)));
                                }
                            }
                        }
                    }
                } //file mask part
                else if (FtpOperationOptions.Operation.Equals("Upload",StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(FtpOperationOptions.FileMask) &&
                         !string.IsNullOrEmpty(FtpOperationOptions.RemoteDirectory))
                {
                    // customRange is set by the three date options; DateOptions.None instead sends
                    // every match in a single library call and skips the per-file loop.
                    bool customRange = false;
                    DateTime today = DateTime.Now;

                    // In mask mode only the mask passes through bind-variable substitution;
                    // LocalDirectory and RemoteDirectory are used as stored.
                    string fileMask = BindVariableCheck.SubstituteVarsAndCheck(this, FtpOperationOptions.FileMask, false);
                    switch (FtpOperationOptions.DateOption)
                    {
                        case DateOptions.None:
                            service.LogMessage(592, Global.GetString("Uploading files using mask {0}",fileMask));
                            // After the bulk upload, moving means listing the local matches again
                            // with GetLocalFiles and deleting each one.
                            secureFTPConn.UploadMultiple(FtpOperationOptions.LocalDirectory, FtpOperationOptions.RemoteDirectory, fileMask, false);
                            if (FtpOperationOptions.MoveFiles)
                            {
                                FileInfo[] localFiles = GetLocalFiles(fileMask, FtpOperationOptions.LocalDirectory);
                                foreach (var fileInfo in localFiles)
                                {
                                    DeleteLocalFile(fileInfo.FullName);
                                }
                            }
                            break;
                        case DateOptions.LastWeek:
                            // Last week spans seven calendar days back to the end of today. If
                            // today is the 10th, FromDate becomes the 3rd at 00:00:00 and ToDate
                            // the 10th at 23:59:59.
                            DateTime fromDate = DateTime.Now.AddDays(-7);
                            FtpOperationOptions.FromDate = new DateTime(fromDate.Year,fromDate.Month,fromDate.Day,0,0,0);
                            FtpOperationOptions.ToDate = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
                            customRange = true;
                            break;
                        case DateOptions.LastMonth:
                            // AddMonths keeps the day number when it can and otherwise clamps it,
                            // so on 31 March the window starts on the last day of February at
                            // midnight.
                            DateTime lastMonth = DateTime.Now.AddMonths(-1);
                            FtpOperationOptions.FromDate = new DateTime(lastMonth.Year, lastMonth.Month, lastMonth.Day, 0, 0, 0);
                            FtpOperationOptions.ToDate = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
                            customRange = true;
                            break;
                        case DateOptions.Custom:
                            // Custom dates are widened to whole days: the start moves to midnight
                            // and the end to 23:59:59. The widened values are written back into
                            // the options.
                            DateTime from = FtpOperationOptions.FromDate;
                            DateTime to = FtpOperationOptions.ToDate;
                            FtpOperationOptions.FromDate = new DateTime(from.Year, from.Month, from.Day, 0, 0, 0);
                            FtpOperationOptions.ToDate = new DateTime(to.Year, to.Month, to.Day, 23, 59, 59);
                            customRange = true;
                            break;
                        
                    }

                    // Only the date-filtered modes reach this loop; each local match is checked
                    // against the window and sent one by one.
                    if (customRange)
                    {
                        // GetLocalFiles lists the top level of LocalDirectory only, so files in
                        // subfolders are never considered.
                        FileInfo[] localFiles = GetLocalFiles(fileMask, FtpOperationOptions.LocalDirectory);
                        service.LogMessage(592, Global.GetString("Uploading files with mask {0} and date range {1} to {2}", fileMask, FtpOperationOptions.FromDate,
                            FtpOperationOptions.ToDate));
                        foreach (var fileInfo in localFiles)
                        {
                            string upload;
                            // The remote path is built here without GenerateUpload, so a quoted
                            // remote directory gets no special handling in this mode.
                            if (FtpOperationOptions.RemoteDirectory.EndsWith("/"))
                            { 
                                upload = FtpOperationOptions.RemoteDirectory + fileInfo.Name;
                            }
                            else
                            {
                                upload = FtpOperationOptions.RemoteDirectory + "/" + fileInfo.Name;
                            }
                            // Both bounds are strict. With FromDate at 00:00:00 on the 3rd, a file
                            // last written at exactly that instant is left out, as is one written
                            // at exactly 23:59:59 on the end day.
                            if (fileInfo.LastWriteTime.CompareTo(FtpOperationOptions.FromDate) > 0)
                            {
                                if (fileInfo.LastWriteTime.CompareTo(FtpOperationOptions.ToDate) < 0)
                                {
                                    service.LogMessage(592, Global.GetString("Uploading file {0}", fileInfo.FullName));
                                    secureFTPConn.UploadFile(fileInfo.FullName, upload);
                                    service.LogMessage(592, Global.GetString("Successfully uploaded {0}", fileInfo.FullName));
                                    if (FtpOperationOptions.MoveFiles)
                                    {
                                        DeleteLocalFile(fileInfo.FullName);
                                    }
                                }
                            }
                        }
                    }
                    // Logged after every mask upload, whether the bulk call or the date loop ran,
                    // and also when the date loop matched nothing.
                    service.LogMessage(592, Global.GetString("Successfully uploaded files using wildcard {0}",fileMask));
                }
            }

        }

        /// <summary>
        /// Lists files matching fileMask in the top level of localDirectory. When the mask has a
        /// literal extension, the result is narrowed to names whose extension equals it, ignoring
        /// case. For example, with "*.txt" a name such as "a.txt1" returned by GetFiles is dropped.
        /// Masks such as "*.*" or "*.t?t" skip this narrowing because their extension contains a
        /// wildcard.
        /// </summary>
        private FileInfo[] GetLocalFiles(string fileMask, string localDirectory)
        {
            var di = new DirectoryInfo(localDirectory);
            string fileFilterExtension = Path.GetExtension(fileMask);
            if (!string.IsNullOrEmpty(fileMask) && !string.IsNullOrEmpty(fileFilterExtension) &&
                !fileFilterExtension.Contains("*") && !fileFilterExtension.Contains("?"))
            {
                return di.GetFiles(fileMask, SearchOption.TopDirectoryOnly).Where(
                        str =>
                        Path.GetExtension(str.Name).Equals(fileFilterExtension, StringComparison.InvariantCultureIgnoreCase)).
                    ToArray();
            }
            return di.GetFiles(fileMask, SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// Deletes one local file and logs the outcome. Any exception is swallowed, with its
        /// message written to the verbose log, so a failed delete never fails the transfer that
        /// preceded it.
        /// </summary>
        private void DeleteLocalFile(string filename)
        {

            try
            {
                File.Delete(filename);
                service.LogMessage(592, Global.GetString("File {0} successfully removed.", filename));
            }
            catch (Exception ex)
            {
                service.LogMessage(592, Global.GetString("Failed to delete file {0}.", filename));
                service.LogVerboseMessage(592, ex.Message);
            }
        }

        /// <summary>
        /// Mirrors PerformUpload for downloads. In list mode it handles entries whose Operation
        /// equals "Download" exactly and that are not yet moved. In mask mode it runs only when the
        /// options' Operation is "Download" in any case and both the mask and LocalDirectory are
        /// non-empty. Errors from the library propagate to the retry loop in Execute.
        /// </summary>
        private void PerformDownload()
        {
            if (FtpOperationOptions != null)
            {
                if (!FtpOperationOptions.UseFileMask)
                {
                    foreach (FtpFileDescription file in FtpOperationOptions.FileList)
                    {
                        if (file.Operation.Equals("Download") && !movedEntries.Contains(file))
                        {
                            // The remote path is RemoteDirectory plus "/" plus FileName as given,
                            // while the local target keeps only the last segment. For example,
                            // "out/a.txt" under "/data" fetches "/data/out/a.txt" into
                            // LocalDirectory\a.txt.
                            string fileName = BindVariableCheck.SubstituteVarsAndCheck(this, file.FileName, false);
                            string download = Path.Combine(BindVariableCheck.SubstituteVarsAndCheck(this,file.LocalDirectory,false),
                                                           Path.GetFileName(fileName));
                            secureFTPConn.DownloadFile(download,
                                                       BindVariableCheck.SubstituteVarsAndCheck(this,file.RemoteDirectory,false) + "/" + fileName);
                            service.LogMessage(592, Global.GetString("Successfully downloaded {0}", fileName));
                            // Moving deletes the remote file after the download and records the
                            // entry, so a retry does not ask for a file that no longer exists on
                            // the server.
                            if (FtpOperationOptions.MoveFiles)
                            {
                                secureFTPConn.DeleteFile(BindVariableCheck.SubstituteVarsAndCheck(this,file.RemoteDirectory,false) + "/" + fileName);
                                movedEntries.Add(file);
                            }
                        }
                    }
                }
                else if (FtpOperationOptions.Operation.Equals("Download", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(FtpOperationOptions.FileMask) &&
                     !string.IsNullOrEmpty(FtpOperationOptions.LocalDirectory))
                {
                    // The server directory is changed first and then read back. The date branch
                    // below downloads and deletes by bare file name, which resolves against this
                    // directory, so this step must come first.
                    secureFTPConn.ServerDirectory = FtpOperationOptions.RemoteDirectory;
                    string remoteDirectory = secureFTPConn.ServerDirectory;
                    bool customRange = false;
                    DateTime today = DateTime.Now;
                    string fileMask = BindVariableCheck.SubstituteVarsAndCheck(this, FtpOperationOptions.FileMask, false);
                    switch (FtpOperationOptions.DateOption)
                    {
                        case DateOptions.None:
                            service.LogMessage(592, Global.GetString("Downloading files using mask {0}", fileMask));
                            // With no date filter, all remote matches are fetched in one call;
                            // when moving, the same mask is then used to delete them on the
                            // server.
                            secureFTPConn.DownloadMultiple(FtpOperationOptions.LocalDirectory, remoteDirectory, fileMask, false);
                            if (FtpOperationOptions.MoveFiles)
                            {
                                secureFTPConn.DeleteMultipleFiles(remoteDirectory, fileMask, false);
                            }
                            break;
                        case DateOptions.LastWeek:
                            DateTime fromDate = DateTime.Now.AddDays(-7);
                            FtpOperationOptions.FromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
                            FtpOperationOptions.ToDate = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
                            customRange = true;
                            break;
                        case DateOptions.LastMonth:
                            DateTime lastMonth = DateTime.Now.AddMonths(-1);
                            FtpOperationOptions.FromDate = new DateTime(lastMonth.Year, lastMonth.Month, lastMonth.Day, 0, 0, 0);
                            FtpOperationOptions.ToDate = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
                            customRange = true;
                            break;
                        case DateOptions.Custom:
                            DateTime from = FtpOperationOptions.FromDate;
                            DateTime to = FtpOperationOptions.ToDate;
                            FtpOperationOptions.FromDate = new DateTime(from.Year, from.Month, from.Day, 0, 0, 0);
                            FtpOperationOptions.ToDate = new DateTime(to.Year, to.Month, to.Day, 23, 59, 59);
                            customRange = true;
                            break;
                    }

                    if (customRange)
                    {
                        service.LogMessage(592, Global.GetString("Downloading files using mask {0} and date range {1} to {2}", fileMask, FtpOperationOptions.FromDate,
                            FtpOperationOptions.ToDate));
                        // The date branch lists the remote directory itself and then filters by
                        // name and by LastModified.
                        FTPFile[] fileInfos = secureFTPConn.GetFileInfos(remoteDirectory, false);

                        // The mask is escaped and each "*" turned back into ".*", anchored at both
                        // ends and matched case-insensitively. For example, "*.csv" becomes
                        // "^.*\.csv$", which matches "DATA.CSV" but not "data.csv.bak".
                        var wildcardRegex = new Regex("^" + Regex.Escape(fileMask).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);


                        foreach (FTPFile fileInfo in fileInfos.Where(x => wildcardRegex.IsMatch(x.Name)))
                        {
                            // Bounds are strict, as in the upload loop: a file modified exactly at
                            // FromDate or ToDate is not downloaded.
                            if (fileInfo.LastModified.CompareTo(FtpOperationOptions.FromDate) > 0)
                            {
                                if (fileInfo.LastModified.CompareTo(FtpOperationOptions.ToDate) < 0)
                                {
                                    service.LogMessage(592, Global.GetString("Downloading file {0}", fileInfo.Name));
                                    if (fileInfo.LastModified.CompareTo(FtpOperationOptions.FromDate) > 0)
                                    {
                                        if (fileInfo.LastModified.CompareTo(FtpOperationOptions.ToDate) < 0)
                                        {
                                            // The local folder is run through bind-variable
                                            // substitution here; the remote side is the bare name,
                                            // relative to the server directory set above.
                                            secureFTPConn.DownloadFile(Path.Combine(BindVariableCheck.SubstituteVarsAndCheck(this, FtpOperationOptions.LocalDirectory, false),
                                                                        Path.GetFileName(fileInfo.Name)), fileInfo.Name);
                                            if (FtpOperationOptions.MoveFiles)
                                            {
                                                // The remote delete also uses the bare name, so it
                                                // targets the file in the current server directory.
                                                secureFTPConn.DeleteFile(fileInfo.Name);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Logged after every mask download, including when no remote file fell inside
                    // the date window.
                    service.LogMessage(592, Global.GetString("Successfully downloaded files using wildcard {0}", fileMask));
                }
            }
        }

        /// <summary>
        /// Tests the configured precondition before any transfer. It returns true to proceed, and
        /// false makes Execute throw, which counts as a failed attempt and so is retried like a
        /// transfer error. Directory and wildcard values are used as stored, without bind-variable
        /// substitution.
        /// </summary>
        private bool CheckCondition()
        {
            switch (Condition)
            {
                case FtpCondition.LocalDirectoryExists:
                    if (Directory.Exists(ConditionLocalDirectory))
                    {
                        service.LogMessage(592, Global.GetString("Local directory found, continuing execution."));
                        return true;
                    }
                    service.LogMessage(592, Global.GetString("Local directory not found, stopping execution."));
                    return false;

                case FtpCondition.LocalFileExists:
                    // The wildcard may carry a subfolder. With directory "C:\in" and wildcard
                    // "sub\*.csv", the search runs in "C:\in\sub" with filter "*.csv". A plain
                    // "*.csv" searches "C:\in" itself.
                    string fileFilter = Path.GetFileName(ConditionLocalWildcard);
                    string folderPath = Path.Combine(ConditionLocalDirectory,
                                                     Path.GetDirectoryName(ConditionLocalWildcard) ?? string.Empty);
                    if (!string.IsNullOrEmpty(folderPath) && !string.IsNullOrEmpty(fileFilter))
                    {
                        // Directory.GetFiles throws if the folder is missing. The exception leaves
                        // CheckCondition and is handled by the retry loop, like a false result.
                        string[] files = Directory.GetFiles(folderPath, fileFilter);

                        if (files.Length > 0)
                        {
                            service.LogMessage(592, Global.GetString("Local file found, continuing execution."));
                            return true;
                        }
                    }

                    service.LogMessage(592, Global.GetString("Local file not found, stopping execution."));

                    return false;

                case FtpCondition.RemoteDirectoryExists:
                    // The existence test is done by the connection on the server, using the stored
                    // directory text.
                    if (secureFTPConn.DirectoryExists(ConditionRemoteDirectory))
                    {
                        service.LogMessage(592, Global.GetString("Remote directory found, continuing execution."));
                        return true;
                    }
                    service.LogMessage(592, Global.GetString("Remote directory not found, stopping execution."));

                    return false;

                case FtpCondition.RemoteFileExists:
                    // The remote file check lists ConditionRemoteDirectory and matches each
                    // name against the wildcard.
                    var remoteWildcardRegex = new Regex("^" + Regex.Escape(ConditionRemoteWildcard).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                    // Escaping, then restoring "*" as ".*" and "?" as ".", turns "rep?.txt" into
                    // "^rep.\.txt$", which matches "REP1.TXT" but not "rep10.txt". Entries flagged
                    // Dir are skipped, so a matching subdirectory does not count.
                    if (secureFTPConn.GetFileInfos(ConditionRemoteDirectory, false).Any(x => !x.Dir && remoteWildcardRegex.IsMatch(x.Name)))
                    {
                        service.LogMessage(592, Global.GetString("Remote file found, continuing execution."));
                        return true;
                    }
                    service.LogMessage(592, Global.GetString("Remote file not found, stopping execution."));

                    return false;

                // With no condition, the transfer always proceeds.
                case FtpCondition.None:
                    service.LogMessage(592, Global.GetString("No FTP issues found, continuting FTP operation."));
                    return true;

                // Any other enum value is treated like None and lets the transfer proceed.
                default:
                    service.LogMessage(592, Global.GetString("Unknown condition, continuing execution."));

                    return true;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs one complete FTP job and always reports the activity as Closed. A final failure is
        /// passed to HandleException instead of being thrown out of the workflow.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (Global.BatchMode)
            {
                // In batch mode the activity type name is appended to the action log before any
                // work starts.
                ActionManagement.ActionInvoker.AppendLogEntry("Automation." + executionContext.Activity.GetType().Name);
            }
            service = executionContext.GetService<ToadWorkflowService>();

            try
            {
                // Setting the process-wide current directory to the script's folder makes relative
                // local paths in the settings resolve against that folder.
                if (!string.IsNullOrEmpty(Quest.Toad.Workflow.UI.ToadFile.CurrentScriptPath))
                {
                    Directory.SetCurrentDirectory(Quest.Toad.Workflow.UI.ToadFile.CurrentScriptPath);
                }
                
                // Order matters: defaults are applied first, then event handlers are attached so
                // Connect and transfer messages reach the log, then the stored settings with
                // decrypted secrets are loaded.
                secureFTPConn = new SecureFTPConnection();

                InitFtpConn();

                HookupFTPEvents(secureFTPConn);
                
                secureFTPConn.ReadXml(LoadSettings());

                const int logError = 487;
                // Cleared per run so entries moved in an earlier Execute are transferred again on
                // a new run.
                movedEntries.Clear();
                Exception exception = null;
                int i = 0;
                bool retry;
                // i counts finished attempts; the while condition increments it after each
                // failure. With RetryAttempts 2, the attempts run with i = 0, 1, 2, and the third
                // failure meets i >= RetryAttempts and breaks, giving three tries in all. With
                // RetryAttempts 0, the first failure breaks at once with no pause.
                do
                {
                    try
                    {
                        if (RetryAttempts > 0)
                        {
                            service.LogMessage(logError, string.Format("Attempt #{0} of {1}.", i + 1, RetryAttempts + 1));
                        }

                        // A connection still open from an earlier attempt is reused; only a
                        // dropped one is reconnected.
                        if (!secureFTPConn.IsConnected)
                        {
                            secureFTPConn.Connect();
                        }

                        // Both passes run on every attempt, upload before download. Each pass acts
                        // only on entries or an Operation meant for it, and movedEntries keeps
                        // moved list entries from being sent twice.
                        if (CheckCondition())
                        {
                            PerformUpload();
                            PerformDownload();
                        }
                        else
                        {
                            // An unmet condition is raised as an error so it goes through the same
                            // logging and retry path as a transfer failure.
                            throw new Exception("Ftp Condition not met");
                        }

                        // Clearing both values ends the loop and tells the check after it that the
                        // last attempt succeeded.
                        retry = false;
                        exception = null;
                    }
                    catch (Exception ex)
                    {
                        // Every failure is logged, including those that are retried, so the log
                        // shows each attempt's error.
                        retry = true;
                        exception = ex;
                        service.LogError(exception);
                        if (i >= RetryAttempts)
                        {
                            break;
                        }

                        // The pause runs in one-second sleeps, with DoEvents between them to keep
                        // a hosting UI responsive. A WaitAmount of zero or less skips the pause.
                        service.LogMessage(logError, string.Format("Retry in {0} seconds.", WaitAmount));
                        for (int j = 0; j < WaitAmount; j++)
                        {
                            Thread.Sleep(1000);
                            Application.DoEvents();
                        }
                    }
                }
                while (retry && i++ < RetryAttempts);

                // Only the last attempt's exception is rethrown, to the outer catch below;
                // exceptions from earlier attempts were already logged.
                if (retry && exception != null)
                {
                    throw exception;
                }
            }
            catch (Exception exception)
            {
                // Errors from setup, such as XML that cannot be loaded, land here directly without
                // any retry.
                HandleException(exception, service);
            }
            finally
            {
                // The connection is closed only if it is still open, which fires the Closing and
                // Closed handlers.
                if (secureFTPConn != null && secureFTPConn.IsConnected)
                {
                    secureFTPConn.Close();
                }
            }
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Returns the same snippet type named in the class's Snippet attribute.
        /// </summary>
        public override System.Type SnippetType()
        {
            return (typeof(FtpActivitySnippet));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets defaults on a new connection before the stored XML settings are read. The local
        /// directory is the last file-open path, or the application directory when no such path is
        /// stored.
        /// </summary>
        private void InitFtpConn()
        {
            secureFTPConn.LicenseKey = "YOUR_LICENSE_KEY";
            secureFTPConn.LicenseOwner = "YOUR_LICENSE_OWNER";
            secureFTPConn.LocalDirectory =
                !string.IsNullOrEmpty(AutomationSettings.Instance.LastFileOpenPath)
                    ? AutomationSettings.Instance.LastFileOpenPath
                    : Global.ApplicationDirectory;
            secureFTPConn.AutoSecure = true;
            secureFTPConn.DeleteOnFailure = true;
            secureFTPConn.UseGuiThreadIfAvailable = false;
        }

        /// <summary>
        /// Gets FTP connection
        /// </summary>
        /// <param name="errorMsg">Error Message</param>
        public FTPMediator GetConnection(out string errorMsg)
        {
            // errorMsg is always null here. The mediator receives the connection XML without the
            // decryption that LoadSettings applies, and is named after FtpConnection.
            errorMsg = null;
            var xmlDoc = GetConnectionXml();

            return new FTPMediator { Xml = xmlDoc.InnerXml, UseCustomName = true, Name = FtpConnection };
        }

        /// <summary>
        /// A named connection found in FTPStorage takes precedence over the embedded XML. An
        /// unknown name, or no name at all, falls back to FtpXmlData. Each call builds a new
        /// XmlDocument, so changes made to the result do not reach the stored data.
        /// </summary>
        private XmlDocument GetConnectionXml()
        {
            var xmlDoc = new XmlDocument();

            if (!string.IsNullOrEmpty(FtpConnection))
            {
                var connectionData = FTPStorage.GetConnectionData(FtpConnection);
                xmlDoc.LoadXml(connectionData != null ? connectionData.OuterXml : FtpXmlData);
            }
            else
            {
                xmlDoc.LoadXml(FtpXmlData);
            }

            return xmlDoc;
        }

        /// <summary>
        /// Returns a reader over the connection settings with decrypted secrets
        /// </summary>
        public XmlNodeReader LoadSettings()
        {
            // Decrypts every Password and ClientPrivateKeyPassphrase element in place on the
            // freshly loaded copy, leaving empty elements unchanged. The stored XML keeps its
            // original values.
            XmlDocument xmlDoc = GetConnectionXml();
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("Password");

            foreach (XmlNode xmlNode in nodes)
            {
                if (xmlNode.Name.Equals("Password", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(xmlNode.InnerText))
                {
                    xmlNode.InnerText = Encryption.Decrypt(xmlNode.InnerText);
                }
            }
            XmlNodeList nodesPassphrase = xmlDoc.GetElementsByTagName("ClientPrivateKeyPassphrase");
            foreach (XmlNode xmlNode in nodesPassphrase)
            {
                if (xmlNode.Name.Equals("ClientPrivateKeyPassphrase", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(xmlNode.InnerText))
                {
                    xmlNode.InnerText = Encryption.Decrypt(xmlNode.InnerText);
                }
            }
            // The reader walks the decrypted document; Execute hands it straight to the
            // connection's ReadXml.
            var reader = new XmlNodeReader(xmlDoc);

            return reader;
        }

        /// <summary>
        /// Attaches every logging handler to one connection. Execute calls it once per new
        /// connection, and the handlers write through service, so they depend on Execute having set
        /// it.
        /// </summary>
        private void HookupFTPEvents(SecureFTPConnection ftpConnection)
        {
            ftpConnection.Connecting += Connecting;
            ftpConnection.Connected += Connected;
            ftpConnection.Error += Error;
            ftpConnection.Closing += Closing;
            ftpConnection.Closed += FtpClosed;
            ftpConnection.CommandSent += CommandSent;
            ftpConnection.ReplyReceived += ReplyReceived;
            ftpConnection.Downloaded += ftpConnection_Downloaded;
            ftpConnection.Uploaded += ftpConnection_Uploaded;
            ftpConnection.Deleted += ftpConnection_Deleted;
        }

        /// <summary>
        /// Raised for remote deletions, both from single deletes and from the mask delete.
        /// </summary>
        private void ftpConnection_Deleted(object sender, FTPFileTransferEventArgs e)
        {
            if (e.Succeeded)
            {
                service.LogMessage(592, Global.GetString("{0} successfully removed.", e.RemoteFileName));
            }
            else
            {
                service.LogMessage(592, Global.GetString("Unable to delete {0}.", e.RemoteFileName));
            }
        }

        /// <summary>
        /// A successful upload is logged as a link message carrying the remote name and local path
        /// with the OpenFile action; a failed one is logged as plain text with the remote name.
        /// </summary>
        private void ftpConnection_Uploaded(object sender, FTPFileTransferEventArgs e)
        {
            if (e.Succeeded)
            {
                string message = Global.GetString("<link> succesfully uploaded");
                service.LogMessage(592, message, e.RemoteFileName, e.LocalPath, ToadWorkflowService.OpenFile);
            }
            else
            {
                string failedUpload = Global.GetString("Attempt to upload {0} failed");
                service.LogMessage(592, string.Format(failedUpload, e.RemoteFileName));
            }
        }

        /// <summary>
        /// Same pattern as the upload handler, for downloads.
        /// </summary>
        private void ftpConnection_Downloaded(object sender, FTPFileTransferEventArgs e)
        {
            if (e.Succeeded)
            {
                string message = Global.GetString("<link> succesfully downloaded");
                service.LogMessage(592, message, e.RemoteFileName, e.LocalPath, ToadWorkflowService.OpenFile);
            }
            else
            {
                string failedDownload = Global.GetString("Attempt to download {0} failed");
                service.LogMessage(592, string.Format(failedDownload, e.RemoteFileName));
            }
        }

        /// <summary>
        /// Server replies go to the verbose log only.
        /// </summary>
        private void ReplyReceived(object sender, FTPMessageEventArgs e)
        {
            string reply = Global.GetString("Reply received: {0}");
            service.LogVerboseMessage(592, string.Format(reply, e.Message));
        }

        /// <summary>
        /// Commands sent go to the verbose log only.
        /// </summary>
        private void CommandSent(object sender, FTPMessageEventArgs e)
        {
            string command = Global.GetString("Command sent: {0}");
            service.LogVerboseMessage(592, string.Format(command, e.Message));
        }

        private void FtpClosed(object sender, FTPConnectionEventArgs e)
        {
            string message = Global.GetString("Successfully disconnected from {0}:{1}");
            service.LogMessage(592, string.Format(message, e.ServerAddress, e.ServerPort));
        }

        private void Closing(object sender, FTPConnectionEventArgs e)
        {
            string closing = Global.GetString("Closing connection {0}:{1}");
            service.LogVerboseMessage(592, string.Format(closing, e.ServerAddress, e.ServerPort));
        }

        /// <summary>
        /// Logs a hint when the connection has no password, then turns every library error event
        /// into an exception carrying the library's message.
        /// </summary>
        private void Error(object sender, FTPErrorEventArgs e)
        {
            string passWord = sender is SecureFTPConnection ? (sender as SecureFTPConnection).Password : string.Empty;
            if (string.IsNullOrEmpty(passWord))
            {
                service.LogMessage(592, "Password is needed for this connection.");
            }
            throw new Exception(Global.GetString("Error connecting - Message: {0}", e.Exception.Message));
        }

        /// <summary>
        /// Success is logged only when the event reports the connection as open.
        /// </summary>
        private void Connected(object sender, FTPConnectionEventArgs e)
        {
            if (e.IsConnected)
            {
                service.LogMessage(592, Global.GetString("Successfully connected to {0}:{1}", e.ServerAddress, e.ServerPort));
            }
        }

        /// <summary>
        /// Written to the verbose log only, so it appears when verbose logging is enabled.
        /// </summary>
        private void Connecting(object sender, FTPConnectionEventArgs e)
        {
            service.LogVerboseMessage(592, Global.GetString("Connecting to {0}:{1}", e.ServerAddress, e.ServerPort));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Name of a stored connection. When it is set and found in FTPStorage, its XML is used in
        /// place of FtpXmlData.
        /// </summary>
        [Description("Please specify Ftp connection")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(FtpConnectionEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [Quest.Toad.Workflow.UI.PropertyOrder(1)]
        [Category("Connect")]
        [DisplayName("FTP Connection")]
        public string FtpConnection
        {
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string FtpXmlData
        {
            // Returns an empty string while PublishingScript is set, so the embedded connection
            // XML is left out of the serialized output during that time.
            get
            {
                return
                    PublishingScript
                        ? (string.Empty)
                        :
                            (ftpXmlData);
            }
            set
            {
                ftpXmlData = value;
            }
        }

        /// <summary>
        /// Can be set from within the assembly, but only FtpXmlData reads it.
        /// </summary>
        internal bool PublishingScript
        {
            private get;
            set;
        }

        [Description("FTP operation options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(FtpOperationEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [Quest.Toad.Workflow.UI.PropertyOrder(3)]
        [Category("Operation")]
        [DisplayName("Options")]
        public FtpOperationOptions FtpOperationOptions
        {
            // PerformUpload, PerformDownload and the two list getters skip their work when this is
            // null.
            get
            {
                return ftpOperationOptions;
            }
            set
            {
                ftpOperationOptions = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<FileDescription> UploadFiles
        {
            // Rebuilds the shared upload list on every read from FileList entries marked "Upload"
            // (case-sensitive), copying only FileName. Every read returns the same list instance.
            get
            {
                uploadFileList.Clear();
                if (FtpOperationOptions != null)
                {
                    foreach (FtpFileDescription file in FtpOperationOptions.FileList)
                    {
                        if (file.Operation.Equals("Upload"))
                        {
                            var fileDescription = new FileDescription();
                            fileDescription.FileName = file.FileName;
                            uploadFileList.Add(fileDescription);
                        }
                    }
                }
                return uploadFileList;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public FileDescription[] UploadFilePaths 
        {
            // Returns a copy of the shared list, reflecting the last UploadFiles read or
            // UploadFilePaths set.
            get
            {
                return uploadFileList.ToArray();
            }
            // Replaces the contents of the shared list, which the next UploadFiles read will
            // rebuild.
            set
            {
                uploadFileList.Clear();
                uploadFileList.AddRange(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string UploadDirectory
        {
            // Exposes the options' RemoteDirectory under a separate serialized name.
            get
            {
                return FtpOperationOptions.RemoteDirectory;
            }
            set
            {
                // A null or empty value is stored as an empty string.
                FtpOperationOptions.RemoteDirectory = !string.IsNullOrEmpty(value) ? value : string.Empty;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<FileDescription> DownLoadFiles
        {
            // Same rebuild as UploadFiles, for entries marked "Download".
            get
            {
                downloadFileList.Clear();
                if (FtpOperationOptions != null)
                {
                    foreach (FtpFileDescription file in FtpOperationOptions.FileList)
                    {
                        if (file.Operation.Equals("Download"))
                        {
                            var fileDescription = new FileDescription();
                            fileDescription.FileName = file.FileName;
                            downloadFileList.Add(fileDescription);
                        }
                    }
                }
                return downloadFileList;
            }
            
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public FileDescription[] DownLoadFilePaths
        {
            // Returns a copy of the shared download list.
            get
            {
                return downloadFileList.ToArray();
            }
            set
            {
                downloadFileList.Clear();
                downloadFileList.AddRange(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string DownLoadDirectory
        {
            get
            {
                // Exposes the options' LocalDirectory, the folder used by mask downloads.
                return FtpOperationOptions.LocalDirectory;
            }
            set
            {
                // Unlike UploadDirectory, a null or empty value leaves the current directory
                // unchanged.
                FtpOperationOptions.LocalDirectory = !string.IsNullOrEmpty(value) ? value : FtpOperationOptions.LocalDirectory;
            }
        }

        [Description("Please specify a condition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("Condition")]
        [Quest.Toad.Workflow.UI.PropertyOrder(8)]
        [Category("Condition")]
        public FtpCondition Condition
        {
            // Read by CheckCondition at the start of every attempt.
            get;
            set;
        }

        [Description("Please specify local directory.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(SelectFolderEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DisplayName("Local Directory")]
        [Quest.Toad.Workflow.UI.PropertyOrder(9)]
        [Category("Condition")]
        public string ConditionLocalDirectory
        {
            // Used by both the local-directory and local-file conditions.
            get
            {
                return conditionLocalDirectory;
            }
            set
            {
                conditionLocalDirectory = value;
            }
        }

        [Description("Local file exists wildcard.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("Local File Mask")]
        [Quest.Toad.Workflow.UI.PropertyOrder(10)]
        [Category("Condition")]
        public string ConditionLocalWildcard
        {
            // Split by CheckCondition into a subfolder part and a file filter, as in "sub\*.csv".
            get
            {
                return conditionLocalWildcard;
            }
            set
            {
                conditionLocalWildcard = value;
            }
        }

        [Description("Please enter remote directory.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(FtpUploadEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [Quest.Toad.Workflow.UI.PropertyOrder(11)]
        [Category("Condition")]
        [DisplayName("Remote Directory")]
        public string ConditionRemoteDirectory
        {
            // Used by both remote conditions, as given.
            get
            {
                return conditionRemoteDirectory;
            }
            set
            {
                conditionRemoteDirectory = value;
            }
        }

        [Description("Remote file exists wildcard.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("Remote File Mask")]
        [Quest.Toad.Workflow.UI.PropertyOrder(12)]
        [Category("Condition")]
        public string ConditionRemoteWildcard
        {
            // Supports "*" and "?" in the remote-file condition, matched case-insensitively
            // against whole names.
            get
            {
                return conditionRemoteWildcard;
            }
            set
            {
                conditionRemoteWildcard = value;
            }
        }
        
        /// <summary>
        /// Gets/Sets Retry Attemts
        /// </summary>
        [Description("Amount of retry attempts after the activity fails.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("Retry attempts")]
        [Quest.Toad.Workflow.UI.PropertyOrder(13)]
        public int RetryAttempts
        {
            // Number of extra attempts after the first, so the total is RetryAttempts + 1. The
            // attempt-number message is logged only when this is above zero, and a negative value
            // behaves like zero.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets WaitAmount
        /// </summary>
        [Description("Amount of time in seconds to wait before another attempt is made.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [DisplayName("WaitAmount")]
        [Quest.Toad.Workflow.UI.PropertyOrder(14)]
        public int WaitAmount
        {
            // Seconds to pause between attempts, slept one second at a time; zero or less means no
            // pause.
            get;
            set;
        }

        #endregion
    }
}
