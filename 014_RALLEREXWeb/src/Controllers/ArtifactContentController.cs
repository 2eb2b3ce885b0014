/*
 * Serves artifact content over HTTP in two ways: HTML report archives unpacked to disk and served
 * as static files, and CSV data exports built in the background and downloaded later. RawData
 * first checks whether the same export is already being built, or already on disk and newer than
 * the artifact; if neither, it queues PrepareData on the thread pool. PrepareData streams the
 * content into a GUID-named CSV under RawDataPath and reports progress from a once-per-second
 * timer. When it finishes it publishes a notification key, which DownloadData later parses back
 * into the file and a download name. The static ArtifactDic_Preparing map, guarded by
 * preparingLock, allows only one build per key across requests.
 */
using MsgPack.Serialization;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Notification;
using System.Reflection;
using RALLEREX.Web.Repository;
using log4net;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using System.IO.Compression;
using RALLEREX.Web.Util;

using RALLEREX.Web.Common;
namespace RALLEREX.Web.Controllers
{
	public class ArtifactContentController : BaseController
	{
		/// <summary>
		/// Root for all on-disk content, under the machine-wide common application data folder.
		/// Both TDMReportsPath and RawDataPath are built from it.
		/// </summary>
		public static string ApplicationDataPath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Northwind Labs", "Toad Intelligence Central Web Server"); } }

		public static string TDMReportsPath { get { return Path.Combine(ApplicationDataPath, "ArtifactContent", "TDMReports"); } }

		public static string RawDataPath { get { return Path.Combine(ApplicationDataPath, "ArtifactContent", "RawData"); } }

		/// <summary>
		/// Instance fields from here down are shared by PrepareData, ThreadMethod and
		/// CancelTaskCallBack. All three run on the same controller instance, so a background build
		/// keeps its timer, task and key here.
		/// </summary>
		private ArtifactRepository _artifactRepository = new ArtifactRepository();
		/// <summary>
		/// Serializes ExtractReport, so that two requests for a report never delete and unpack the
		/// same directory at once.
		/// </summary>
		private static readonly object thisLock = new object();
		private static readonly object preparingLock = new object();

		private System.Threading.Timer threadTimer;

		private BackgroundTask bgTask;
		private CancellationTokenSource cancelToken;
		private string bgTaskName = string.Empty;
		private string objectName = string.Empty;
		/// <summary>
		/// Elapsed-seconds counter for the progress text. It starts at -1 because the timer fires
		/// immediately, so the first tick shows 0m 0s.
		/// </summary>
		private int t = -1;

		static Dictionary<string, string> artifactDic_Preparing;
		/// <summary>
		/// Maps a preparing key (the artifact key, with "filter|=|" in front for filtered exports)
		/// to the notification key of the build in progress. It is created lazily under
		/// preparingLock.
		/// </summary>
		protected static Dictionary<string, string> ArtifactDic_Preparing
		{
			get
			{
				lock (preparingLock)
				{
					if (artifactDic_Preparing == null)
						artifactDic_Preparing = new Dictionary<string, string>();
					return artifactDic_Preparing;
				}
			}
		}
		string downloadPreparingKey = string.Empty;
		string artifactKeyForErrMsg = string.Empty;


		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly string TDM_CONTRIBUTOR_CODE = "DATAMODELER";
		private static readonly string TDM_REPORTS_ARTIFACT_TYPE = "REPORT_HTML";
		/// <summary>
		/// Only these artifact types honour a download filter. For other types the filter is
		/// ignored when building keys and names.
		/// </summary>
		protected static readonly ICollection<string> SupportedTypes = new List<string>
		{
			"table", "view", "dataset", "snapshot"
		};

