/*
 * Holds resource-monitoring records: a timestamped metric value with its unit, an object running
 * at a given time, and one row of MySQL process information.
 */
using System;

namespace RALLEREXService.Entity.Artifact
{
    public class ResourceUsage
    {
        public DateTime RecordTime { get; set; }
        public string KeyName { get; set; }
        /// <summary>
        /// A float measured in the string Unit; the class sets no particular unit.
        /// </summary>
        public float Value { get; set; }
        public string Unit { get; set; }
    }

    public class RunningObject 
    {
        public DateTime RecordTime { get; set; }

        public string DatabaseName { get; set; }

        public string ObjectName { get; set; }

        public string ObjectType { get; set; }
    }

    /// <summary>
    /// Its properties match the columns of MySQL's SHOW PROCESSLIST output, with Id and Time held
    /// as integers.
    /// </summary>
    public class MysqlProcessEntity
    {
        public int Id { get; set; }
        public string User { get; set; }
        public string Host { get; set;}
        public string Db { get; set; }
        public string Command { get; set; }
        public int Time { get; set; }
        public string State { get; set; }
        public string Info { get; set; }
    }
}
