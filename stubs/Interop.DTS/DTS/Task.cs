// Stand-in for the COM interop of SQL Server 2000 DTS (not served; a COM server of Windows): only the members the parts call.
namespace DTS
{
    /// <summary>A task of a package; its CustomTask is the object of the task class (e.g. an ExecuteSQLTask).</summary>
    public class Task
    {
        public Task(string className)
        {
            ClassName = className;
            if (className == "DTSExecuteSQLTask")
                CustomTask = new ExecuteSQLTask();
        }

        public string ClassName { get; private set; }
        public string Name { get; set; }
        public object CustomTask { get; private set; }
    }
}
