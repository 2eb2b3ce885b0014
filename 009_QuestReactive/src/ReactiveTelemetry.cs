using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Security.Cryptography;
using System.Threading;
using Quest.Reactive.Utils;
using Quest.Reactive.Extensions;
using System.Text.RegularExpressions;

namespace Quest.Reactive
{
	/// <summary>
	/// Per-product telemetry client. Events are built on the caller's thread, queued and persisted
	/// on every change, and uploaded by a separate background thread.
	/// </summary>
	public class ReactiveTelemetry
	{
		private static Log log = Log.Get();

		private static System.Collections.Hashtable reactiveTelemetryPool = new System.Collections.Hashtable();

        /// <summary>
        /// The pattern matches a single disallowed character, so IsMatch is true for any key
        /// containing one.
        /// </summary>
        private System.Text.RegularExpressions.Regex keyValidationRegex = new Regex(@"[^A-Za-z0-9._-]");

		private Guid productToken;

		private Guid sessionId;

		private Guid machineId;

		private string userHash;

		private Thread queueTransmitThread;

		/* queue */
		private System.Collections.Generic.Queue<Event> transmitQueue;

		private bool optInState;

		private Configuration configuration;

		/// <summary>
		/// Starting at construction time, the first time-triggered send cannot happen earlier than
		/// one interval after the instance is created.
		/// </summary>
		private DateTime timeSinceLastTransmit = DateTime.UtcNow;
		private Dictionary<Guid, DateTime> startTimeMap = new Dictionary<Guid, DateTime>();
		private bool queueThreadStop;

		private bool queueFlushOnThreadStop = false;

		private QueueState queueState = QueueState.Offline;

		/// <summary>
		/// Default cap of 1000 queued events. See Enqueue for the exact trimming bounds.
		/// </summary>
		private int queueSizeLimit = 1000;

		private int queueSendCountThreshold = 10;

		/// <summary>
		/// In milliseconds: 30000 ms is 30 seconds.
		/// </summary>
		private int queueSendIntervalThreshold = 30000;

		private Quest.Reactive.Utils.SystemProfile sysProfileCollector = Quest.Reactive.Utils.SystemProfile.Get();

		/// <summary>
		/// Get ReactiveTelemetry singleton based on product token.
		/// </summary>
		/// <param name="aProduct">Reactive product to get</param>
		/// <returns></returns>
		public static ReactiveTelemetry Get(Guid aProduct)
		{
			// Instances are cached per product token, so every Get for the same token returns the
			// same object, session id and queue.
			if (!reactiveTelemetryPool.ContainsKey(aProduct))
			{
				ReactiveTelemetry aReactiveTelemetry = new ReactiveTelemetry(aProduct);
				reactiveTelemetryPool.Add(aProduct, aReactiveTelemetry);
			}

			return (ReactiveTelemetry)reactiveTelemetryPool[aProduct];
		}

		/// <summary>
		/// Close ReactiveTelemetry singleton. Call this when you don't use ReactiveTelemetry.Get
		/// singleton anymore.
		/// </summary>
		/// <param name="aProduct">Reactive product to close</param>
		public void Close(Guid aProduct)
		{
			if (reactiveTelemetryPool.ContainsKey(aProduct))
			{
				// Close only removes the entry from the cache. It does not stop the transmit
				// thread, and the next Get builds a new instance with a new session id over the
				// same data file.
				reactiveTelemetryPool.Remove(aProduct);
			}
		}

		/// <summary>
		/// Constructor
		/// Load configuration and initialize memebers. Load transmit queue from disk.
		/// </summary>
		/// <param name="productToken"></param>
		private ReactiveTelemetry(Guid productToken)
		{
			// The configuration must be loaded before GetUserHash, because GetUserHash reads it.
			LoadConfiguration();

			this.productToken = productToken;
			sessionId = System.Guid.NewGuid();

			userHash = GetUserHash();
			// GetMachineId creates the id file on first use. Later calls, including the one inside
			// GetUserHash, read the same stored value.
			machineId = GetMachineId();

			transmitQueue = new System.Collections.Generic.Queue<Event>();
			// The queue is locked while loading, because Enqueue and ServiceTheQueue use the queue
			// object itself as their lock.
			lock (transmitQueue)
			{
				DeserializeTransmitQueue();
			}
		}

		/// <summary>
		/// Load user configuration from data file
		/// </summary>
		private void LoadConfiguration()
		{
			try
			{
				if (File.Exists(PathUtils.GetConfigurationFullPath()))
				{
					string configJson = System.IO.File.ReadAllText(PathUtils.GetConfigurationFullPath());
					configuration = Newtonsoft.Json.JsonConvert.DeserializeObject<Configuration>(configJson);
				}
			}
			catch (Exception e)
			{
				log.Error("Can NOT load and parse configuration file.", e);
			}

			return;
		}

		/// <summary>
		/// Get hash value of current user ID
		/// </summary>
		/// <returns></returns>
		private string GetUserHash() {

			// A test user id, when its file exists, is returned as read and trimmed. It is not
			// hashed and not combined with the machine id.
			string UserId = GetTestUserId();

			if (UserId != null)
			{
				return UserId;
			}

			UserId = "";

			try
			{
				UserId = SystemUtils.GetUserID();
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.GetUserHash(...) Get user hash from System.Security.Principal failed.", e);
			}

			// When enabled, the hashed input is "<machine guid>/<user id>". The same user on two
			// machines then yields two different hashes.
			if (configuration.IsGenUserHashWithMachineId())
			{
				UserId = GetMachineId().ToString() + "/" + UserId;
			}

			// If the system lookup fails, the hash is taken over the empty string or over the
			// machine-id prefix alone.
			return SHA1(UserId);
		}

		/// <summary>
		/// Read user id from test user id data file
		/// </summary>
		/// <returns></returns>
		private string GetTestUserId()
		{
			string filePath = PathUtils.GetTestUserIdFileFullPath();
			string testUserId = null;
 
			if (File.Exists(filePath))
			{
				try
				{
					testUserId = File.ReadAllText(filePath).Trim();
				}
				catch(Exception e)
				{
					log.Error($"{GetType().FullName}.GetTestUserId(...) Get test user id from {filePath} failed.", e);
					testUserId = null;
				}
			}
			return testUserId;
		}

