// Stand-in for the desktop host's job-management plug-in (not in the repository): its scheduling window, opened by the host action JobManagementPlugin.ScheduleWindowsTask; only the members the parts call, handed on to the task-scheduling service.
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Windows.TSA.Interfaces;

namespace Windows.TSA.Scheduling
{
    /// <summary>
    /// The scheduling document: creating it shows it (or the one already open) as the main window's
    /// active document, through which the callers create and change tasks. The window that lets the
    /// user pick the task's triggers is not here: a task created with only a command runs when started.
    /// </summary>
    public class SchedulingDocument : DocumentForm, ISchedulingService, Quest.Toad.Automation.ISchedulingService
    {
        private readonly TaskSchedulingService service = new TaskSchedulingService();

        public SchedulingDocument()
        {
            Text = "Job Manager";
            if (Global.MainForm != null)
                Global.MainForm.ActiveDocument = Global.MainForm.Documents.OfType<SchedulingDocument>().FirstOrDefault(d => !d.IsDisposed) ?? this;
        }

        public event EventHandler JobsUpdated
        {
            add { service.JobsUpdated += value; }
            remove { service.JobsUpdated -= value; }
        }

        public void EnablePlatforms(Platform platform) { service.EnablePlatforms(platform); }

        /// <summary>Tasks here are operating-system tasks whichever platforms are enabled.</summary>
        public void EnablePlatforms(Quest.Toad.Automation.Platform platform) { }

        public IWindowsTask CreateTask(string name, string folder, object setting) { return service.CreateTask(name, folder, setting); }

        /// <summary>A task at the root folder that runs command with arguments in workingDirectory.</summary>
        public Quest.Toad.Automation.IWindowsTask CreateTask(string name, string command, string arguments, string workingDirectory)
        {
            return (WindowsTask)service.CreateTask(name, "\\", new ScheduleInfo { ScheduleName = name, AppPath = command, Parameters = arguments, ExecPath = workingDirectory });
        }

        public void UpdateTask(string name, string folder, object setting) { service.UpdateTask(name, folder, setting); }

        public IWindowsTask GetTask(string name) { return service.GetTask(name); }

        public object GetTaskInfo(string name) { return service.GetTaskInfo(name); }

        public IEnumerable<IWindowsTask> GetTasksByPath(string path) { return service.GetTasksByPath(path); }

        public string GenerateTaskNameByMask(string mask) { return service.GenerateTaskNameByMask(mask); }

        public void SelectTask(IWindowsTask task) { service.SelectTask(task); }

        public void DeleteTask(string name) { service.DeleteTask(name); }

        public void StartTask(string name) { service.StartTask(name); }

        public void EnableTask(string name) { service.EnableTask(name); }

        public void DisableTask(string name) { service.DisableTask(name); }
    }
}
