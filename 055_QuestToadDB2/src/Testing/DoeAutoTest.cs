namespace Quest.Toad.DB2.Testing
{
    /// <summary>
    /// One editor auto-test: the object it alters, the scripts that set it up, check the result
    /// and clean up, and the server type and versions it runs on (MinVersion exclusive).
    /// </summary>
    internal sealed class DoeAutoTest
    {
        public string Name { get; set; }
        public DB2Type DB2Type { get; set; }
        public string MinVersion { get; set; }
        public string MaxVersion { get; set; }
        public string ObjType { get; set; }
        public string ObjSchema { get; set; }
        public string ObjName { get; set; }

        public string ObjFullName
        {
            get { return ObjSchema + "." + ObjName; }
        }

        public string InitScript { get; set; }
        public string ResultCheckScript { get; set; }
        public string CleanScript { get; set; }
    }
}
