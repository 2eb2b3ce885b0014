/*
 * Serves audit-log downloads as a CSV file. AuditLogBLL takes a GetAuditLogAction from the
 * container, hands it the request parameters and runs it. The action checks the optional "after"
 * timestamp in Validate. DoProcess then asks the data layer for the rows, writes a byte-order
 * mark, the header and the rows to a temp file and, when the client accepts gzip, recompresses
 * that file into a second temp file. The final stream, file name, content type and gzip flag
 * travel back to the caller in the AuditLogResponse, which from then on owns the open stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

using log4net;

using RALLEREXService.Common.Exception;
using RALLEREXService.Common;
using RALLEREXService.IDAL;
using RALLEREXService.Entity.AuditLog;
using Unity.Attributes;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.AuditLog
{
    public class GetAuditLogAction : BaseAction<AuditLogResponse>
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parsed form of the "after" parameter; it stays null when the parameter is empty, and is
        /// passed as is to GetAuditLogData.
        /// </summary>
        private DateTime? _after;
        private AuditLogParams queryParams;

        private IAuditLogDAL AuditLogDal { get; set; }

        [InjectionConstructor]
        public GetAuditLogAction(IAuditLogDAL auditLogDal)
        {
            AuditLogDal = auditLogDal;
        }

        /// <summary>
        /// Must be called before Process, since Validate and DoProcess both read queryParams.
        /// </summary>
        public void InitActionParameters(AuditLogParams param)
        {
            queryParams = param;
        }

        protected override bool Validate()
        {
            string after = queryParams.After;
            if (!string.IsNullOrEmpty(after))
            {
                try
                {
                    // The shape check keeps anything but the ...Z form away from DateTime.Parse. A
                    // well-shaped value with impossible fields, such as month 13, still makes
                    // Parse throw FormatException, which ends in the same 400 error. Parse
                    // converts the trailing Z to local time.
                    if (!Regex.IsMatch(after, @"\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}Z"))
                    {
                        throw new RALLEREXException("The 'after' parameter has an invalid format. Only ISO 8601 UTC timestamps are accepted: YYYY-MM-DDThh:mm:ssZ", HttpStatusCode.BadRequest);
                    }
                    _after = DateTime.Parse(after);
                }
                catch (FormatException)
                {
                    throw new RALLEREXException("The 'after' parameter has an invalid format. Only ISO 8601 UTC timestamps are accepted: YYYY-MM-DDThh:mm:ssZ", HttpStatusCode.BadRequest);
                }
            }
            return true;
        }

        protected override void DoProcess()
        {
            Result = new AuditLogResponse();
            Result.ContentType = "application/octet-stream";

            // Check if client supports gzip encoding
            bool supportGZip = false;
            // A case-insensitive substring test, so any Accept-Encoding value containing "gzip"
            // turns compression on.
            if (queryParams.AcceptEncoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) != -1)
            {
                supportGZip = true;
            }

            FileStream stream = Utils.GetTempFileStream();
            // Set Unicode BOM
            stream.WriteByte((byte)239);
            stream.WriteByte((byte)187);
            stream.WriteByte((byte)191);

            // UTF8Encoding.GetBytes never emits a preamble, so the three bytes written above are
            // the only marker in the file.
            UTF8Encoding utf8 = new UTF8Encoding();
            AuditLogData auditLogData = AuditLogDal.GetAuditLogData(_after);

            // The header and each row are written exactly as the data layer returns them; no
            // separator is added here.
            byte[] row = utf8.GetBytes(auditLogData.Fields);
            stream.Write(row, 0, row.Length);
            foreach (string _row in auditLogData.DataRows)
            {
                row = utf8.GetBytes(_row);
                stream.Write(row, 0, row.Length);
            }

            Result.ContentType = "text/csv";
            // The timestamp is local time with hyphens instead of colons, so the name stays valid
            // as a Windows file name.
            Result.FileName = "auditLog_" + Environment.MachineName + "_" + DateTime.Now.ToString("yyyy-MM-ddTHH-mm-ss") + ".csv";

            // Rewind so that both the gzip copy and the reader of Result.FileStream start at the
            // first byte.
            stream.Position = 0;

            if (supportGZip)
            {
                //compress the txt to the temprory file.
                FileStream commpressStream = null;
                try
                {
                    commpressStream = Utils.GetTempFileStream();
                    // leaveOpen keeps the temp file open when the GZipStream is disposed. Disposal
                    // flushes the last compressed block and the gzip trailer, so the copy must
                    // finish inside this using block before the rewind.
                    using (GZipStream GZipStream = new GZipStream(commpressStream, CompressionMode.Compress, leaveOpen: true))
                    {
                        stream.CopyTo(GZipStream);
                    }
                    commpressStream.Position = 0;
                }
                catch (Exception)
                {
                    if (commpressStream != null)
                    {
                        commpressStream.Close();
                    }
                    throw;
                }

                // The uncompressed file is closed and replaced only after compression succeeded;
                // the response then carries the compressed stream.
                if (stream != null)
                {
                    stream.Close();
                }
                stream = commpressStream;
                Result.GZip = true;
            }
            
            Result.FileStream = stream;
            Result.LastModified = DateTime.Now;
        }
    }

    public class AuditLogBLL : IAuditLogBLL
    {

        public AuditLogResponse GetAuditLog(AuditLogParams param)
        {
            // The action keeps per-request state in its fields, so it is fetched from the
            // container on every call instead of being stored in this class.
            var action = UnityIocHelper.DALInstance.GetService<GetAuditLogAction>();
            action.InitActionParameters(param);
            action.Process();
            return action.Result;
        }
    }
}
