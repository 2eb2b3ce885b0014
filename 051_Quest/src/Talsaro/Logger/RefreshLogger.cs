/*
 * Appends timestamped lines to a refresh log file and, when a refresh ends, copies that log to a
 * second path. A caller sets CurrentRefreshFilePath, and SuccessFilePath for the copy, then calls
 * StartRefresh, any number of WriteLog calls and FinishRefresh. Each call opens, appends and
 * closes the file on its own, so no handle is held between calls.
 */
using System;
using System.IO;

namespace Quest.Talsaro.Logger
{
    public class RefreshLogger
    {
        public string SuccessFilePath { get; set; } 
        public string CurrentRefreshFilePath { get; set; }
        public bool IsSuccess{ get; set; }

        public void StartRefresh(string strMessage)
        {
            // Any exception from file access is caught and discarded, so a failed write never
            // reaches the caller.
            try
            {
                // With no log path set, each method returns without writing.
                if (string.IsNullOrEmpty(CurrentRefreshFilePath))
                {
                    return;
                }
                    
                var sw = File.AppendText(CurrentRefreshFilePath);
                sw.WriteLine("Refresh Start at [" + DateTime.Now.ToShortDateString() + "][" + DateTime.Now.ToLongTimeString() + "]" + strMessage);
                sw.Close();
            }
            catch
            {
            }
        }

        public void WriteLog(string strMessage)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentRefreshFilePath))
                {
                    return;
                }

                var sw = File.AppendText(CurrentRefreshFilePath);
                sw.WriteLine("[" + DateTime.Now.ToShortDateString() + "][" + DateTime.Now.ToLongTimeString() + "]" + strMessage);
                sw.Close();
            }
            catch
            {
            }
        }

        public void FinishRefresh()
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentRefreshFilePath))
                {
                    return;
                }

                var sw = File.AppendText(CurrentRefreshFilePath);
                sw.WriteLine("Refresh finish at [" + DateTime.Now.ToShortDateString() + "][" + DateTime.Now.ToLongTimeString() + "]");
                sw.Close();
                // Overwrites any file already at SuccessFilePath. If that path is unset, the copy
                // throws and the exception is discarded, after the finish line has already been
                // written.
                File.Copy(CurrentRefreshFilePath, SuccessFilePath, true);
            }
            catch
            {
            }
        }
    }
}
