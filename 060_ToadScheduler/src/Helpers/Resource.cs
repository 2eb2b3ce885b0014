namespace Toad.Scheduler.Helpers
{
    /// <summary>
    /// Texts the scheduler writes out. ConnectionXml is the empty connection file that the run's
    /// connections are added to (ToadStudio/ConnectionHierarchy/DbPlatform/Connections).
    /// </summary>
    internal static class Resource
    {
        internal const string ConnectionXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<ToadStudio>" +
            "<ConnectionHierarchy>" +
            "</ConnectionHierarchy>" +
            "</ToadStudio>";
    }
}