		/// <summary>
		/// Get or create machine ID from data file. 
		/// If the file doesn't exist, create a new one.
		/// </summary>
		/// <returns></returns>
		private Guid GetMachineId()
		{
			// A fresh guid is the fallback. If the file exists but cannot be parsed, this run uses
			// a random id that is not written back.
			Guid guid = System.Guid.NewGuid();
			string filePath = PathUtils.GetMachineIDFileFullPath();
			if (File.Exists(filePath))
			{
				try
				{
					guid = new System.Guid(System.IO.File.ReadAllText(filePath));
				}
				catch (Exception e)
				{
					log.Error($"{GetType().FullName}.GetMachineId(...) Get machine id {filePath} failed.", e);
				}
			}
			else
			{
				/* Write new machine ID*/
				if (!Directory.Exists(PathUtils.GetDataFolderinLocalAppData()))
				{
					Directory.CreateDirectory(PathUtils.GetDataFolderinLocalAppData());
				}

				// The guid is written in its default "D" format, which the Guid constructor above
				// reads back.
				File.WriteAllText(filePath, guid.ToString());
			}

			return guid;
		}

		/// <summary>
		/// Loade event data from serialize data file
		/// Call this when the component initlalize.
		/// </summary>
		private void DeserializeTransmitQueue()
		{
			if (log.DebugEnabled)
			{
				log.Debug($"{GetType().FullName}.DeserializeTransmitQueue(...) Start.");
			}

			string serializationFolder = Path.Combine(
				PathUtils.GetSerializationDataFolder(),
				productToken.ToString());

			string serializeDataFileName = Path.Combine(
	            serializationFolder,
				PathUtils.C_SerializeDataFileName);

			// Each product token has its own folder, so instances for different products never
			// share a data file.
			if (!Directory.Exists(serializationFolder))
			{
				/* No data file to load*/
				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.DeserializeTransmitQueue(...) serialization folder \"{serializationFolder}\" hasn't been found. Skip deserialization.");
				}
				return;
			}

			try
			{
				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.DeserializeTransmitQueue(...) deserialize event from file {serializeDataFileName}");
				}

