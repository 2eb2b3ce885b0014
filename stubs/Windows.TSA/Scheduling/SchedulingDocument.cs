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
    /// active document, through which the callers create and change tasks. Its window lists the tasks; the
    /// selected task's schedule (frequency, start, days) is edited in a property grid and applied, after which
    /// the task runs when due, or it is started at once. The job manager's own new-task dialog is not here.
    /// </summary>
    public class SchedulingDocument : DocumentForm, ISchedulingService, Quest.Toad.Automation.ISchedulingService
    {
        private readonly TaskSchedulingService service = new TaskSchedulingService();
        private readonly System.Windows.Forms.ListBox list = new System.Windows.Forms.ListBox { Dock = System.Windows.Forms.DockStyle.Left, Width = 200 };
        private readonly System.Windows.Forms.PropertyGrid schedule = new System.Windows.Forms.PropertyGrid { Dock = System.Windows.Forms.DockStyle.Fill };

        public SchedulingDocument()
        {
            Text = "Job Manager";
            Size = new System.Drawing.Size(700, 450);
            var buttons = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Bottom, AutoSize = true };
            var apply = new System.Windows.Forms.Button { Text = "Apply schedule", AutoSize = true };
            var start = new System.Windows.Forms.Button { Text = "Run now", AutoSize = true };
            apply.Click += (s, e) => { if (list.SelectedItem != null) service.UpdateTask((string)list.SelectedItem, "\\", schedule.SelectedObject); };
            start.Click += (s, e) => { if (list.SelectedItem != null) service.StartTask((string)list.SelectedItem); };
            list.SelectedIndexChanged += (s, e) => schedule.SelectedObject = list.SelectedItem == null ? null : ScheduleInfo.CopyOf((ScheduleInfo)GetTaskInfo((string)list.SelectedItem));
            buttons.Controls.AddRange(new System.Windows.Forms.Control[] { apply, start });
            Controls.AddRange(new System.Windows.Forms.Control[] { schedule, list, buttons });
            JobsUpdated += (s, e) => { if (IsHandleCreated) BeginInvoke((Action)ListTasks); };
            ListTasks();
            SchedulingDocument open = Global.MainForm == null ? null : Global.MainForm.Documents.OfType<SchedulingDocument>().FirstOrDefault(d => !d.IsDisposed);
            if (Global.MainForm != null && open == null) Global.MainForm.AddDocument(this);
            if (Global.MainForm != null)
                Global.MainForm.ActiveDocument = open ?? this;
        }

        /// <summary>The tasks by name, the selection kept.</summary>
        private void ListTasks()
        {
            object selected = list.SelectedItem;
            list.Items.Clear();
            foreach (IWindowsTask task in service.GetTasksByPath(null)) list.Items.Add(task.Name);
            if (selected != null && list.Items.Contains(selected)) list.SelectedItem = selected;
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
