/*
 * Static entry point for creating, updating and managing scheduled workbook runs. A scheduling
 * service is obtained once, lazily, by invoking a named job management plugin action, and its
 * JobsUpdated event is forwarded to this class's own event. The simple methods use that cached
 * service. The Advanced variants invoke a different plugin action and use the main form's active
 * document as the service. Before any create or update, InitSetting points the task at the
 * executable in the application directory, in batch mode, for the setting's file.
 */
using System.IO;
using System.Collections.Generic;
using Quest.Toad.Util;
using Quest.Toad.ActionManagement;
using Quest.Toad.Analyst;
using Windows.TSA.Interfaces;
using Quest.Toad.ProjectManager;
using Quest.Toad.SupportBundle;
using System;

namespace Quest.WorkflowEngine
{
    public static class WorkflowScheduler
    {
        private static object lockObj = new object();
        /// <summary>
        /// Null until a read of SchedulingService finds the plugin action; if the action is absent
        /// it stays null, and the next read tries again.
        /// </summary>
        private static ISchedulingService schedulingService = null;

        public static event EventHandler JobsUpdated;
        
        public static void PreInitWorkflowScheduler()
        {
            // Reading the property is enough to create the service and hook its event ahead of
            // first use.
            ISchedulingService schedServ = SchedulingService;
        }

        private static ISchedulingService SchedulingService
        {
            get
            {
                // Double-checked locking: the second null test inside the lock stops two threads
                // from each creating a service and subscribing twice.
                if (schedulingService == null)
                {
                    lock (lockObj)
                    {
                        if (schedulingService == null)
                        {
                            var action = ActionManager.GetActionByName("JobManagementPlugin.CreateSchedulingService");
                            if (action != null)
                            {
                                schedulingService = action.Invoker.Invoke() as ISchedulingService;
                                // The subscription is made once, together with the creation, so
                                // JobsUpdated fires once per service event.
                                schedulingService.JobsUpdated += new EventHandler(RaiseJobsUpdated);
                            }
                        }
                    }
                }
                return schedulingService;
            }
        }

        private static void RaiseJobsUpdated(object sender, EventArgs args)
        {
            if (JobsUpdated != null)
            {
                // The service's sender and arguments are passed through unchanged.
                JobsUpdated(sender, args);
            }
        }

        private static void InitSetting(IScheduleSetting setting)
        {
            setting.AppPath = Path.Combine(Quest.Toad.Util.Global.ApplicationDirectory, "Toad.exe");
            // For a FileName of C:\Work\book the parameters become -batch=true "C:\Work\book"; the
            // quotes keep a path with spaces as one argument.
            setting.Parameters = String.Format("-batch=true \"{0}\"", setting.FileName);
            setting.ExecPath = Quest.Toad.Util.Global.ApplicationDirectory;
        }

        public static void Schedule(IScheduleSetting setting)
        {
            if (SchedulingService != null)
            {
                // Windows is enabled and the launch fields are filled before the task is created
                // in the root task folder, given as a single backslash.
                SchedulingService.EnablePlatforms(Platform.Windows);
                InitSetting(setting);
                IWindowsTask task = SchedulingService.CreateTask(setting.ScheduleName, "\\", (object)setting);
                if (task != null)
                {
                    // The workbook is added to the project manager under Scheduled Tasks only when
                    // the service returned a task.
                    ProjectManagerControl.Add(setting.FileName, "Scheduled Tasks");
                }
            }
        }

        public static void UpdateTask(IScheduleSetting setting)
        {
            if (SchedulingService != null)
            {
                SchedulingService.EnablePlatforms(Platform.Windows);
                InitSetting(setting);
                SchedulingService.UpdateTask(setting.ScheduleName, "\\", (object)setting);
            }
        }

        public static void UpdateTaskAdvanced(IScheduleSetting setting)
        {
            var action = ActionManager.GetActionByName("JobManagementPlugin.ScheduleWindowsTask");
            if (action != null)
            {
                // The task is updated only if the main form's active document is a scheduling
                // service after the action runs; otherwise nothing happens.
                action.Invoker.Invoke();
                ISchedulingService schedServ = Quest.Toad.Util.Global.MainForm.ActiveDocument as ISchedulingService;
                if (schedServ != null)
                {
                    schedServ.EnablePlatforms(Platform.Windows);
                    InitSetting(setting);
                    schedServ.UpdateTask(setting.ScheduleName, "\\", (object)setting);
                }
            }
        }

        public static IWindowsTask ScheduleAdvanced(IScheduleSetting setting)
        {
            var action = ActionManager.GetActionByName("JobManagementPlugin.ScheduleWindowsTask");
            if (action != null)
            {
                action.Invoker.Invoke();
                ISchedulingService schedServ = Quest.Toad.Util.Global.MainForm.ActiveDocument as ISchedulingService;
                if (schedServ != null)
                {
                    schedServ.EnablePlatforms(Platform.Windows);
                    InitSetting(setting);
                    IWindowsTask task = schedServ.CreateTask(setting.ScheduleName, "\\", (object)setting);
                    if (task != null)
                    {
                        ProjectManagerControl.Add(setting.FileName, "Scheduled Tasks");
                        return task;
                    }

                }
            }
            // Returns null when the action is missing, when the active document is not a
            // scheduling service, or when the service created no task.
            return null;
        }


        public static void OpenJobManager()
        {
            var action = ActionManager.GetActionByName("JobManagementPlugin.ShowJobManagementPluginControlWorkflow");
            if (action != null)
            {
                action.Invoker.Invoke(Quest.Toad.Util.Global.MainForm, null);
            }
        }

        public static void ShowInJobManager(string taskName)
        {
            OpenJobManager();
            ISchedulingService schedServ = Quest.Toad.Util.Global.MainForm.ActiveDocument as ISchedulingService;
            if (schedServ != null)
            {
                try
                {
                    // Errors from looking up or selecting the task are written to the debug log
                    // under WORKFLOW instead of propagating.
                    schedServ.SelectTask(schedServ.GetTask(taskName));
                }
                catch (Exception ex)
                {
                    DebugLogging.Error("WORKFLOW", ex.Message);
                }
            }
        }

        public static IWindowsTask GetTask(string taskName)
        {
            return SchedulingService.GetTask(taskName);
        }

        public static IScheduleSetting GetTaskInfo(string taskName)
        {
            // The result is null when the service returns something that is not an
            // IScheduleSetting.
            IScheduleSetting info = SchedulingService.GetTaskInfo(taskName) as IScheduleSetting;
            return info;
        }

        public static string GenerateTaskNameByMask(string mask)
        {
            return SchedulingService.GenerateTaskNameByMask(mask);
        }


        public static IEnumerable<IWindowsTask> GetTasks(string path)
        {
            return SchedulingService.GetTasksByPath(path);
        }

        public static void DeleteTask(string taskName)
        {
            SchedulingService.DeleteTask(taskName);
        }

        public static void StartTask(string taskName)
        {
            SchedulingService.StartTask(taskName);
        }

        public static void EnableTask(string taskName)
        {
            SchedulingService.EnableTask(taskName);
        }

        public static void DisableTask(string taskName)
        {
            SchedulingService.DisableTask(taskName);
        }

    }
}