		[Route("ArtifactContent/TDMReports/{*path}")]
		public ActionResult TDMReports(string path)
		{
			// The first path segment is the artifact key. For "abc/index.html", for example,
			// paths[0] is "abc", and the whole path is resolved under TDMReportsPath.
			string[] paths = path.Split('/');
			string artifactKey = paths[0];
			string resource = path;
			if (Regex.IsMatch(resource, Utils.PathValidRegex))
			{
				string localPath = Path.Combine(TDMReportsPath, resource);
				// A request for the report root, "abc" or "abc/", must end in a slash. Without it,
				// relative links in index.html would resolve one level too high. "abc" is
				// redirected to "abc/", and that request then serves abc/index.html.
				if (paths.Length == 1 || (String.IsNullOrWhiteSpace(paths[1])))
				{
					if (!localPath.EndsWith("/"))
					{
						string causeRedirect = HttpContext.Request.GetDisplayUrl();
						return Redirect(causeRedirect + "/");
					}
					localPath = Path.Combine(localPath, "index.html");
				}
				ArtifactInfoDetail artifactInfoDetail = null;
				try
				{
					// Repository errors are shown to the user as an HTML-encoded message, not
					// thrown.
					artifactInfoDetail = _artifactRepository.GetArtifactProperties(Credential, artifactKey);
				}
				catch (CustomException ex)
				{
					return Content("<html><h3>" + System.Net.WebUtility.HtmlEncode(ex.Message) + "</h3></html>");
				}
				if (artifactInfoDetail == null)
				{
					log.Error("GetArtifactProperties() return value is null.");
					return null;
				};
				if (artifactInfoDetail.contributor_code != TDM_CONTRIBUTOR_CODE || artifactInfoDetail.artifact_type != TDM_REPORTS_ARTIFACT_TYPE)
				{
					return Content("<html><h3>Artifact is not a Toad Data Modeler HTML Report.</h3></html>");
				}
				// The report runs on every request, but it only unpacks when the on-disk copy is
				// older than the artifact's modified_at, so serving the file afterwards always
				// reads current content.
				ExtractReport(artifactKey, artifactInfoDetail.modified_at);

				string mimeType = MimeTypeMap.GetMimeType(Path.GetExtension(localPath).ToLower());
				return PhysicalFile(localPath, mimeType);
			}
			return null;
		}
		public ActionResult DownloadData(string key)
		{
			bool filterDownload = false;
			string type = string.Empty;
			// A filtered key looks like "filter|=|type+`db`.`name`+guid". The type is the text
			// between "|=|" and the first "+". For "f|=|table+`s`.`o`+g" that gives "table", and
			// the key is reduced to "table+`s`.`o`+g".
			if (key.IndexOf("|=|") >= 0)
			{
				type = key.Substring(key.IndexOf("|=|") + 3, key.IndexOf("+") - key.IndexOf("|=|") - 3);
				key = key.Remove(0, key.IndexOf("|=|") + 3);
				filterDownload = true;
			}
			if (!filterDownload)
				ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.DownloadObject", this.UserName);
			else
				ReactiveWrapper.Instance.SendFeatureClickEvent("HomePage.FilterDownloadObject", this.UserName);

			// The pattern captures the database and object names from "+`db`.`name`+". For
			// "table+`s`.`o`+g", noticeName becomes "s_o". Only the first match is used.
			Regex regex = new Regex("\\+`(.*)`\\.`(.*)`\\+");
			string noticeName = string.Empty;
			MatchCollection regexMc = regex.Matches(key);
			foreach (Match matchArtifact in regexMc)
			{
				noticeName = matchArtifact.Groups[1].Value + "_" + matchArtifact.Groups[2].Value;
				break;
			}
			// A key without that pattern is treated as a plain artifact key. Its content is
			// streamed straight from the repository instead of from a prepared CSV.
			if (string.IsNullOrEmpty(noticeName))
			{
				try
				{
					var artifactInfoDetail = _artifactRepository.GetArtifactProperties(Credential, key);
					var fileInfo = _artifactRepository.GetArtifactContent(Credential, key, string.Empty, null);

					noticeName = fileInfo.file_name;
					if (string.IsNullOrWhiteSpace(noticeName))
					{
						// When the repository gives no file name, the artifact name is used, and
						// workbooks get a ".qbis" extension.
						noticeName = artifactInfoDetail.artifact_type == null
										? artifactInfoDetail.name
										: artifactInfoDetail.artifact_type.ToLower().Equals("workbook")
											? artifactInfoDetail.name + ".qbis"
											: artifactInfoDetail.name;
					}

					return File(fileInfo.data, fileInfo.mime_type, noticeName);
				}
				catch (CustomException ex)
				{
					return Content("<html><h3>" + System.Net.WebUtility.HtmlEncode(ex.Message) + "</h3></html>");
				}
			}
			// The text after the last "+" is the GUID that PrepareData used as the CSV file name.
			int tmpIndexPoint = key.LastIndexOf("+") + 1;
			String fileId = key.Substring(tmpIndexPoint);

			string resource = fileId + ".csv";

			if (Regex.IsMatch(resource, Utils.PathValidRegex))
			{
				string localPath = Path.Combine(RawDataPath, resource);
				string mimeType = MimeTypeMap.GetMimeType(Path.GetExtension(localPath).ToLower());
				if (filterDownload)
				{
					if (SupportedTypes.Contains(type))
						noticeName += "_filtered";
				}
				FileInfo file = new FileInfo(localPath);
				if (file.Exists)
				{
					return PhysicalFile(file.FullName, mimeType, String.Format("{0}.csv", noticeName));
				}
				else
				{
					log.Info("Clear Persistent Notification By Key: " + key);
					// The notification key points at a file that no longer exists, so the stale
					// notification is cleared before the user is told to prepare again.
					NotificationHub.ClearPersistentNotificationByKey(key);
					return Content("<html><h3>Download Error</h3><p>The pre-download file does not exist. Please close the download notification and retry prepare download again.</p></html>");
				}
			}
			return null;
		}
		public ActionResult RawData(string databaseName, string artifactName, string artifactType, string filter, string viewParams)
		{
			// Builds the backtick-quoted key "`db`.`name`" used by the repository and in every
			// preparing and notification key.
			string artifactKey = "`" + databaseName + "`.`" + artifactName + "`";
			artifactType = artifactType.ToLower();
			downloadPreparingKey = GetDownloadPreparingKey(artifactKey, artifactType, filter);
			// A build for the same artifact and filter is already running, so no second one is
			// queued.
			if (IsExistsDicPreparing(downloadPreparingKey))
			{
				return Json(new { execution = true, msg = "Data being prepared" });
			}

			Regex regex = new Regex("\\+`(.*)`\\.`(.*)`\\+");
			// Looks for a finished export to reuse. The entry must name the same db.name, its
			// value must contain the artifact key, and its filter state must match: no filter with
			// an unfiltered key, or a key that starts with "filter|=|".
			foreach (string key in NotificationHub.ArtifactDic_CanDownload.Keys)
			{
				string noticeName = string.Empty;
				MatchCollection regexMc = regex.Matches(key);
				foreach (Match matchArtifact in regexMc)
				{
					noticeName = matchArtifact.Groups[1].Value + "." + matchArtifact.Groups[2].Value;
					break;
				}
				if (noticeName.Equals(databaseName + "." + artifactName))
				{
					if (NotificationHub.ArtifactDic_CanDownload[key].IndexOf(artifactKey, System.StringComparison.OrdinalIgnoreCase) >= 0)
					{
						if ((string.IsNullOrEmpty(filter) && key.IndexOf("|=|") < 0) || (!string.IsNullOrEmpty(filter) && key.StartsWith(filter + "|=|")))
						{
							var ArtifactInfoDetail = _artifactRepository.GetArtifactProperties(Credential, artifactKey);
							if (ArtifactInfoDetail == null)
							{
								log.Error("GetArtifactProperties() return value is null.");
								return null;
							}
							// The stored value is "artifactKey+timestamp", so the text after the
							// last "+" is the time the export was written.
							string txtDateKey = NotificationHub.ArtifactDic_CanDownload[key].Substring(NotificationHub.ArtifactDic_CanDownload[key].LastIndexOf("+") + 1);
							DateTime ArtifactDownloadTime;
							DateTime.TryParse(txtDateKey, out ArtifactDownloadTime);
							DateTime ModifiedTime;
							DateTime.TryParse(ArtifactInfoDetail.modified_at, out ModifiedTime);
							// Only snapshots and datasets are reused. For example, an export at
							// 10:00Z of a dataset modified at 09:30 gives a negative difference,
							// and the existing key is returned. If modified_at fails to parse it
							// stays MinValue and the export is rebuilt.
							if (artifactType.Equals("snapshot") || artifactType.Equals("dataset"))
							{
								if (ModifiedTime != DateTime.MinValue)
								{
									if (ModifiedTime.Subtract(ArtifactDownloadTime).TotalMilliseconds < 0)
									{
										return Json(new { key = key, execution = true, msg = "Download data initiated" });
									}
								}
							}
						}
					}
				}
			}

			// Queued on the thread pool so the request returns at once. Completion or failure
			// reaches the user only through NotificationHub.
			ThreadPool.QueueUserWorkItem(callback => PrepareData(artifactName, artifactType, artifactKey, filter, viewParams));

			return Json(new
			{
				execution = true,
				msg = "Prepare data initiated"
			});
		}
		public ActionResult GetColumnsAndSource()
		{
			List<ArtifactColumnsAndSource> result = null;

			result = _artifactRepository.ListColumnsAndSource(Credential);

			// This sets the process-wide default context. Map mode writes members keyed by name
			// rather than by position.
			SerializationContext.Default.SerializationMethod = SerializationMethod.Map;
			var serializer = MessagePackSerializer.Get<List<ArtifactColumnsAndSource>>();
			var stream = new MemoryStream();
			serializer.Pack(stream, result);
			// The stream is rewound so that the result writes from the first packed byte.
			stream.Seek(0, SeekOrigin.Begin);

			return new FileStreamResult(stream, "application/octet-stream");
		}
		/// <summary>
		/// Invoked when the user cancels the background task. It removes the preparing key so that
		/// a later RawData call can start a new build.
		/// </summary>
		private void CancelTaskCallBack(CancelableBackgroundTask task)
		{
			RemoveDicPreparing(downloadPreparingKey);
			this.bgTask.NotifyWarning(this.bgTaskName);
		}

