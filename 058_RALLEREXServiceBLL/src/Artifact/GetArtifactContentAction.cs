/*
 * Streams one artifact's content for download. Tables, views, snapshots and datasets are exported
 * as a UTF-8 CSV, scripts and workbooks come from stored script data, and every other type is read
 * as a stored file. Validate rejects a filter that looks like SQL injection, then runs the base
 * checks, then requires a connectivity license for the data object types. DoProcess copies the
 * names the base resolved into the query parameters, writes the content to a temp file stream, and
 * can gzip it. The stream it returns is passed on open in the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using RALLEREXService.BLL.License;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactContentAction : BaseArtifactAction<ArtifactContentDataResponse>
    {
        private GetArtifactContentParams queryParams;
        private ILicenseDAL LicenseDAL { get; set; }

        [InjectionConstructor]
        public GetArtifactContentAction(ToadBIIdentityService.IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal, ILicenseDAL licenseDAL)
            : base(userContext, userDal, artifactDal)
        {
            LicenseDAL = licenseDAL;
        }

        /// <summary>
        /// Turns off the base class's lock, manage and database-name checks, so a download works on
        /// locked artifacts and for users without manage rights.
        /// </summary>
        public void InitActionParameters(string artifactKey, GetArtifactContentParams queryParams)
        {
            InitBaseActionParameters(artifactKey);
            this.queryParams = queryParams;
            this.isNeedCheckLocked = false;
            this.isNeedCheckManage = false;
            this.isNeedDatabaseName = false;
        }

        protected override void SetSupportedTypes() { }

        protected override bool Validate()
        {
            // The filter is screened before base.Validate, so a bad filter gives BadRequest even
            // for artifacts that would otherwise fail.
            if (!string.IsNullOrEmpty(queryParams.Filter) && queryParams.Filter.IsStripSQLInjection())
            {
                throw new RALLEREXException(string.Format("The value of request parameter '{0}' is invalid.", "filter"), HttpStatusCode.BadRequest);
            }

            base.Validate();

            // objectType is read after base.Validate, which fills it from the artifact key.
            // Scripts, workbooks and files need no connectivity license.
            if (!LicenseUtil.HasActiveConnectivityLicense(LicenseDAL))
            {
                if (objectType == "TABLE" || objectType == "VIEW" || objectType == "SNAPSHOT" || objectType == "DATASET")
                {
                    throw new RALLEREXException(string.Format("License for '{0}' was not found or expired.", "Data Connectivity"), HttpStatusCode.Forbidden);
                }
            }

            return true;
        }

        protected override void DoProcess()
        {
            Result = new ArtifactContentDataResponse();
            Result.ContentType = "application/octet-stream";
            // The DAL queries use these resolved values, so they must be set before any of the
            // DealWith methods run.
            queryParams.DatabaseName = this.databaseName;
            queryParams.ObjectName = this.objectName;
            queryParams.ObjectType = this.objectType;
            // Recomputed on every call from the resolved type and the caller's view parameters.
            queryParams.IsValidParametersForView = ArtifactUtils.IsValidParametersForView(this.objectType, queryParams.ViewParameters);
            FileStream artifactFileStream = null;
            if (objectType == "TABLE" || objectType == "VIEW" || objectType == "SNAPSHOT" || objectType == "DATASET")
            {
                artifactFileStream = DealWithHubObject();
            }
            else if (objectType == "SCRIPT" || objectType == "WORKBOOK")
            {
                artifactFileStream = DealWithScript(objectType == "WORKBOOK");
            }
            else
            {
                artifactFileStream = DealWithFile();
            }

            DealWithArtifactStream(artifactFileStream);
        }

        /// <summary>
        /// Case-insensitive substring match, so "deflate, GZip" turns compression on and an empty
        /// or missing header turns it off.
        /// </summary>
        private Boolean GetGZip()
        {
            String acceptEncoding = queryParams.AcceptEncoding;
            if (!String.IsNullOrEmpty(acceptEncoding) && acceptEncoding.IndexOf("gzip", StringComparison.OrdinalIgnoreCase) != -1)
            {
                return true;
            }
            return false;
        }

        private FileStream DealWithHubObject()
        {
            FileStream bufFile = Utils.GetTempFileStream();

            //add UTF-8 file in bom
            byte[] bom = new byte[3];
            bom[0] = 0xEF;
            bom[1] = 0xBB;
            bom[2] = 0xBF;
            bufFile.WriteByte(bom[0]);
            bufFile.WriteByte(bom[1]);
            bufFile.WriteByte(bom[2]);

            // The encoder writes no preamble of its own, so the three bytes written above are the
            // only marker in the file.
            var encoder = new UTF8Encoding();

            ArtifactContentDataOfHubObject artifactContentList = ArtifactDal.GetArtifactContentOfHubObject(queryParams);
            // No separators are added between parts, so line breaks must already be in Fields and
            // in each DataRows string.
            byte[] buf = encoder.GetBytes(artifactContentList.Fields);
            bufFile.Write(buf, 0, buf.Length);

            //add data records
            foreach (string sDataRow in artifactContentList.DataRows)
            {
                buf = encoder.GetBytes(sDataRow);
                bufFile.Write(buf, 0, buf.Length);
            }

            Result.ContentType = "text/csv";
            Result.FileName = queryParams.ObjectName + ".csv";
            return bufFile;
        }

        private FileStream DealWithScript(Boolean isWorkbook = false)
        {
            ArtifactContentDataOfScript artifactScriptDataContent = ArtifactDal.GetArtifactContentOfScript(queryParams);
            if (artifactScriptDataContent == null)
            {
                throw new RALLEREXException("This artifact does not exist or is not shared with you.", HttpStatusCode.NotFound);
            }

            // Workbook data is stored as Base64 text in UTF-8 bytes, so it is decoded back to raw
            // bytes before it is written.
            if (isWorkbook)
            {
                artifactScriptDataContent.DataBuf = Convert.FromBase64String(
                    Encoding.UTF8.GetString(artifactScriptDataContent.DataBuf));
            }

            Result.ContentType = "application/octet-stream";
            if (!string.IsNullOrEmpty(artifactScriptDataContent.ScriptName))
            {
                // Only the extension is kept from the stored name. For example, ScriptName
                // "report.sql" with DisplayName "Sales" gives "Sales.sql". A name with no dot
                // gives no extension, and with no DisplayName the artifact key is used instead.
                int extensionIndex = artifactScriptDataContent.ScriptName.LastIndexOf(".");
                Result.FileName = (!string.IsNullOrEmpty(artifact.DisplayName) ? artifact.DisplayName : artifact.Key) + (extensionIndex >= 0 ? artifactScriptDataContent.ScriptName.Substring(extensionIndex) : string.Empty);
            }
            FileStream artifactFileStream = Utils.GetTempFileStream();
            artifactFileStream.Write(artifactScriptDataContent.DataBuf, 0, artifactScriptDataContent.DataBuf.Length);
            // Access is recorded only after the content has been written. Hub object exports
            // record no access at all.
            AddAccessHistoryForArtifact();
            return artifactFileStream;
        }

        private FileStream DealWithFile()
        {
            ArtifactContentDataOfFile artifactFileDataContent = ArtifactDal.GetArtifactContentOfFile(queryParams);
            if (artifactFileDataContent == null)
            {
                throw new RALLEREXException("This artifact does not exist or is not shared with you.", HttpStatusCode.NotFound);
            }

            // The display name wins over the stored file name. The content type stays
            // "application/octet-stream" unless the stored file has a media type.
            Result.FileName = !string.IsNullOrEmpty(artifact.DisplayName) ? artifact.DisplayName : artifactFileDataContent.FileName;
            if (!String.IsNullOrEmpty(artifactFileDataContent.MediaType))
            {
                Result.ContentType = artifactFileDataContent.MediaType;
            }
            FileStream artifactFileStream = Utils.GetTempFileStream();
            foreach (byte[] buf in artifactFileDataContent.DataBufs)
            {
                artifactFileStream.Write(buf, 0, buf.Length);
            }
            AddAccessHistoryForArtifact();
            return artifactFileStream;
        }

        private void DealWithArtifactStream(FileStream artifactFileStream)
        {
            // Rewinds the stream after writing so that the copy or the reader starts at the first
            // byte.
            artifactFileStream.Position = 0;
            if (GetGZip())
            {
                FileStream gZipFile = null;
                try
                {
                    gZipFile = Utils.GetTempFileStream();
                    // leaveOpen is true, so disposing the gzip stream writes its trailer but
                    // leaves gZipFile open to be returned.
                    using (GZipStream zipStream = new GZipStream(gZipFile, CompressionMode.Compress, true))
                    {
                        artifactFileStream.CopyTo(zipStream);
                    }
                    gZipFile.Position = 0;
                }
                catch (Exception)
                {
                    if (gZipFile != null)
                    {
                        gZipFile.Close();
                    }

                    // On failure only the partly written gzip file is closed before the exception
                    // passes on.
                    throw;
                }

                // The uncompressed stream is closed only after compression succeeds, and the open
                // gzip file takes its place.
                if (artifactFileStream != null)
                {
                    artifactFileStream.Close();
                }

                artifactFileStream = gZipFile;
                Result.GZip = true;
            }
            Result.FileStream = artifactFileStream;
            // The time of the request is used, not the artifact's stored modification time.
            Result.LastModified = DateTime.Now;
        }

        private void AddAccessHistoryForArtifact()
        {
            // SubObjectName gets the same object name, and the operation is always DOWNLOAD.
            ArtifactAccessEntity record = new ArtifactAccessEntity()
            {
                DatabaseName = this.databaseName,
                ObjectName = this.objectName,
                SubObjectName = this.objectName,
                Operation = "DOWNLOAD"
            };

            ArtifactDal.AddAccessHistoryForArtifact(record);
        }

    }
}
