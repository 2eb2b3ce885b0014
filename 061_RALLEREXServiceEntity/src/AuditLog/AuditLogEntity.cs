/*
 * Carries audit-log download data: the response metadata and an open file stream, the request
 * parameters, and parsed content made of a field header and row strings.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RALLEREXService.Entity.AuditLog
{
    public class AuditLogResponse
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public DateTime LastModified { get; set; }
        public bool GZip { get; set; }
        /// <summary>
        /// An open FileStream; this class neither opens nor disposes it, so its lifetime rests with
        /// the caller.
        /// </summary>
        public FileStream FileStream { get; set; }
    }

    public class AuditLogParams
    {
        public string After { get; set; }
        public string AcceptEncoding { get; set; }
    }

    public class AuditLogData
    {
        public string Fields { get; set; }
        public List<string> DataRows { get; set; }

        /// <summary>
        /// Starts DataRows empty so rows can be appended without a null check.
        /// </summary>
        public AuditLogData()
        {
            DataRows = new List<string>();
        }
    }
}