		private bool IsFilterDownload(string artifactType, string downloadFilter)
		{
			if (string.IsNullOrEmpty(downloadFilter))
				return false;
			if (!SupportedTypes.Contains(artifactType))
				return false;
			return true;
		}
		private string GetDownloadPreparingKey(string artifactKey, string artifactType, string downloadFilter)
		{
			string key = artifactKey;
			if (IsFilterDownload(artifactType, downloadFilter))
			{
				key = downloadFilter + "|=|" + artifactKey;
			}
			return key;
		}

		/// <summary>
		/// The C# lock is reentrant on the same thread, so this and the helpers below can be called
		/// while preparingLock is already held.
		/// </summary>
		private bool IsExistsDicPreparing(string preparingKey)
		{
			lock (preparingLock)
			{
				return ArtifactDic_Preparing.ContainsKey(preparingKey);
			}
		}
		private void RemoveDicPreparing(string preparingKey)
		{
			lock (preparingLock)
			{
				if (IsExistsDicPreparing(preparingKey))
				{
					ArtifactDic_Preparing.Remove(preparingKey);
				}
			}
		}
		private void AddDicPreparing(string preparingKey, string preparingValue)
		{
			lock (preparingLock)
			{
				// The entry is removed first so that Add never throws on a duplicate key. The key
				// is also stored on the instance for CancelTaskCallBack.
				RemoveDicPreparing(preparingKey);
				ArtifactDic_Preparing.Add(preparingKey, preparingValue);
			}
			downloadPreparingKey = preparingKey;
		}
		private void PrepareData(string artifactName, string artifactType, string artifactKey, string filter, string viewParams)
		{
			artifactKeyForErrMsg = artifactKey;
			string fileId = Guid.NewGuid().ToString();
			string key = artifactType + "+" + artifactKey + "+" + fileId;
			string filename = Path.Combine(RawDataPath, fileId + ".csv");
			string artifactName_ = artifactKey.Replace("`", "");
			string preparingKey = GetDownloadPreparingKey(artifactKey, artifactType, filter);

			cancelToken = new CancellationTokenSource();
			if (IsFilterDownload(artifactType, filter))
				bgTaskName = "Download filtered data for " + artifactType + " " + artifactName_;
			else
				bgTaskName = "Download data for " + artifactType + " " + artifactName_;

			// The check and the add happen under a single lock. When two queued builds race for
			// the same key, the second one returns without doing anything.
			lock (preparingLock)
			{
				if (IsExistsDicPreparing(preparingKey))
					return;
				AddDicPreparing(preparingKey, key);
			}

			bgTask = NotificationHub.CreateCancelableBackgroundTask(bgTaskName,
							Credential,
							cancelToken,
							new CancelBackgroundTask(this.CancelTaskCallBack));



			try
			{
				objectName = artifactName_;
				// The timer fires immediately and then every 1000 ms, calling ThreadMethod to post
				// elapsed-time progress until it is stopped or disposed.
				threadTimer = new System.Threading.Timer(ThreadMethod, null, 0, 1000);
			}
			catch (Exception ex)
			{
				log.Error("Notification failed when prepares download data: " + ex);
			}

			try
			{
				// Cancellation is checked before the fetch, after the fetch, and before each 8 KB
				// chunk is written. Every early return still disposes the timer in finally.
				if (cancelToken.Token.IsCancellationRequested)
					return;

				var artifactContent = _artifactRepository.GetArtifactContent(Credential, artifactKey, filter, viewParams);

				if (cancelToken.Token.IsCancellationRequested)
					return;

				if (!Directory.Exists(RawDataPath))
					Directory.CreateDirectory(RawDataPath);
				// FileShare.Delete lets DeleteCacheFile remove the file even while it is being
				// written.
				using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Delete))
				{
					Stream fin = artifactContent.data;
					var br = new BinaryReader(fin);
					byte[] dataBuffer = new byte[8 * 1024];
					int length = 0;
					while ((length = br.Read(dataBuffer, 0, dataBuffer.Length)) > 0)
					{
						if (cancelToken.Token.IsCancellationRequested)
							return;
						fs.Write(dataBuffer, 0, length);
					}
				}

