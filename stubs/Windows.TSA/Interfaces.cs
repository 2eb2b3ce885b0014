// Stand-in for the Windows.TSA task-scheduling library (not served): only the members the workflow parts call.
using System;
using System.Collections.Generic;

namespace Windows.TSA.Interfaces
{
    public enum Platform { Windows }

    public enum Frequency { None, Once, Daily, Weekly, Monthly }

    public enum MonthOfYear { January, February, March, April, May, June, July, August, September, October, November, December }

    public enum WeekOfMonth { First, Second, Third, Fourth, Last }

    public interface IWindowsTask
    {
        string Name { get; }
        bool Enabled { get; }
        int LastResult { get; }
        IEnumerable<string> Schedules { get; }
    }

    /// <summary>What a scheduled task runs and when.</summary>
    public interface IScheduleSetting
    {
        string ScheduleName { get; set; }
        string FileName { get; set; }
        string AppPath { get; set; }
        string Parameters { get; set; }
        string ExecPath { get; set; }
        string Description { get; set; }
        Frequency Frequency { get; set; }
        DateTime StartAt { get; set; }
        int RecurDay { get; set; }
        int RecurWeek { get; set; }
        bool Sunday { get; set; }
        bool Monday { get; set; }
        bool Tuesday { get; set; }
        bool Wednesday { get; set; }
        bool Thursday { get; set; }
        bool Friday { get; set; }
        bool Saturday { get; set; }
        IList<MonthOfYear> MonthOfYear { get; set; }
        bool IsSelectedByDays { get; set; }
        string DayOfMonth { get; set; }
        IList<WeekOfMonth> WeekOfMonth { get; set; }
        IList<DayOfWeek> DayOfWeek { get; set; }
    }

    public interface ISchedulingService
    {
        event EventHandler JobsUpdated;
        void EnablePlatforms(Platform platform);
        IWindowsTask CreateTask(string name, string folder, object setting);
        void UpdateTask(string name, string folder, object setting);
        IWindowsTask GetTask(string name);
        object GetTaskInfo(string name);
        IEnumerable<IWindowsTask> GetTasksByPath(string path);
        string GenerateTaskNameByMask(string mask);
        void SelectTask(IWindowsTask task);
        void DeleteTask(string name);
        void StartTask(string name);
        void EnableTask(string name);
        void DisableTask(string name);
    }
}

namespace Windows.Tsa.Interfaces
{
    // The same library under the namespace spelling the engine's Step uses.
    public interface ITsaSupport { }
}
