namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// xQy list request body object entity
    /// </summary>
    public class XQueryObjectListEntity
    {
        /// <summary>
        /// The database and the object name together identify one listed object.
        /// </summary>
        public string DatabaseName { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
    }
}