				// The timer is stopped before progress is set to 100, so a late tick cannot
				// overwrite completion with the 1% "Preparing data" message.
				threadTimer.Change(-1, -1);
				bgTask.NotifyProgress(100, string.Empty);
				RemoveDicPreparing(preparingKey);
				if (!string.IsNullOrEmpty(filter) && SupportedTypes.Contains(artifactType))
				{
					NotificationHub.Notify(Credential, new HyperlinkNotification
					{
						Type = NotificationType.Success,
						Name = "DOWNLOAD_DATA_OBJECTS",
						Data = new { filedn = filter + "|=|" + key, msg = " Filtered data for " + artifactType + " " + artifactName_ + " is ready. " },
						Has = true
					});
					// Records the export with its UTC ISO timestamp. RawData parses this timestamp
					// against modified_at to decide on reuse, and DownloadData resolves the
					// notification key to the file.
					NotificationHub.ArtifactDic_CanDownload.TryAdd(filter + "|=|" + key, artifactKey + "+" + DateTime.UtcNow.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"));
				}
				else
				{
					NotificationHub.Notify(Credential, new HyperlinkNotification
					{
						Type = NotificationType.Success,
						Name = "DOWNLOAD_DATA_OBJECTS",
						Data = new { filedn = key, msg = " Data for " + artifactType + " " + artifactName_ + " is ready. " },
						Has = true
					});
					NotificationHub.ArtifactDic_CanDownload.TryAdd(key, artifactKey + "+" + DateTime.UtcNow.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"));
				}
			}


			catch (Exception ex)
			{
				if (!(ex is CustomException))
				{
					log.Error(String.Format("Write raw data file '{0}' failed when prepares download data.", filename), ex);
				}
				// Ensures the message ends with a period before it is refined and appended to the
				// notification text.
				string exMsg = ex.Message;
				if (!exMsg.EndsWith("."))
					exMsg += ".";
				exMsg = GetMoreAccurateErrorMessageForDownloadData(exMsg, artifactKeyForErrMsg);

				// The preparing key is freed so the user can retry the same export.
				RemoveDicPreparing(preparingKey);

				// Formats the type and the name for the message. "table" becomes "Table", and
				// "sales.orders" becomes "'orders'", since the database part before the first dot
				// is dropped.
				string fType = char.ToUpper(artifactType[0]) + artifactType.Substring(1);
				string fName = "'" + artifactName_.Substring(artifactName_.IndexOf(".") + 1) + "'";
				if (IsFilterDownload(artifactType, filter))
				{
					bgTask.HideMsg = true;
					// The task is hidden and cancelled so that only the error notification shows.
					// Its filedn uses the same key as a success would, so the client can match it.
					NotificationHub.CancelBackgroundTask(bgTask.ID);
					NotificationHub.Notify(Credential, new Notification.Notification
					{
						Type = NotificationType.Error,
						Name = "DOWNLOAD_DATA_OBJECTS",
						Data = new { filedn = filter + "|=|" + key, msg = " Failed to download filtered data for " + fType + " " + fName + ". " + exMsg }
					});
				}
				else
				{
					bgTask.HideMsg = true;
					NotificationHub.CancelBackgroundTask(bgTask.ID);
					NotificationHub.Notify(Credential, new Notification.Notification
					{
						Type = NotificationType.Error,
						Name = "DOWNLOAD_DATA_OBJECTS",
						Data = new { filedn = key, msg = " Failed to download data for " + fType + " " + fName + ". " + exMsg }
					});
				}

				return;
			}
			finally
			{
				threadTimer.Dispose();
			}
		}
		/// <summary>
		/// Takes a notification key, resolves the GUID after its last "+" to a CSV under
		/// RawDataPath, and deletes that file. A delete failure is logged, not thrown.
		/// </summary>
		public static void DeleteCacheFile(string key)
		{
			int tmpIndexPoint = key.LastIndexOf("+") + 1;
			string fileId = key.Substring(tmpIndexPoint);
			string filename = Path.Combine(RawDataPath, fileId + ".csv");
			if (System.IO.File.Exists(filename))
			{
				try
				{
					System.IO.File.Delete(filename);
				}
				catch (Exception ex)
				{
					log.Error("Fail to delete file " + fileId + ".csv", ex);
				}
			}
		}
		/// <summary>
		/// get more more accurate error message
		/// </summary>
		/// <param name="message">server source error meg</param>
		/// <param name="artifactKey">The artifact key</param>
		/// <returns></returns>
		protected string GetMoreAccurateErrorMessageForDownloadData(string message, string artifactKey)
		{
			string moreAccurateMessage = message;
			const string forTableStr = "' for table '";
			if (message.Contains("SELECT command denied to user '") && message.Contains(forTableStr))
			{
				// Example: the message "SELECT command denied to user 'u'@'h' for table 'orders'"
				// with the key "`sales`.`orders`" gives dbName "sales" and tableName "orders". The
				// result is "Table 'sales.orders' doesn't exist. This artifact does not exist or
				// is not shared with you."
				string dbName = artifactKey.Substring(1, artifactKey.IndexOf("`.`") - 1);// artifact key: `DB_NAME`.`TABLE_NAME`
				int startIndex = message.IndexOf(forTableStr) + forTableStr.Length;
				int endIndex = message.IndexOf("'", startIndex + 1);
				string tableName = message.Substring(startIndex, endIndex - startIndex);
				moreAccurateMessage = "Table '" + dbName + "." + tableName + "' doesn't exist. This artifact does not exist or is not shared with you.";
			}
			else if (message.Contains("Table '") && message.Contains("' doesn't exist."))
			{
				moreAccurateMessage = message + " This artifact does not exist or is not shared with you.";
			}
			else
				moreAccurateMessage = base.GetMoreAccurateErrorMessage(message);
			return moreAccurateMessage;
		}


