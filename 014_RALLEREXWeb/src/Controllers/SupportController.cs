/*
 * Serves the web log file and builds a support bundle. Bundle runs an external executable that
 * writes the bundle, shows a cancelable background task whose text a one-second timer updates with
 * elapsed time, then loads the zip into memory and deletes the file before returning it. Bundle,
 * the timer callback and the cancel callback share the bgTask, cancelToken and t fields, and
 * thisLock serializes bundle runs on one controller instance.
 */
using log4net;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using RALLEREX.Web.Common;
using RALLEREX.Web.Notification;

namespace RALLEREX.Web.Controllers
{
    public class SupportController : BaseController
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static string bgTaskName = "Generate a support bundle";
        private object thisLock = new object();

        /// <summary>
        /// Static, so a false value set by one failed bundle run carries over to every later run in
        /// the process.
        /// </summary>
        private static bool showSuccessMessage = true;

        private BackgroundTask bgTask;
        private CancellationTokenSource cancelToken;

        private Timer threadTimer;
        private int t = -1;

        /// <summary>
        /// FileShare.ReadWrite lets the logger keep writing while the file is streamed. The File
        /// result takes ownership of the stream and closes it after sending.
        /// </summary>
        public ActionResult Log()
        {
            //the file stream.
            FileStream stream = new FileStream(ConfigUtils.LogFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            //Returning the file.
            return File(stream, "text/plain");
        }        

        public ActionResult Bundle()
        {
            lock (this.thisLock)
            {
                string fileName = null;
                try
                {
                    cancelToken = new CancellationTokenSource();
                    bgTask = NotificationHub.CreateCancelableBackgroundTask(bgTaskName, Credential, cancelToken, CancelTaskCallBack);
                    bgTask.NotifyProgress(100, string.Empty);
                    threadTimer = new Timer(ThreadMethod, null, 0, 1000);
                    fileName = CreateWebSupportBundle();
                    if (System.IO.File.Exists(fileName))
                    {
                        // The bytes are read into memory so the file can be deleted in finally
                        // before the response is sent.
                        byte[] fileBytes = System.IO.File.ReadAllBytes(fileName);
                        return BuildDownloadSuccessResult(File(fileBytes, "application/zip", Path.GetFileName(fileName)));
                    }
                }
                finally
                {
                    // always delete it
                    if (fileName != null)
                    {
                        // fileName is still null if bundle creation threw, so there is nothing to
                        // delete in that case.
                        System.IO.File.Delete(fileName);
                    }

                    // always stop the thread timer
                    threadTimer.Change(-1, -1); // stop it
                    threadTimer.Dispose();

                    // Ends the background task on every path. The success notice below depends
                    // only on the static flag.
                    bgTask.HideMsg = true;
                    NotificationHub.CancelBackgroundTask(bgTask.ID);

                    if (showSuccessMessage)
                    {
                        NotificationHub.Notify(Credential, new Notification.Notification()
                        {
                            Type = NotificationType.Success,
                            Name = "DOWNLOAD_DATA_OBJECTS",
                            Data = new
                            {
                                Key = "key",
                                Msg = "The supported bundle is generated."
                            },
                        });
                    }
                }

                // Reached only when the path reported by the tool does not exist.
                return View();
            }
        }

        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI. The builder and unescaping turn it into a local path,
                // for example turning %20 back into a space.
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        // Hack: as we ship a small executable to generate support bundle in our web application executable with
        // .NET core may not be stable, we just generate the bundle in a more crude way
        private static string CreateWebSupportBundle()
        {
            Process process = new Process();
            // Configure the process using the StartInfo properties.
            process.StartInfo.FileName = Path.Combine(AssemblyDirectory, "RALLEREX.Web.SupportBundle.exe");
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.WorkingDirectory = ConfigUtils.CommonDataFolderPath;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;

            process.Start();
            process.StandardInput.Write('Y');
            process.WaitForExit();

            string stdOut = process.StandardOutput.ReadToEnd();
            // split the string by \r\n, the from the "support bundle generated" one
            string[] lines = Regex.Split(stdOut, "\r\n");
            foreach (string line in lines)
            {
                if (line.StartsWith("WebSupportBundle created: "))
                {
                    // 26 is the length of the prefix "WebSupportBundle created: ", so what remains
                    // of the line is the bundle path.
                    return line.Substring(26, line.Length - 26);
                }
            }

            // Set before throwing so that Bundle's finally skips the success notice.
            showSuccessMessage = false;
            throw new ApplicationException("Could not create web support bundle");
        }

        private void CancelTaskCallBack(CancelableBackgroundTask task)
        {
            bgTask.NotifyWarning(bgTaskName);
        }

        /// <summary>
        /// Called every second by the timer. Because t starts at -1, the first tick shows 0m 0s and
        /// the sixty-first shows 1m 0s.
        /// </summary>
        private void ThreadMethod(object state)
        {
            if (cancelToken != null && cancelToken.IsCancellationRequested)
            {
                return;
            }

            t++;
            bgTask.NotifyProgress(1, "Generating support bundle (" + (t / 60).ToString() + "m " + (t % 60).ToString() + "s)");
        }
    }
}
