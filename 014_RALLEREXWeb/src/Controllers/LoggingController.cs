/*
 * Lets a signed-in user change logging verbosity both on the application server, through
 * LoggingRepository, and in this web server's log4net setup. A level arrives as a numeric string,
 * is clamped to 0–6 by TransferLogLevel, and indexes LogLevels to get a log4net level name.
 * SetLoggingLevel updates the app server first and then calls SetWebServerLoggingLevel directly,
 * ignoring its JSON result.
 */
using log4net.Core;
using log4net.Repository.Hierarchy;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Reflection;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Repository;
using Logger = log4net.Repository.Hierarchy.Logger;

namespace RALLEREX.Web.Controllers
{
    public class LoggingController : BaseController
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private LoggingRepository logRepository = new LoggingRepository();
        /// <summary>
        /// Ordered from least to most verbose, so index 0 turns logging off and 6 enables
        /// everything. For example, level "4" maps to INFO.
        /// </summary>
        private static string[] LogLevels = new string[] { "OFF", "FATAL", "ERROR", "WARN", "INFO", "DEBUG", "ALL" };

        [HttpGet]
        public ActionResult Index()
        {
            if (Credential != null)
            {
                return View("Index", "_BaseLayout");
            }
            else
            {
                return RedirectToAction("Index", "Logging", new { returnUrl = "" });
            }
        }

        [HttpPost]
        public JsonResult SetLoggingLevel(string level)
        {
            int levelInt = TransferLogLevel(level);
            logRepository.SetAppServerLoggingLevel(levelInt, Credential);
            SetWebServerLoggingLevel(level);
            return Json(new { success = true });
        }

        /// <summary>
        /// Marked AllowAnonymous, so it can be called without authentication, and it changes only
        /// this process's log4net settings.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public JsonResult SetWebServerLoggingLevel(string level)
        {
            int levelInt = TransferLogLevel(level);
            //log for all repositories
            var allRepositories = log4net.LogManager.GetAllRepositories();
            foreach (log4net.Repository.ILoggerRepository repo in allRepositories)
            {
                // Sets both the repository threshold and the level of every logger that already
                // exists, because a logger's own level would otherwise still filter events.
                // Loggers created after this call are not touched by the loop.
                repo.Threshold = repo.LevelMap[LogLevels[levelInt]];
                log4net.Repository.Hierarchy.Hierarchy hier = (log4net.Repository.Hierarchy.Hierarchy)repo;
                var loggers = hier.GetCurrentLoggers();
                foreach (log4net.Core.ILogger logger in loggers)
                {
                    ((Logger)logger).Level = hier.LevelMap[LogLevels[levelInt]];
                }
            }
            //log for this assembly only
            Assembly asm = Assembly.GetEntryAssembly();
            // GetEntryAssembly can return null. In that case the repository-wide change above is
            // kept, but the response reports failure.
            if (null == asm)
            {
                return Json(new { success = false });
            }
            log4net.Repository.Hierarchy.Hierarchy h = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(asm);
            Logger root = h.Root;
            root.Level = h.LevelMap[LogLevels[levelInt]];
            log.Info(string.Format("Set Logging Level {0}", levelInt));
            return Json(new { success = true });
        }

        private int TransferLogLevel(string level)
        {
            // int.Parse throws on non-numeric text. Out-of-range numbers are clamped, so "-3"
            // becomes 0 and "9" becomes 6, which keeps every LogLevels index valid.
            int levelInt = int.Parse(level);
            if (levelInt < 0)
            {
                levelInt = 0;
            }
            else if (levelInt > 6)
            {
                levelInt = 6;
            }
            return levelInt;
        }
    }
}