		private void ThreadMethod(Object state)
		{
			// Once cancellation is requested, no further progress is posted.
			if (cancelToken != null && cancelToken.IsCancellationRequested)
				return;
			t++;
			// t counts timer ticks, roughly seconds. For example, t = 75 renders as "1m 15s".
			bgTask.NotifyProgress(1, "Preparing data: " + objectName + " (" + (t / 60).ToString() + "m " + (t % 60).ToString() + "s)");
		}

		private void ExtractReport(string artifactKey, string modifiedAt)
		{
			// The report archive is extracted into a directory named after the artifact key, under the application data path
			lock (thisLock)
			{
				string resource = artifactKey;
				if (Regex.IsMatch(resource, Utils.PathValidRegex))
				{
					string localPath = Path.Combine(TDMReportsPath, resource);

					bool extractFile = true;
					if (Directory.Exists(localPath))
					{
						// Compares the directory's creation time with the artifact's modified_at.
						// A directory created at or after the last modification is reused as it
						// is. DateTime.Parse throws if modifiedAt can't be parsed.
						DateTime directoryLastWriteTimeUtc = Directory.GetCreationTimeUtc(localPath);
						DateTime artifactModifiedAt = DateTime.Parse(modifiedAt);
						// Don't extract if the directory is not older than the artifact
						if (directoryLastWriteTimeUtc >= artifactModifiedAt)
						{
							extractFile = false;
						}
						else
						{
							try
							{
								Directory.Delete(localPath, true);
							}
							catch (Exception ex)
							{
								log.Error("DeleteExistingFolder failed." + localPath, ex);
							}
						}
					}
					if (extractFile)
					{
						Directory.CreateDirectory(localPath);
						ArtifactContent artifactContent = _artifactRepository.GetArtifactContent(Credential, artifactKey, string.Empty, null);
						// get the zip that has the html report

						using (ZipArchive archive = new ZipArchive(artifactContent.data, ZipArchiveMode.Read))
						{

							foreach (ZipArchiveEntry file in archive.Entries)
							{
								try
								{
									string safePath = file.FullName;

									// Entries whose names fail the path pattern are skipped. Each
									// entry has its own try block, so one failure is logged
									// without stopping the rest.
									if (Regex.IsMatch(safePath, Utils.PathValidRegex))
									{
										string targetPath = Path.Combine(localPath, safePath);
										Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
										// Entries with an empty Name are directory entries. For
										// those only the directory is created.
										if (!string.IsNullOrEmpty(file.Name))
											file.ExtractToFile(targetPath, true);
									}
								}
								catch (Exception ex)
								{
									log.Error("OverwriteExistingFiles failed.", ex);
								}
							}
						}
					}
				}

			}
		}
	}
}