				string jsonString = System.IO.File.ReadAllText(serializeDataFileName);
				List<Event> eventList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Event>>(jsonString);
				// Loaded events are appended behind anything already queued, keeping their saved
				// order.
				foreach (Event eventJson in eventList)
				{
					transmitQueue.Enqueue(eventJson);
				}
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.DeserializeTransmitQueue(...) failed.", e);
			}
			return;
		}

		/// <summary>
		/// Serialize transmit queue and save data to local file
		/// Call this methos in object lock.
		/// </summary>
		private void SerializeTransmitQueue()
		{
			if (log.DebugEnabled)
			{
				log.Debug($"{GetType().FullName}.SerializeTransmitQueue(...) Start.");
			}

			string serializationFolder = Path.Combine(
				PathUtils.GetSerializationDataFolder(),
				productToken.ToString());

			string serializationFileName = Path.Combine(
				serializationFolder,
				PathUtils.C_SerializeDataFileName);

			try
			{
				// The queue is snapshotted with ToList, in dequeue order, so the saved file
				// reloads in the same order.
				string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(transmitQueue.ToList());
				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.SaveToFile(...) save {jsonString} to {serializationFolder}/{PathUtils.C_SerializeDataFileName}");
				}

				try
                {
					// Directory creation and the write have separate handlers, so a failed mkdir
					// is logged and the write is still attempted.
					if (!Directory.Exists(serializationFolder))
                    {
						Directory.CreateDirectory(serializationFolder);
					}
				} 
				catch (Exception e)
                {
					log.Error($"{GetType().FullName}.SaveToFile(...) create directory {serializationFolder} failed.", e);
				}

				try
                {
					File.WriteAllText(serializationFileName, jsonString);
					
				} 
				catch (Exception e)
                {
					log.Error($"{GetType().FullName}.SaveToFile(...) save to {serializationFolder}/{PathUtils.C_SerializeDataFileName} failed.", e);
                }
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.SerializeTransmitQueue(...) serialize failed.", e);
			}

			if (log.DebugEnabled)
			{
				log.Debug($"{GetType().FullName}.SerializeTransmitQueue(...) End.");
			}
		}

		/// <summary>
		/// Add one event to transmit queue
		/// </summary>
		/// <param name="eventJson"></param>
		private void Enqueue(Event eventJson)
		{
			lock (transmitQueue)
			{
				// The outer check uses > and the inner loop uses >=. Keep both together when
				// changing the limit logic, or the resulting queue size after an enqueue will
				// change.
				if (transmitQueue.Count > queueSizeLimit)
				{
					if (log.DebugEnabled)
					{
						log.Debug($"{GetType().FullName}.Enqueue(...) queue count {transmitQueue.Count} >= queue size limit {queueSizeLimit}");
					}

					// Trimming only starts once the count is above the limit, and then drops the
					// oldest events until the count is one below it. With the default limit of
					// 1000, a queue of 1001 is trimmed to 999, and the new event then brings it to
					// 1000.
					while (transmitQueue.Count >= queueSizeLimit)
					{
						// discard first
						try
						{
							Event currentEventJson = transmitQueue.Dequeue();
							if (log.DebugEnabled)
							{
								log.Debug($"{GetType().FullName}.Enqueue(...) discard event {currentEventJson.ToJson()}");
							}
						}
						catch (Exception e)
						{
							log.Error($"{GetType().FullName}.Enqueue(...) Dequeue failed.", e);
						}
					}
				}

				transmitQueue.Enqueue(eventJson);

				// The whole queue is rewritten to disk on every enqueue. The data file therefore
				// always mirrors the in-memory queue, including any events just discarded.
				SerializeTransmitQueue();
			}
		}

		/// <summary>
		/// Get up to 20 events in transmit queue, send the queue to the target service.
		/// If the request fails, put the events back into the transmit queue.
		/// </summary>
		/// <returns>False when the request failed and the events were put back</returns>
		private bool ServiceTheQueue()
		{
			string batchEventsJson;
			List<Event> batchEvents = new List<Event>();

			try
			{
				lock (transmitQueue)
				{
					// take out events from queue
					for (int i = 0; i < 20; i++)
					{
						if (transmitQueue.Count <= 0)
						{
							break;
						}

						// Events leave the queue before the upload is attempted. If the request
						// below fails, they are put back at the end of the queue and the data file.
						Event currentEventJson = transmitQueue.Dequeue();

						try
						{
							// The file is rewritten after each single dequeue, so a batch of 20
							// causes 20 writes. The disk copy never holds an event that has
							// already been taken for sending.
							SerializeTransmitQueue();
						}
						catch (Exception e)
						{
							log.Error($"{GetType().FullName}.ServiceTheQueue serialize failed.", e);
						}
						batchEvents.Add(currentEventJson);
					}
				}
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.ServiceTheQueue assemble packet failed.", e);
			}

			if (batchEvents.Count > 0)
			{
				try
				{
					batchEventsJson = Newtonsoft.Json.JsonConvert.SerializeObject(batchEvents);

					// The request is wrapped in RetryHelper with the arguments 5 and 250. The JSON
					// is built once, so every attempt sends the same body.
					RetryHelper<string> retryHelper = new RetryHelper<string>(() => PerformPUTRequest(
																				"https://api.telemetry-service.example/events",
																				productToken.ToString(),
																				batchEventsJson),
                                                                            5,
                                                                            250);
					// successfully send out
					if (retryHelper.Value.ToLower().Equals("ok"))
					{
						if (log.DebugEnabled)
						{
							log.Debug($"{GetType().FullName}.ServiceTheQueue(...) transmit successfully. Sent {batchEvents.Count} events from transmit queue.");
						}
					}
					else
					{
						log.Error($"{GetType().FullName}.ServiceTheQueue(...) transmit unsuccessfull. Response was {retryHelper.Value.ToLower()}");
					}
				}
				catch (Exception e)
				{
					log.Error($"{GetType().FullName}.ServiceTheQueue send failed.", e);
					batchEvents.ForEach(Enqueue);
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// Validates the server certificate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="sslPolicyErrors"></param>
        /// <returns></returns>
        private bool ValidateServerCertificate(
			  object sender,
			  System.Security.Cryptography.X509Certificates.X509Certificate certificate,
			  System.Security.Cryptography.X509Certificates.X509Chain chain,
			  System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
            // A certificate is accepted only when the TLS layer reported no policy errors at all.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}

		/// <summary>
		/// Perform http PUT request to restURI
		/// </summary>
		/// <param name="restURI"></param>
		/// <param name="productToken"></param>
		/// <param name="json"></param>
		/// <returns></returns>
		private string PerformPUTRequest(string restURI, string productToken, string json)
		{
			try
			{
				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.PerformPUTRequest(...) sends \"{json}\" to {restURI}.");
				}

				// ServerCertificateValidationCallback is a static property of ServicePointManager.
				// Setting it here affects every request made through ServicePointManager in the
				// process, not just this one.
				ServicePointManager.ServerCertificateValidationCallback =
					   new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);

				HttpWebRequest httpWebRequest = WebRequest.Create(restURI) as HttpWebRequest;
				httpWebRequest.UserAgent = "ReactiveTelemetry/" + "3.0.0.102";
				httpWebRequest.Method = "PUT";
				// Timeout is in milliseconds: 300000 ms is 5 minutes.
				httpWebRequest.Timeout = 300000;

				// adding product token to header
				httpWebRequest.Headers.Add("x-product-token", productToken);

				// adding json string to the request body
				var encoding = new UTF8Encoding();
				var jsonBytes = encoding.GetBytes(json);

				// ContentLength must be the UTF-8 byte count, not the string length. For example,
				// "é" is one char but two bytes.
				httpWebRequest.ContentLength = jsonBytes.Length;
				httpWebRequest.ContentType = "application/json";

				using (var stream = httpWebRequest.GetRequestStream())
				{
					stream.Write(jsonBytes, 0, jsonBytes.Length);
				}

				using (HttpWebResponse aHttpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
				{
					if (log.DebugEnabled)
					{
						log.Debug($"{GetType().FullName}.PerformPUTRequest(...) response status code is {((HttpWebResponse)aHttpWebResponse).StatusCode}.");
					}
					// The enum name of the status code is returned, e.g. "OK", which the caller
					// compares case-insensitively.
					return ((HttpWebResponse)aHttpWebResponse).StatusCode.ToString();
				}
			}
			catch (WebException e)
			{
				using (WebResponse response = e.Response)
				{
					HttpWebResponse httpResponse = response as HttpWebResponse;
					// A 400 Bad Request is turned into a return value rather than an exception.
					// Every other WebException, including one with no response, is rethrown to the
					// caller.
					if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.BadRequest)
					{
						return httpResponse.StatusCode.ToString();
					}
					throw;
				}
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.PerformPUTRequest(...) sends \"{json}\" to {restURI} failed.", e);
				throw;
			}
		}

        /// <summary>
        /// Get SHA1 hash value of input
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static string SHA1(string value)
        {
            var sha1 = new SHA1CryptoServiceProvider();
            var sha1data = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value));
            // SHA-1 gives 20 bytes, which become 40 lowercase hex characters, two per byte.
            var sb = new StringBuilder(sha1data.Length * 2);

            foreach (var b in sha1data)
            {
                sb.Append(b.ToString("x2").ToLower());
            }

            return sb.ToString();
        }

        private void TransmitQueueThreadProc()
		{
			try
			{
				while (!queueThreadStop)
				{
					if (transmitQueue.Count > 0)
					{
						// A batch is sent when either more than queueSendIntervalThreshold ms have
						// passed since the last send, or the count is above
						// queueSendCountThreshold. With the defaults, 11 queued events or 30 s of
						// waiting trigger a send.
						if ((DateTime.UtcNow - timeSinceLastTransmit).TotalMilliseconds > queueSendIntervalThreshold
							|| transmitQueue.Count > queueSendCountThreshold)
						{
							try
							{
								ServiceTheQueue();
								// The timer restarts only after ServiceTheQueue returns without
								// throwing.
								timeSinceLastTransmit = DateTime.UtcNow;
							}
							catch (Exception e)
							{
								log.Error($"{GetType().FullName}.TransmitQueueThreadProc(...) ServiceTheQueue failed.", e);
							}
						}
					}

					// The loop polls every 100 ms, so a stop request is noticed within about that
					// time plus any send in progress.
					Thread.Sleep(100);
				}

				// The flush drains the queue in batches of 20 until it is empty or a batch fails,
				// and it only runs when the stop asked for it.
				if (transmitQueue.Count > 0 && queueFlushOnThreadStop)
				{
					while (transmitQueue.Count > 0)
					{
						if (!ServiceTheQueue())
						{
							break;
						}
					}
				}
			}
			catch (Exception e)
			{
				try
				{
					log.Error($"{GetType().FullName}.TransmitQueueThreadProc failed.", e);
				}
				catch (Exception)
				{ } // eat it
			}
		}

		/// <summary>
		/// Get TimeSpan string
		/// </summary>
		/// <param name="aToken"></param>
		/// <returns></returns>
		private string GetDuration(Guid aToken)
		{
			TimeSpan aDurationTimeSpan = TimeSpan.FromMilliseconds(0);
			// An unknown token, or one already used, gives a duration of 0 ms.
			if (startTimeMap.ContainsKey(aToken))
			{
				aDurationTimeSpan = DateTime.UtcNow - startTimeMap[aToken];
				// The token is removed, so each start token yields a real duration only once.
				startTimeMap.Remove(aToken);
			}

			// The duration is total milliseconds since the start call, taken with the wall clock
			// at the moment of the exit call rather than aTimeStamp.
			return NumberFixedFormatExtensions.ToStringWithStandardFormat(aDurationTimeSpan.TotalMilliseconds);
		}
		/// <summary>
		/// Send event telemetry to ReactiveAPI
		/// </summary>
		/// <param name="aSubProduct"> Sub product token</param>
		/// <param name="aEventType">Event type</param>
		/// <param name="aEventText">Event text</param>
		/// <param name="aEventValue">Event value</param>
		/// <param name="aAdditionalValues">Additional value</param>
		[Obsolete("SendEventEvent(...) is deprecated, please use SendEventEvent(Guid aSubProduct, DateTime aTimeStamp, EventType aEventType, string aEventText, string aEventValue, Dictionary<string,string> aAdditionalValues) instead.")]
		public void SendEventEvent(Guid aSubProduct, EventType aEventType, string aEventText, string aEventValue, Dictionary<string,string> aAdditionalValues)
		{
			SendEventEvent(aSubProduct, DateTime.UtcNow, aEventType, aEventText, aEventValue, aAdditionalValues);
		}

		/// <summary>
		/// Send event telemetry to ReactiveAPI
		/// </summary>
		/// <param name="aSubProduct"> Sub product token</param>
		/// <param name="aTimeStamp"> Event timestamp</param>
		/// <param name="aEventType">Event type</param>
		/// <param name="aEventText">Event text</param>
		/// <param name="aEventValue">Event value</param>
		/// <param name="aAdditionalValues">Additional value</param>
		public void SendEventEvent(Guid aSubProduct, DateTime aTimeStamp, EventType aEventType, string aEventText, string aEventValue, Dictionary<string, string> aAdditionalValues)
		{
			if (log.DebugEnabled)
			{
				log.Debug($"{GetType().FullName}.SendEventEvent(...) Start.");
			}

			// Only DateTimeKind.Utc is accepted; Local and Unspecified both throw. The "o" format
			// below then always ends in "Z".
			if (aTimeStamp.Kind != DateTimeKind.Utc)
			{
				log.Error($"Time stamp format is not UTC.");
				throw new ArgumentException("aTimeStamp must be UTC");
			}

			// Validation runs before the opt-in check, so invalid input throws even when telemetry
			// is off.
			foreach (string key in aAdditionalValues.Keys)
			{
				// The regex matches any character outside A-Z, a-z, 0-9, '.', '_' and '-'. For
				// example, "my key" fails on the space and "ab.c-1_x" passes.
				if (keyValidationRegex.IsMatch(key))
				{
					throw new ArgumentException($"'{key}' in aAdditionalValues has invalid characters. Valid characters are A-Za-z0-9._-");
				}
			}

            // A development sub-product token, when present, replaces the caller's sub-product for
            // every event.
            Guid guidSubToken = DevelopmentEnvironment.Instance.HasDevSubProductToken ?
                                DevelopmentEnvironment.Instance.DevSubProductToken :
                                aSubProduct;

            // When the user has not opted in, the event is dropped silently after validation and
            // nothing is queued or saved.
            if (optInState)
			{
				Event eventJson = new Event()
				{
					SubProductToken = guidSubToken,
					SessionId = sessionId,
					UserHash = userHash,
					MachineId = machineId,
					EventType = aEventType,
					Time = aTimeStamp.ToString("o"),
					Text = aEventText,
					Value = aEventValue,
					AddValues = aAdditionalValues
				};

				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.SendEventEvent(...) {eventJson.ToJson()}");
				}
				try
				{
					// Enqueue failures are only logged, so callers never see an exception from
					// queuing.
					Enqueue(eventJson);
				}
				catch (Exception e)
				{
					log.Error($"{GetType().FullName}.SendEventEvent(...) enqueue event {eventJson.ToJson()} failed.", e);
				}
			}
		}

		/// <summary>
		/// Send AppStart event, please use SendEventEvent(Guid aSubProduct, DateTime aTimeStamp, string version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aEventText"></param>
		/// <param name="aAdditionalValues"></param>
		[Obsolete("AppStartEvent(...) is deprecated, please use AppStartEvent(Guid aSubProduct, DateTime aTimeStamp, string version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues) instead.")]
		public void AppStartEvent(Guid aSubProduct, string aEventText, Dictionary<string, string> aAdditionalValues)
		{
			AppStartEvent(aSubProduct, DateTime.UtcNow, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send a feature start telemetry.
		/// Store start time according to the token.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		/// <returns>Start token</returns>
		public Guid AppStartEvent(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			// The caller's dictionary is copied so the reserved keys added below never change the
			// caller's object.
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
			entry => (string)entry.Value.Clone());

			// Reserved keys are assigned by indexer, so they overwrite any caller entry with the
			// same name.
			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			Guid aToken = System.Guid.NewGuid();
			// The start time uses the local clock at call time, independent of aTimeStamp.
			// GetDuration measures from here.
			startTimeMap[aToken] = DateTime.UtcNow;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.AppStart, "", "", aDictInput);
			return aToken;
		}

		/// <summary>
		/// Send AppStop event, please use SendEventEvent(Guid aSubProduct, DateTime aTimeStamp, string version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aEventText"></param>
		/// <param name="aAdditionalValues"></param>
		[Obsolete("AppStopEvent(...) is deprecated, please use AppStartEvent(Guid aSubProduct, Guid aToken, DateTime aTimeStamp, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void AppStopEvent(Guid aSubProduct, string aEventText, Dictionary<string, string> aAdditionalValues)
		{
			AppStopEvent(aSubProduct, DateTime.UtcNow, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send a app stop telemetry with spent time.
		/// Get start time according to the token, then calculate spent time.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aToken">Feature start token</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void AppStopEvent(Guid aSubProduct, Guid aToken, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			// The duration is added before calling the overload without a token. That overload
			// copies the dictionary again and adds the version and tier.
			aDictInput["Duration"] = GetDuration(aToken);
			AppStopEvent(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
		}

		/// <summary>
		/// Send a app stop telemetry.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void AppStopEvent(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.AppStop, "", "", aDictInput);
		}

		/// <summary>
			/// Send a feature start telemetry, please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
			/// </summary>
			/// <param name="aSubProduct"></param>
			/// <param name="aFeatureIdentifier"></param>
			/// <param name="aAdditionalValues"></param>
			/// <returns></returns>
		[Obsolete("FeatureEnterEvent(...) is deprecated, please use FeatureEnterEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureIdentifier, String version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public Guid FeatureEnterEvent(Guid aSubProduct, string aFeatureIdentifier, Dictionary<string, string> aAdditionalValues)
		{
			return FeatureEnterEvent(aSubProduct, DateTime.UtcNow, aFeatureIdentifier, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send a feature start telemetry.
		/// Store start time according to the token.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		/// <returns>Start token</returns>
        public Guid FeatureEnterEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureIdentifier, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
        {
            return FeatureEnterEvent(aSubProduct, aTimeStamp, string.Empty, aFeatureIdentifier, aVersion, aTier, aAdditionalValues);
        }

		/// <summary>
		/// Send a feature start telemetry.
		/// Store start time according to the token.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		/// <returns>Start token</returns>
		public Guid FeatureEnterEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureCategory, string aFeatureIdentifier, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
        {
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
			entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;
            aDictInput["Category"] = aFeatureCategory;

            Guid aToken = System.Guid.NewGuid();
			// Each call makes a new token, so nested or overlapping enters of the same feature are
			// timed separately.
			startTimeMap[aToken] = DateTime.UtcNow;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.Feature, aFeatureIdentifier, FeatureEventType.Enter.ToString(), aDictInput);
			return aToken;
		}

		/// <summary>
		/// Send a feature exit telemetry with spent time, please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aToken"></param>
		/// <param name="aFeatureIdentifier"></param>
		/// <param name="aAdditionalValues"></param>
		[Obsolete("FeatureExitEvent(...) is deprecated, please use FeatureExitEvent(Guid aSubProduct, Guid aToken, DateTime aTimeStamp, string aFeatureIdentifier, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void FeatureExitEvent(Guid aSubProduct, Guid aToken, string aFeatureIdentifier, Dictionary<string, string> aAdditionalValues)
		{
			FeatureExitEvent(aSubProduct, aToken, DateTime.UtcNow, aFeatureIdentifier, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send a feature exit telemetry with spent time.
		/// Get start time according to the token, then calculate spent time.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aToken">Feature start token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureExitEvent(Guid aSubProduct, Guid aToken, DateTime aTimeStamp, string aFeatureIdentifier, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
            FeatureExitEvent(aSubProduct, aToken, aTimeStamp, string.Empty, aFeatureIdentifier, aVersion, aTier, aAdditionalValues);
        }

		/// <summary>
		/// Send a feature exit telemetry with spent time.
		/// Get start time according to the token, then calculate spent time.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aToken">Feature start token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureExitEvent(Guid aSubProduct, Guid aToken, DateTime aTimeStamp, string aFeatureCategory, string aFeatureIdentifier, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
        {
            Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			// Duration is computed and the token consumed even when the user has opted out and the
			// event is dropped.
			aDictInput["Duration"] = GetDuration(aToken);
			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;
            aDictInput["Category"] = aFeatureCategory;

            SendEventEvent(aSubProduct, aTimeStamp, EventType.Feature, aFeatureIdentifier, FeatureEventType.Exit.ToString(), aDictInput);
		}

		/// <summary>
		/// Send a feature change telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aFeatureChangedFromValue">Feature change from value</param>
		/// <param name="aFeatureChangedToValue">Feature change to value</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureChangeEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureIdentifier, string aFeatureChangedFromValue, string aFeatureChangedToValue, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
            FeatureChangeEvent(aSubProduct, aTimeStamp, string.Empty, aFeatureIdentifier, aFeatureChangedFromValue, aFeatureChangedToValue, aVersion, aTier, aAdditionalValues);
        }

		/// <summary>
		/// Send a feature change telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aFeatureChangedFromValue">Feature change from value</param>
		/// <param name="aFeatureChangedToValue">Feature change to value</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureChangeEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureCategory, string aFeatureIdentifier, string aFeatureChangedFromValue, string aFeatureChangedToValue, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
            Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["FeatureOldItemValue"] = aFeatureChangedFromValue;
			aDictInput["FeatureNewItemValue"] = aFeatureChangedToValue;
			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;
            aDictInput["Category"] = aFeatureCategory;

            SendEventEvent(aSubProduct, aTimeStamp, EventType.Feature, aFeatureIdentifier, FeatureEventType.Changed.ToString(), aDictInput);
		}

		/// <summary>
		/// Send a feature clickstream telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aClickStreamDataItem">Clickstream data</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureClickStreamEvent(Guid aSubProduct, DateTime aTimeStamp, string aClickStreamDataItem, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
            FeatureClickStreamEvent(aSubProduct, aTimeStamp, string.Empty, aClickStreamDataItem, aVersion, aTier, aAdditionalValues);
        }

		/// <summary>
		/// Send a feature clickstream telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aClickStreamDataItem">Clickstream data</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureClickStreamEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureCategory, string aClickStreamDataItem, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());


			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;
            aDictInput["Category"] = aFeatureCategory;

            SendEventEvent(aSubProduct, aTimeStamp, EventType.Feature, aClickStreamDataItem, FeatureEventType.ClickStream.ToString(), aDictInput);
		}

		/// <summary>
		/// Send a feature custom telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureCustomValue">Custom feature data</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureCustomEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureCustomValue, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.Feature, aFeatureCustomValue, FeatureEventType.Custom.ToString(), aDictInput);
		}

		/// <summary>
		/// Send a feature event telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aFeatureSubType">Feature subtypes: Enter/Exit/Change/ClickStream/Custom</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		[Obsolete("FeatureEvent(...) is deprecated, please use FeatureEvent(Guid aSubProduct, string aFeatureIdentifier, FeatureEventType aFeatureSubType, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void FeatureEvent(Guid aSubProduct, string aFeatureIdentifier, FeatureEventType aFeatureSubType, Dictionary<string, string> aAdditionalValues)
		{
			FeatureEvent(aSubProduct, DateTime.UtcNow, aFeatureIdentifier, aFeatureSubType, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send a feature event telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aFeatureSubType">Feature subtypes: Enter/Exit/Change/ClickStream/Custom</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureIdentifier, FeatureEventType aFeatureSubType, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
        {
            FeatureEvent(aSubProduct, aTimeStamp, string.Empty, aFeatureIdentifier, aFeatureSubType, aVersion, aTier, aAdditionalValues);
        }

		/// <summary>
		/// Send a feature event telemetry
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aFeatureIdentifier">Feature name</param>
		/// <param name="aFeatureSubType">Feature subtypes: Enter/Exit/Change/ClickStream/Custom</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void FeatureEvent(Guid aSubProduct, DateTime aTimeStamp, string aFeatureCategory, string aFeatureIdentifier, FeatureEventType aFeatureSubType, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
        {
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
			entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;
            aDictInput["Category"] = aFeatureCategory;

            SendEventEvent(aSubProduct, aTimeStamp, EventType.Feature, aFeatureIdentifier, aFeatureSubType.ToString(), aDictInput);
		}

		/// <summary>
		/// Send a configuration event telemetry to the target service
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aConfigIdentifier">Setting name</param>
		/// <param name="aConfigValue">Setting value</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void ConfigEvent(Guid aSubProduct, DateTime aTimeStamp, string aConfigIdentifier, string aConfigValue, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.Config, aConfigIdentifier, aConfigValue, aDictInput);
		}

		/// <summary>
		/// Send system profile event to the target service
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		[Obsolete("SystemProfileEvent(...) is deprecated, please use SystemProfileEvent(Guid aSubProduct, DateTime aTimeStamp, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void SystemProfileEvent(Guid aSubProduct, Dictionary<string, string> aAdditionalValues)
		{
			SystemProfileEvent(aSubProduct, DateTime.UtcNow, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send system profile event to the target service
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void SystemProfileEvent(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
			entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			// Each collector sends its own SystemProfile event. A failure in one is caught inside
			// it and does not stop the others.
			CollectProcessorProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectOSProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectDotNetProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectLogicalDiskProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectMemoryProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectNetworkAdapterProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectDisplayProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectVideoProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectTerminalServiceProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectSoundProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
			CollectLocaleProfile(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
		}

		private void CollectProcessorProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
        {
            try
            {
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				// Union keeps distinct key/value pairs. If a profile key equals a caller key with
				// a different value, ToDictionary throws on the duplicate key, and this profile
				// event is then skipped and logged.
				aDictInput = aDictInput.Union(sysProfileCollector.GetProcessorProfile()).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "Processors", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectProcessorProfile(...) failed.", e);
			}
		}

		private void CollectOSProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			try
			{
				// When there is no collector, only the OS description and architecture are sent.
				if (sysProfileCollector != null)
                {
					Dictionary<string, string> aDictOSProfile = sysProfileCollector.GetOSProfile();

					aDictInput = aDictInput.Union(aDictOSProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());
				}
                else
                {
					aDictInput["OS.VersionCaption"] = System.Runtime.InteropServices.RuntimeInformation.OSDescription.ToString();
					aDictInput["OS.Architecture"] = System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString();
                }

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "OS", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectOSProfile(...) failed.", e);
			}
		}

		private void CollectDotNetProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());
				aDictInput = aDictInput.Union(sysProfileCollector.GetDotNetProfile()).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "DotNet.Version", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectDotNetProfile(...) failed.", e);
			}
		}

		private void CollectLogicalDiskProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictDiskProfile = sysProfileCollector.GetDiskProfile();

				aDictInput = aDictInput.Union(aDictDiskProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "LogicalDisks", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectLogicalDiskProfile(...) failed.", e);
			}
		}

		private void CollectMemoryProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				aDictInput = aDictInput.Union(sysProfileCollector.GetMemoryProfile()).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "PhysicalMemory", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectMemoryProfile(...) failed.", e);
			}
		}

		private void CollectDisplayProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
            {
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictDisplayProfile = sysProfileCollector.GetDisplayProfile();

				aDictInput = aDictInput.Union(aDictDisplayProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "Displays", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectDisplayProfile(...) failed.", e);
			}
		}

		private void CollectNetworkAdapterProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictNetworkAdapterProfile = sysProfileCollector.GetNetworkAdapterProfile();

				aDictInput = aDictInput.Union(aDictNetworkAdapterProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "NetworkAdapters", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectNetworkAdapterProfile(...) failed.", e);
			}
		}

		private void CollectVideoProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictVideoProfile = sysProfileCollector.GetVideoProfile();

				aDictInput = aDictInput.Union(aDictVideoProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "Video", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectVideoProfile(...) failed.", e);
			}
		}

		private void CollectSoundProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictSoundProfile = sysProfileCollector.GetSoundProfile();

				aDictInput = aDictInput.Union(aDictSoundProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "Sound", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectSoundProfile(...) failed.", e);
			}
		}

		private void CollectTerminalServiceProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
            {
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictTSProfile = sysProfileCollector.GetTerminalServiceProfile();

				aDictInput = aDictInput.Union(aDictTSProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "TerminalServices", "", aDictInput);
			}
			catch
            {

            }
		}

		private void CollectLocaleProfile(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			try
			{
				Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
					entry => (string)entry.Value.Clone());

				Dictionary<string, string> aDictLocaleProfile = sysProfileCollector.GetLocaleProfile();

				aDictInput = aDictInput.Union(aDictLocaleProfile).ToDictionary(entry => entry.Key, entry => (string)entry.Value.Clone());

				SendEventEvent(aSubProduct, aTimeStamp, EventType.SystemProfile, "Locale", "", aDictInput);
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.CollectLocaleProfile(...) failed.", e);
			}
		}

		/// <summary>
		///  Send target system profile event to the target service
		/// </summary>
		public void TargetSystemProfileEvent(Guid aSubProduct, DateTime aTimeStamp, string aTargetSystemTypeName, string aTargetSystemName, string aTargetSystemVersion, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;
			aDictInput["TargetSystemTypeName"] = aTargetSystemTypeName;
			aDictInput["TargetSystemName"] = aTargetSystemName;
			aDictInput["TargetSystemVersion"] = aTargetSystemVersion;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.TargetSystemProfile, "", "", aDictInput);
		}

		/// <summary>
		///  Send license event to the target service, please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aTimeStamp"></param>
		/// <param name="aAdditionalValues"></param>
		[Obsolete("LicenseEvent(...) is deprecated, please use LicenseEvent(Guid aSubProduct, DateTime aTimeStamp, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void LicenseEvent(Guid aSubProduct, DateTime aTimeStamp, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.License, "", "", aDictInput);
		}

		/// <summary>
		/// Send QuestKeyLicenseProperties license event to the target service,
		/// please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aTimeStamp"></param>
		/// <param name="aLicenseProperties"></param>
		/// <param name="aAdditionalValues"></param>
		[Obsolete("LicenseQuestKeyEvent(...) is deprecated, please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues) instead.")]
		public void LicenseQuestKeyEvent(Guid aSubProduct, DateTime aTimeStamp, QuestKeyLicenseProperties aLicenseProperties, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			// Expiry uses the round-trip "o" format so the service gets an unambiguous timestamp.
			// The other flags use their default ToString.
			aDictInput["QuestKeyVersion"] = aLicenseProperties.Version;
			aDictInput["QuestKeyExpiry"] = aLicenseProperties.Expiry.ToString("o");
			aDictInput["QuestKeyDatedTrial"] = aLicenseProperties.DatedTrial.ToString();
			aDictInput["QuestKeyTrialLimitOverride"] = aLicenseProperties.TrialLimitOverride.ToString();
			aDictInput["QuestKeySysDateTrial"] = aLicenseProperties.SysDateTrial.ToString();
			aDictInput["QuestKeyTerm"] = aLicenseProperties.Term.ToString();
			aDictInput["QuestKeyEnterprise"] = aLicenseProperties.Enterprise.ToString();
			aDictInput["QuestKeyTrialLimit"] = aLicenseProperties.TrialLimit.ToString();
			aDictInput["QuestKeyFreeware"] = aLicenseProperties.Freeware.ToString();
			aDictInput["QuestKeySite"] = aLicenseProperties.Site.ToString();
			aDictInput["QuestKeyTrialLength"] = aLicenseProperties.SysDateTrialLength.ToString();
			aDictInput["QuestKeyMagnitude"] = aLicenseProperties.Magnitude.ToString();
			aDictInput["QuestKeyUOM"] = aLicenseProperties.UOM;

			LicenseEvent(aSubProduct, aTimeStamp, aVersion, aTier, aDictInput);
		}

		/// <summary>
		/// Send Performance telemetry, please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// You should call ActivateTransmitQueue function to activate a thread to send these queued events to Spotlight Essential server.
		/// </summary>
		[Obsolete("PerformanceEvent(...) is deprecated, please use PerformanceEvent(Guid aSubProduct, DateTime aTimeStamp, string[] aCounterNames, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void PerformanceEvent(Guid aSubProduct, string[] aCounterNames, Dictionary<string, string> aAdditionalValues)
		{
			PerformanceEvent(aSubProduct, DateTime.UtcNow, aCounterNames, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send Performance telemetry.
		/// You should call ActivateTransmitQueue function to activate a thread to send these queued events to Spotlight Essential server.
		/// </summary>
		public void PerformanceEvent(Guid aSubProduct, DateTime aTimeStamp, string[] aCounterNames, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			try
			{
				// One Performance event is sent per counter name, all sharing the same additional
				// values. An exception stops the remaining counters.
				foreach (string name in aCounterNames)
				{
					string val = sysProfileCollector.GetPerformanceCounterValue(name);

					SendEventEvent(aSubProduct, aTimeStamp, EventType.Performance, name, val, aDictInput);
				}

			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.PerformanceEvent(...) PerformanceEvent failed.", e);
			}
		}

		/// <summary>
		/// Send exception telemetry, please use SendEventEvent(Guid aSubProduct,  DateTime aTimeStamp, string  version, string tier, string aEventText, Dictionary<string,string> aAdditionalValues)
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aExceptionMessage"></param>
		/// <param name="aExceptionDescription"></param>
		/// <param name="aAdditionalValues"></param>
		[Obsolete("ExceptionEvent(...) is deprecated, please use ExceptionEvent(Guid aSubProduct, DateTime aTimeStamp,  string aExceptionMessage, string aExceptionDescription, string version, string tier, Dictionary<string,string> aAdditionalValues) instead.")]
		public void ExceptionEvent(Guid aSubProduct, string aExceptionMessage, string aExceptionDescription, Dictionary<string, string> aAdditionalValues)
		{
			ExceptionEvent(aSubProduct, DateTime.UtcNow, aExceptionMessage, aExceptionDescription, "", "", aAdditionalValues);
		}

		/// <summary>
		/// Send exception telemetry.
		/// </summary>
		/// <param name="aSubProduct">Sub product token</param>
		/// <param name="aTimeStamp">Event timestamp</param>
		/// <param name="aExceptionMessage">Exception Message</param>
		/// <param name="aExceptionDescription">Exception description</param>
		/// <param name="aVersion">Client version</param>
		/// <param name="aTier">Client tier</param>
		/// <param name="aAdditionalValues">Additional values, e.g. license information</param>
		public void ExceptionEvent(Guid aSubProduct, DateTime aTimeStamp, string aExceptionMessage, string aExceptionDescription, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ExceptionMessage"] = aExceptionMessage;
			aDictInput["ExceptionDescription"] = aExceptionDescription;
			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.Exception, "GenericException", "", aDictInput);
		}

		/// <summary>
		/// DotNetExceptionEvent
		/// </summary>
		/// <param name="aSubProduct"></param>
		/// <param name="aTimeStamp"></param>
		/// <param name="aException"></param>
		/// <param name="aVersion"></param>
		/// <param name="aTier"></param>
		/// <param name="aAdditionalValues"></param>
		public void DotNetExceptionEvent(Guid aSubProduct, DateTime aTimeStamp, Exception aException, string aVersion, string aTier, Dictionary<string, string> aAdditionalValues)
		{
			Dictionary<string, string> aDictInput = aAdditionalValues.ToDictionary(entry => entry.Key,
				entry => (string)entry.Value.Clone());

			aDictInput["ExceptionMessage"] = aException.Message;
			// TargetSite can be null, for example for an exception that was never thrown, so it is
			// read with ?. and the entry may be null.
			aDictInput["ExceptionTargetSite"] = aException.TargetSite?.ToString();
			aDictInput["ExceptionStackTrace"] = aException.StackTrace;
			aDictInput["ClientVersion"] = aVersion;
			aDictInput["Tier"] = aTier;

			SendEventEvent(aSubProduct, aTimeStamp, EventType.Exception, "DotNetException", "", aDictInput);
		}

		/// <summary>
		/// Set Opt In state
		/// </summary>
		/// <param name="desiredState"></param>
		public void SetOptInState(bool desiredState)
		{
			if (log.DebugEnabled)
			{
				log.Debug($"{GetType().FullName}.SetOptInState(...) current optInState: {optInState} desired optInState: {desiredState}");
			}
			if (optInState != desiredState)
			{
				if (desiredState)
				{
					// Turning opt-in on does not start the transmit thread; ActivateTransmitQueue
					// must be called for that.
					optInState = desiredState;
				}
				else
				{
					// The transmit thread is stopped without flushing before the flag turns off.
					// Queued events stay in memory and in the data file.
					if (queueState == QueueState.Online)
					{
						DeactivateTransmitQueue(false);
					}
					optInState = desiredState;
				}
			}
		}

		/// <summary>
		/// Get ReactiveTelemetry current optin status.
		/// </summary>
		/// <returns>True- enabled for telemetry, False - disabled for telemetry</returns>
		public bool GetOptInState()
		{
			return optInState;
		}

		/// <summary>
		/// Enable ReactiveTelemetry.SendEventEvent feature.
		/// It will try to deserialized data file and then load all events to transmit queue.
		/// </summary>
		public void ActivateTransmitQueue()
		{
			try
			{
				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.ActivateTransmitQueue(...)");
				}

				// Activation only acts from Offline, so repeated calls never start a second
				// thread.
				if (queueState == QueueState.Offline)
				{
					// Both stop flags are reset before the new thread starts, so it does not exit
					// at once after an earlier deactivation.
					queueFlushOnThreadStop = false;
					queueThreadStop = false;
					queueTransmitThread = new Thread(TransmitQueueThreadProc);
					// The thread name carries the product token, so threads of different products
					// can be told apart.
					queueTransmitThread.Name = "com.quest.reactive.transmit." + productToken.ToString();
					// A background thread does not keep the process alive on exit, so an unflushed
					// queue is left on disk.
					queueTransmitThread.IsBackground = true;
					queueTransmitThread.Start();
					queueState = QueueState.Online;
				}
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.ActivateTransmitQueue(...)  failed.", e);
			}
		}

		/// <summary>
		///  Disable ReactiveTelemetry.SendEventEvent feature.
		/// After this call, events will no longer be serialize to data file.
		/// </summary>
		/// <param name="waitForFlush"></param>
		public void DeactivateTransmitQueue(bool waitForFlush)
		{
            // The default wait for the thread to finish is 5 seconds.
            DeactivateTransmitQueue(waitForFlush, TimeSpan.FromSeconds(5));
		}

		/// <summary>
		///  Disable ReactiveTelemetry.SendEventEvent feature.
		/// After this call, events will no longer be serialize to data file.
		/// </summary>
		/// <param name="waitForFlush"></param>
		public void DeactivateTransmitQueue(bool waitForFlush, TimeSpan timeOut)
		{
			try
			{
				if (log.DebugEnabled)
				{
					log.Debug($"{GetType().FullName}.DeactivateTransmitQueue(...)");
				}

				if (queueState == QueueState.Online)
				{
					// The flush flag must be set before the stop flag, because the thread reads it
					// right after leaving its loop.
					queueFlushOnThreadStop = waitForFlush;
					queueThreadStop = true;
					// Join waits at most timeOut. The state becomes Offline even if the thread is
					// still flushing when the wait ends.
					queueTransmitThread.Join(timeOut);
					queueTransmitThread = null;
					queueState = QueueState.Offline;
				}
			}
			catch (Exception e)
			{
				log.Error($"{GetType().FullName}.DeactivateTransmitQueue(...)  failed.", e);
			}
		}

		/// <summary>
		/// Set queue state, please use DeactivateTransmitQueue or ActivateTransmitQueue
		/// </summary>
		/// <param name="desiredQueueState"></param>
		[Obsolete("SetQueueState(...) is deprecated, please use DeactivateTransmitQueue or ActivateTransmitQueue instead.")]
		public void SetQueueState(QueueState desiredQueueState)
		{
			if (log.DebugEnabled)
			{
				log.Debug($"{GetType().FullName}.SetQueueState(...) current queueState: {queueState} desired queueState: {desiredQueueState}");
			}
			if (desiredQueueState == QueueState.Offline)
				DeactivateTransmitQueue(false);
			else
				ActivateTransmitQueue();
		}

		/// <summary>
		/// Get queue state
		/// </summary>
		/// <returns>enum QueueState</returns>
		public QueueState GetQueueState()
		{
			return queueState;
		}

		/// <summary>
		/// Get current queue count
		/// </summary>
		/// <returns></returns>
		public int GetQueueCount()
		{
			// The count is read without taking the queue lock.
			return transmitQueue.Count;
		}

		/// <summary>
		/// Set QueueSizeLimit which prevent the transmit queue grow too big.
		/// </summary>
		/// <param name="queueSize">What's the queue size limit</param>
		public void SetQueueSizeLimit(int queueSize)
		{
			// The limit must be at least 1. The trimming in Enqueue relies on a positive limit.
			if (queueSize < 1)
			{
				throw new System.InvalidOperationException("1 is the lower limit for queue size limit");
			}
			queueSizeLimit = queueSize;
		}

		/// <summary>
		/// Get QueueSizeLimit which prevent the transmit queue grow too big.
		/// </summary>
		/// <returns></returns>
		public int GetQueueSizeLimit()
		{
			return queueSizeLimit;
		}

		/// <summary>
		/// Set QueueSendIntervalThreshold, which firigger thread to send the queued events.
		/// </summary>
		/// <param name="queueInterval"></param>
		public void SetQueueSendIntervalThreshold(int queueInterval)
		{
			// The interval is in milliseconds, with 5000 ms as the minimum.
			if (queueInterval < 5000)
			{
				throw new System.InvalidOperationException("5000ms is the lower limit for queue send interval threshold");
			}
			queueSendIntervalThreshold = queueInterval;
		}

		/// <summary>
		/// Get QueueSendIntervalThreshold, which firigger thread to send the queued events.
		/// </summary>
		/// <returns></returns>
		public int GetQueueSendIntervalThreshold()
		{
			return queueSendIntervalThreshold;
		}

		/// <summary>
		/// Set QueueSendCountThreshold, queue count that firgger thread to send the queued events.
		/// </summary>
		/// <param name="queueCount"></param>
		public void SetQueueSendCountThreshold(int queueCount)
		{
			// The count threshold must be at least 1. The thread sends once the queue holds more
			// than this many events.
			if (queueCount < 1)
			{
				throw new System.InvalidOperationException("1 is the lower limit for queue send count threshold");
			}
			queueSendCountThreshold = queueCount;
		}

		/// <summary>
		/// Get QueueSendCountThreshold, queue count that firgger thread to send the queued events.
		/// </summary>
		/// <returns></returns>
		public int GetQueueSendCountThreshold()
		{
			return queueSendCountThreshold;
		}
	}
}
