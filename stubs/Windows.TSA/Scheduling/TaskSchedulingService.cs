// Stand-in for the Windows.TSA task-scheduling library (not served): tasks are kept in an XML file and started by a timer in this process, each running its program (a .exe through mono off Windows) with its arguments.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Windows.TSA.Interfaces;

namespace Windows.TSA.Scheduling
{
    public class TaskSchedulingService : ISchedulingService, IDisposable
    {
        private readonly string storePath;
        private readonly List<WindowsTask> tasks;
        private readonly Timer timer;
        private readonly object sync;
        private readonly Store store;

        /// <summary>What the services of this process on one store file share (as they would share the system's scheduler): its tasks, their lock, the timer that starts them, who hears of changes.</summary>
        private sealed class Store
        {
            public List<WindowsTask> Tasks;
            public readonly object Sync = new object();
            public Timer Timer;
            public EventHandler JobsUpdated;
            public int Sharers;
        }

        private static readonly Dictionary<string, Store> stores = new Dictionary<string, Store>();

        public TaskSchedulingService() : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Windows.TSA", "tasks.xml"), TimeSpan.FromSeconds(30)) { }

        public TaskSchedulingService(string storePath, TimeSpan checkInterval)
        {
            this.storePath = storePath;
            lock (stores)
            {
                if (!stores.TryGetValue(storePath, out store))
                {
                    store = new Store { Tasks = Load() };
                    store.Timer = new Timer(s => RunDueTasks(DateTime.Now), null, checkInterval, checkInterval);
                    stores.Add(storePath, store);
                }
                store.Sharers++;
            }
            tasks = store.Tasks;
            sync = store.Sync;
            timer = store.Timer;
        }

        public event EventHandler JobsUpdated
        {
            add { lock (sync) store.JobsUpdated += value; }
            remove { lock (sync) store.JobsUpdated -= value; }
        }

        public WindowsTask SelectedTask { get; private set; }

        public void EnablePlatforms(Platform platform) { }

        public IWindowsTask CreateTask(string name, string folder, object setting)
        {
            IScheduleSetting s = setting as IScheduleSetting;
            if (s == null)
                throw new ArgumentException("The setting is not a schedule.", "setting");
            WindowsTask task;
            lock (sync)
            {
                if (tasks.Any(t => t.Name == name))
                    throw new InvalidOperationException("A task named '" + name + "' already exists.");
                task = new WindowsTask { Name = name, Folder = folder, Setting = ScheduleInfo.CopyOf(s) };
                task.NextRun = task.Setting.NextRun(DateTime.Now);
                tasks.Add(task);
                Save();
            }
            OnJobsUpdated();
            return task;
        }

        public void UpdateTask(string name, string folder, object setting)
        {
            IScheduleSetting s = setting as IScheduleSetting;
            lock (sync)
            {
                WindowsTask task = Find(name);
                task.Folder = folder;
                task.Setting = ScheduleInfo.CopyOf(s);
                task.NextRun = task.Setting.NextRun(DateTime.Now);
                Save();
            }
            OnJobsUpdated();
        }

        public IWindowsTask GetTask(string name)
        {
            lock (sync)
                return tasks.FirstOrDefault(t => t.Name == name);
        }

        public object GetTaskInfo(string name)
        {
            WindowsTask task = (WindowsTask)GetTask(name);
            return task == null ? null : task.Setting;
        }

        public IEnumerable<IWindowsTask> GetTasksByPath(string path)
        {
            lock (sync)
                return tasks.Where(t => string.IsNullOrEmpty(path) || t.Folder == path || (t.Setting != null && t.Setting.FileName == path)).Cast<IWindowsTask>().ToList();
        }

        /// <summary>The mask itself when no task has that name, else the mask with the first free " (n)".</summary>
        public string GenerateTaskNameByMask(string mask)
        {
            lock (sync)
            {
                if (!tasks.Any(t => t.Name == mask))
                    return mask;
                for (int i = 1; ; i++)
                {
                    string name = mask + " (" + i + ")";
                    if (!tasks.Any(t => t.Name == name))
                        return name;
                }
            }
        }

        public void SelectTask(IWindowsTask task)
        {
            SelectedTask = task as WindowsTask;
        }

        public void DeleteTask(string name)
        {
            lock (sync)
            {
                tasks.Remove(Find(name));
                Save();
            }
            OnJobsUpdated();
        }

        public void StartTask(string name)
        {
            Run(Find(name));
        }

        public void EnableTask(string name)
        {
            SetEnabled(name, true);
        }

        public void DisableTask(string name)
        {
            SetEnabled(name, false);
        }

        /// <summary>Starts every enabled task whose next run time has come.</summary>
        public void RunDueTasks(DateTime now)
        {
            List<WindowsTask> due;
            lock (sync)
                due = tasks.Where(t => t.Enabled && t.NextRun.HasValue && t.NextRun.Value <= now).ToList();
            foreach (WindowsTask task in due)
            {
                lock (sync)
                    task.NextRun = task.Setting.NextRun(now);
                Run(task);
            }
        }

        private void Run(WindowsTask task)
        {
            ScheduleInfo s = task.Setting;
            ProcessStartInfo psi;
            bool viaMono = Environment.OSVersion.Platform == PlatformID.Unix && (s.AppPath ?? string.Empty).EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
            if (viaMono)
                psi = new ProcessStartInfo("mono", "\"" + s.AppPath + "\" " + s.Parameters);
            else
                psi = new ProcessStartInfo(s.AppPath, s.Parameters);
            psi.UseShellExecute = false;
            if (!string.IsNullOrEmpty(s.ExecPath) && Directory.Exists(s.ExecPath))
                psi.WorkingDirectory = s.ExecPath;
            lock (sync)
            {
                task.LastRun = DateTime.Now;
                Save();
            }
            Process process = Process.Start(psi);
            process.EnableRaisingEvents = true;
            process.Exited += (o, e) =>
            {
                lock (sync)
                {
                    task.LastResult = process.ExitCode;
                    Save();
                }
                OnJobsUpdated();
            };
        }

        private void SetEnabled(string name, bool enabled)
        {
            lock (sync)
            {
                Find(name).Enabled = enabled;
                Save();
            }
            OnJobsUpdated();
        }

        private WindowsTask Find(string name)
        {
            WindowsTask task = tasks.FirstOrDefault(t => t.Name == name);
            if (task == null)
                throw new InvalidOperationException("There is no task named '" + name + "'.");
            return task;
        }

        private List<WindowsTask> Load()
        {
            if (!File.Exists(storePath))
                return new List<WindowsTask>();
            using (FileStream fs = File.OpenRead(storePath))
                return (List<WindowsTask>)Serializer().Deserialize(fs);
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            using (FileStream fs = File.Create(storePath))
                Serializer().Serialize(fs, tasks);
        }

        private static XmlSerializer Serializer()
        {
            return new XmlSerializer(typeof(List<WindowsTask>));
        }

        private void OnJobsUpdated()
        {
            EventHandler handler;
            lock (sync)
                handler = store.JobsUpdated;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            lock (stores)
            {
                // The last service on the store stops its timer; the others keep theirs running.
                if (--store.Sharers > 0) return;
                if (stores.ContainsKey(storePath) && stores[storePath] == store)
                    stores.Remove(storePath);
            }
            timer.Dispose();
        }
    }
}
