namespace Quest.Toad.DB2.Doe.PackageLUW
{
    /// <summary>The LUW package editor (BIND / REBIND PACKAGE).</summary>
    public class PackageLUWEditorForm : DB2BaseDoeForm
    {
        /// <summary>The name of the package the editor binds (the object it works on).</summary>
        public string PackageName
        {
            get { return DatabaseObject; }
            set { DatabaseObject = value; }
        }
    }
}
