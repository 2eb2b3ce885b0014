/*
 * Replaces the stored content of an artifact with an uploaded body. DoProcess copies the request
 * stream into a temporary file, and gunzips it into a second temporary file when the
 * Content-Encoding is gzip. It then builds a blob record that carries the artifact's current
 * version and ETag, plus a file name and media type taken from Content-Disposition, and saves that
 * record. Finally it uploads the file in chunks of MAX_BUFFER_SIZE bytes: the first chunk creates
 * the blob store and later chunks are appended. InitActionParameters must run first, because every
 * step reads the parameters it stores.
 */
using System;
using ToadBIIdentityService;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using Unity.Attributes;
using log4net;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using RALLEREXService.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace RALLEREXService.BLL.Artifact
{
    public class UpdateArtifactContentAction : BaseArtifactAction<object>
    {
        #region Local Variables

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Chunk size in bytes for both the copying and the upload. For example, content of
        /// 12,000,000 bytes is sent as chunks of 5,242,880, 5,242,880 and 1,514,240 bytes.
        /// </summary>
        private static readonly int MAX_BUFFER_SIZE = 5242880;

        private UpdateArtifactContentParams artifactContentParams = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The body casts both data-access objects to IConnectionInfo to switch them to the
        /// internal port, so the injected objects must implement that interface or construction
        /// throws.
        /// </summary>
        [InjectionConstructor]
        public UpdateArtifactContentAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        {
            ((IConnectionInfo)this.UserDal).UseInternalPort = true;
            ((IConnectionInfo)this.ArtifactDal).UseInternalPort = true;
        }

        #endregion

        #region Public Functions
        public void InitActionParameters(string artifactKey, UpdateArtifactContentParams artifactContent)
        {
            base.InitBaseActionParameters(artifactKey);

            this.artifactContentParams = artifactContent;

            this.isNeedDatabaseName = false;
        }
        #endregion

        #region BaseAction Override Functions
        protected override void SetSupportedTypes()
        {
        }

        protected override bool Validate()
        {
            return base.Validate();
        }

        protected override void DoProcess()
        {
            // Declared outside the try so that the finally block can close whichever temporary
            // file GetArtifactFileStream returned.
            FileStream artifactFileStream = null;
            try
            {
                var artifactBlob = this.InitArtifactBlobEntity();
                // The file stream is prepared before any blob is written, so an unsupported
                // Content-Encoding is rejected before anything is stored.
                artifactFileStream = this.GetArtifactFileStream(artifactBlob);
                this.CreateOrUpdateBlob(artifactBlob, artifactFileStream);
            }
            catch
            {
                throw;
            }
            finally
            {
                // The variable is still null when GetArtifactFileStream itself throws, because no
                // stream has been returned yet.
                if (artifactFileStream != null)
                {
                    artifactFileStream.Close();
                }
            }
        }

        #endregion

        #region Private Functions
        private ArtifactBlob InitArtifactBlobEntity()
        {
            ArtifactBlob artifactBlob = new ArtifactBlob()
            {
                DatabaseName = this.databaseName,
                ObjectName = this.objectName,
                ObjectType = this.objectType,
                Description = this.artifact.Description
            };

            // Get the exist artifact
            var versionAndEtagEntity = this.ArtifactDal.GetVersionAndETag(this.databaseName, this.objectName);
            // A null result leaves Version and Etag unset. The ETag found here is also written
            // into the first chunk's store record.
            if (versionAndEtagEntity != null)
            {
                artifactBlob.Version = versionAndEtagEntity.Version;
                artifactBlob.Etag = versionAndEtagEntity.ETag;
            }
            // This may rewrite the request's MediaType, which the first chunk stores, so it must
            // run before CreateOrUpdateBlob.
            this.SetFileNameAndMediaType(artifactBlob);
            return artifactBlob;
        }

        private void CreateOrUpdateBlob(ArtifactBlob artifactBlob, FileStream artifactFileStream)
        {
            // The blob record is saved before any data chunk, even when the file turns out to be
            // empty.
            this.ArtifactDal.UpdateArtifactBlob(artifactBlob);

            int pageIndex = 0;
            int length = 0;
            byte[] buffer = new byte[MAX_BUFFER_SIZE];
            // Rewinds the temporary file, which was left positioned at its end after being
            // written.
            artifactFileStream.Position = 0;

            while ((length = artifactFileStream.Read(buffer, 0, MAX_BUFFER_SIZE)) > 0)
            {
                // A full chunk reuses the shared buffer. A short chunk is copied into an array of
                // exactly the bytes read, so no leftover bytes from an earlier read are sent.
                byte[] dataBytes = buffer;
                if (length != MAX_BUFFER_SIZE)
                {
                    dataBytes = new byte[length];
                    Array.Copy(buffer, 0, dataBytes, 0, length);
                }

                // Only the first chunk carries the media type and ETag. An empty file writes no
                // chunk at all, leaving only the blob record.
                if (pageIndex == 0)
                {
                    // Insert data
                    var artifactBlobStore = new ArtifactBlobStore()
                    {
                        DatabaseName = this.databaseName,
                        ObjectName = this.objectName,
                        MediaType = this.artifactContentParams.MediaType,
                        DataByte = dataBytes,
                        ETag = artifactBlob.Etag
                    };
                    this.ArtifactDal.CreateArtifactBlobStore(artifactBlobStore);
                }
                else
                {
                    // Append data
                    var artifactBlobStoreConcat = new ArtifactBlobStoreConcat()
                    {
                        DatabaseName = this.databaseName,
                        ObjectName = this.objectName,
                        DataByte = dataBytes
                    };
                    this.ArtifactDal.CreateArtifactBlobStoreConcat(artifactBlobStoreConcat);
                }
                pageIndex++;
            }
        }

        private FileStream GetArtifactFileStream(ArtifactBlob artifactBlob)
        {
            byte[] buffer = new byte[MAX_BUFFER_SIZE];
            int length = 0;
            FileStream fs = Utils.GetTempFileStream(MAX_BUFFER_SIZE);

            // The whole request body is copied into the temporary file first, because the gzip
            // branch reads it back from that file.
            while ((length = this.artifactContentParams.ContentStream.Read(buffer, 0, MAX_BUFFER_SIZE)) > 0)
            {
                fs.Write(buffer, 0, length);
            }

            // Without a Content-Encoding, the raw copy is returned positioned at its end;
            // CreateOrUpdateBlob rewinds it.
            if (string.IsNullOrEmpty(this.artifactContentParams.ContentEncoding)) return fs;

            // Only gzip is accepted, compared without regard to case. Any other encoding, such as
            // deflate, is rejected with BadRequest.
            if (!this.artifactContentParams.ContentEncoding.EqualsIgnoreCase("gzip"))
                throw new RALLEREXException(string.Format("Unrecognized Content-Encoding: '{0}'", this.artifactContentParams.ContentEncoding), HttpStatusCode.BadRequest);

            // Unzip the content
            fs.Position = 0;
            // The compressed file is read from the start, and plain bytes go to a second temporary
            // file. Once the gzip stream and the first file are closed, only the unzipped file is
            // left for the caller to close.
            FileStream fsUnzipped = Utils.GetTempFileStream(MAX_BUFFER_SIZE);
            GZipStream gzip = new GZipStream(fs, CompressionMode.Decompress);

            while ((length = gzip.Read(buffer, 0, MAX_BUFFER_SIZE)) > 0)
            {
                fsUnzipped.Write(buffer, 0, length);
            }
            gzip.Close();
            fs.Close();

            fs = fsUnzipped;

            return fs;
        }

        private void SetFileNameAndMediaType(ArtifactBlob artifactBlob  )
        {
            // Example: for attachment; size=10; filename="report.csv" the group captures
            // report.csv. Any number of other parameters may come between attachment and filename,
            // and the quotes are optional.
            const string attachIdentifier = "attachment; *(?:[^;]*; *)*filename=\"?([^\";]+)";// for getting the value after "attachment;" and "filename="
            if (!string.IsNullOrWhiteSpace(this.artifactContentParams.ContentDisposition))
            {
                Match match = Regex.Match(this.artifactContentParams.ContentDisposition, attachIdentifier, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    artifactBlob.FileName = match.Groups[1].Value;
                    // A guess from the file name replaces only the two generic types, matched
                    // exactly and case-sensitively, and only when the guess is not empty. Any
                    // other media type from the request is kept.
                    if (isPlanType(this.artifactContentParams.MediaType))
                    {
                        string mimeType = resolveMediaTypeFromFileName(artifactBlob.FileName);
                        if (!string.IsNullOrEmpty(mimeType))
                        {
                            this.artifactContentParams.MediaType = mimeType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The plan type are application/octet-stream or text/plain
        /// </summary>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        private static bool isPlanType(string mediaType)
        {
            // Ordinal, case-sensitive comparison, so Text/Plain does not count as generic.
            return "application/octet-stream".Equals(mediaType) || "text/plain".Equals(mediaType);
        }

        private static string resolveMediaTypeFromFileName(string fileName)
        {
            // Requires a dot after the first character and uses the text after the last dot. For
            // example, archive.tar.gz gives gz, while .bashrc returns null because its only dot is
            // at index 0.
            if (!string.IsNullOrWhiteSpace(fileName) && fileName.IndexOf(".") > 0)
            {
                string[] nameSections = fileName.Split('.');
                return MimeTypeMap.GetMimeType(nameSections[nameSections.Length - 1]);
            }
            return null;
        }
        #endregion
    }
}
