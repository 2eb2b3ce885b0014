/*
 * Starts an executable with redirected output and optional extra environment variables. It either
 * waits for the child and returns its standard output, or lets it run while each output line goes
 * to the logger.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.IO;
using HubGuardian.Model;


namespace HubGuardian.Util
{
    class ProcessUtil
    {
        public static Process StartProcess(Logger logger, string exePath, string args, Dictionary<string, string> envs, out string outputMsg, bool isWaitForExit = false)
        {
            logger.Debug("Execute $" + exePath);
            // A missing executable raises GuardianException before anything is started.
            if (!File.Exists(exePath))
            { 
                throw new GuardianException("Missing file " + exePath);
            }
            Process process = new Process();
            if (envs != null)
            {
                foreach (var env_key in envs.Keys)
                {
                    // These entries override same-named variables inherited from this process.
                    process.StartInfo.EnvironmentVariables[env_key] = envs[env_key];
                }
            }
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.FileName = exePath;
            process.StartInfo.Arguments = args;

            // In the waiting mode stderr is read through events while stdout is read to the end,
            // so neither pipe can fill up and stall the child while the other one is being
            // drained.
            if (isWaitForExit) {
                StringBuilder error = new StringBuilder();
                process.ErrorDataReceived += (sender, e) =>
                {
                    error.AppendLine(e.Data);
                };
                process.Start();
                process.BeginErrorReadLine();
                // Returns once the child closes its output; WaitForExit then also waits for the
                // error events to finish.
                outputMsg = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (!String.IsNullOrEmpty(outputMsg.Trim()))
                    logger.Log(outputMsg.Trim());
                if (!String.IsNullOrEmpty(error.ToString().Trim()))
                    logger.Log(error.ToString().Trim());
            } else {
                process.OutputDataReceived += (sender, e) =>
                {
                    if (e.Data != null) logger.Log(e.Data.ToString().Trim());
                };
                process.ErrorDataReceived +=
                    (sender, e) => {
                        if (e.Data != null) logger.Log(e.Data.ToString().Trim());
                    };
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Nothing is collected in this mode, so callers get an empty string and can read
                // the output only from the log.
                outputMsg = "";
            }
            return process;
        }

        /// <summary>
        /// Always waits for exit, and the returned Process object is discarded.
        /// </summary>
        public static void ExecuteCommand(Logger logger, string exePath, string args, Dictionary<string, string> envs, out string outputMsg)
        {
            StartProcess(logger, exePath, args, envs, out outputMsg, true);
        }
    }
}
