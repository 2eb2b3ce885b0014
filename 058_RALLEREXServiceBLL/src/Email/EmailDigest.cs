/*
 * Collects the content of one recipient's digest email and exposes it through DataContract members
 * for serialization. The constructor picks a mode: health-check mode creates the four anomaly
 * lists, and any other interval creates the daily lists (errors, shares, updates, deletions, most
 * popular, published). In daily mode, AddNotification parses each event's JSON into the lists and
 * lets matching share and unshare events cancel out, while AddServerActivites fills the access
 * totals, most-popular and published lists from the data-access layer. PopulateIsDeletedProperty,
 * FilterHiddenObject and PopulateEmailSubject then post-process the lists. Recipient must be set
 * before AddServerActivites, and ObjectTypeList must be filled before filtering or building the
 * subject.
 */
using MR = System.Reflection.MethodBase;
using log4net;
using RALLEREXService.Common;
using RALLEREXService.Common.Config;
using RALLEREXService.Common.Encryption;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.FileStorage;
using RALLEREXService.Common.ThrowHelpers;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Cubes;
using RALLEREXService.Entity.Email;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Security;
using RALLEREXService.Entity.User;
using RALLEREXService.Entity.Websocket;
using RALLEREXService.IBLL;
using RALLEREXService.IBLL.Utility;
using RALLEREXService.IDAL;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;


namespace RALLEREXService.BLL.Email
{
	using System.Runtime.Serialization;
	[DataContract]
	public class EmailDigest
	{
		#region member variables
		/// <summary>
		/// Comma-separated, single-quoted list of the object types seen so far, built by
		/// AddObjectType, for example "'VIEW','SCRIPT'". It has no DataMember attribute, so it is
		/// not serialized.
		/// </summary>
		public string objectTypeString = null;
		/// <summary>
		/// First, middle and last parts of the subject line, joined with spaces by
		/// PopulateEmailSubject.
		/// </summary>
		private string firstSubjectString = null;
		private string midSubjectString = null;
		private string lastSubjectString = null;
		private UserEntity _recipient = null;
		/// <summary>
		/// Unsubscribe token, regenerated each time Recipient is assigned.
		/// </summary>
		private string _token = null;

		#endregion
		#region public data members
		/// <summary>
		/// Error Alert list
		/// </summary>
		[DataMember(Name = "error_list")]
		public List<DailyDigestError> ErrorList
		{
			get;
			set;
		}

		/// <summary>
		/// Shared Status Change list
		/// </summary>
		[DataMember(Name = "shared_list")]
		public List<DailyDigestSharedObject> SharedList
		{
			get;
			set;
		}

		/// <summary>
		/// Updated Status Change list
		/// </summary>
		[DataMember(Name = "updated_list")]
		public List<DailyDigestUpdatedObject> UpdatedList
		{
			get;
			set;
		}

		/// <summary>
		/// Deleted Status Change list
		/// </summary>
		[DataMember(Name = "deleted_list")]
		public List<DailyDigestDeletedObject> DeletedList
		{
			get;
			set;
		}

		/// <summary>
		/// Most Popular Objects list
		/// </summary>
		[DataMember(Name = "most_popular_list")]
		public List<DailyDigestMostPopularObject> MostPopularList
		{
			get;
			set;
		}

		/// <summary>
		/// Published Objects list
		/// </summary>
		[DataMember(Name = "published_list")]
		public List<DailyDigestPublishedObject> PublishedList
		{
			get;
			set;
		}

		[DataMember(Name = "rallerex_host")]
		public string RallerexHost
		{
			get;
			set;
		}

		#region Recipient
		/// <summary>
		/// Recipient
		/// </summary>
		[DataMember(Name = "recipient")]
		public UserEntity Recipient
		{
			get
			{
				return _recipient;
			}

			set
			{
				// _recipient must be assigned before GenerateToken runs, because GenerateToken
				// reads this.Recipient.UserName. For the same reason the value must not be null.
				_recipient = value;
				_token = GenerateToken();
			}
		}
		#endregion

		[DataMember(Name = "appserver_port")]
		public int AppServerPort
		{
			get;
			set;
		}

		[DataMember(Name = "hubproxy_port")]
		public int HubProxyPort
		{
			get;
			set;
		}

		[DataMember(Name = "webserver_port")]
		public int WebServerPort
		{
			get;
			set;
		}

		/// <summary>
		/// Total Downloads And Queries
		/// </summary>
		[DataMember(Name = "downloads_and_queries")]
		public long DownloadsAndQueries
		{
			get;
			set;
		}

		[DataMember(Name = "token")]
		public string Token
		{
			get
			{
				return _token;
			}

		}

		/// <summary>
		/// IsSectionUnsubscribe looks keys up in upper case, so keys must be stored in upper case
		/// to be found.
		/// </summary>
		[DataMember(Name = "unsubscribeSections")]
		public Dictionary<string, bool> UnsubscribeSections
		{
			get;
			set;
		}

		/// <summary>
		/// ExpandProperties.DaysPreviousNow == 0 makes PopulateEmailSubject build an error-alert
		/// subject instead of the titled, dated subject.
		/// </summary>
		[DataMember(Name = "expand_properties")]
		public DigestExpandProperties ExpandProperties
		{
			get;
			set;
		}

		[DataMember(Name = "email_subject")]
		public string EmailSubject
		{
			get;
			set;
		}

		[DataMember(Name = "email_type")]
		public string EmailType
		{
			get;
			set;
		}

		/// <summary>
		/// Not serialized. It supplies singular type names to GetObjectTypeSingularName and the
		/// allowed types to FilterHiddenObject. InitBase leaves it empty, so callers must fill it.
		/// </summary>
		public List<ObjectType> ObjectTypeList { get; set; }

		#endregion

		#region protected properties
		/// <summary>
		/// Each of these accessors returns the matching static instance from IDAL.DataAccess at
		/// every call. Nothing is cached.
		/// </summary>
		protected IDAL.IUserDAL SpecialUserDal
		{
			get
			{
				return IDAL.DataAccess.SpecialUserDAL;
			}
		}

		protected IArtifactDAL SpecialArtifactDal
		{
			get
			{
				return IDAL.DataAccess.SpecialArtifactDAL;
			}
		}
		protected IReportDAL SpecialReportDal
		{
			get
			{
				return IDAL.DataAccess.SpecialReportDAL;
			}
		}

		protected IHealthCheckDAL SpecialHealthCheckDal
		{
			get
			{
				return IDAL.DataAccess.SpecialHealthCheckDAL;
			}
		}

		protected IFolderDAL SpecialFolderDal
		{
			get
			{
				return IDAL.DataAccess.SpecialFolderDAL;
			}
		}
		#endregion

		#region Private & Protected Class Methods
		/// <summary>
		/// Resets the host, the ports and the per-digest state. int.Parse throws if the configured
		/// web port is not an integer. In health mode this runs twice, once from the constructor
		/// and once from InitHealthCheckEmailDigest.
		/// </summary>
		private void InitBase()
		{
			RallerexHost = Utils.GetRALLEREXWebAppHost();
			AppServerPort = DBConfig.InternalPort;
			HubProxyPort = DBConfig.DataHubPort;
			WebServerPort = int.Parse(Utils.GetRALLEREXWebAppPort());
			UnsubscribeSections = new Dictionary<string, bool>();
			ExpandProperties = new DigestExpandProperties();
			objectTypeString = "";
			ObjectTypeList = new List<ObjectType>();
			firstSubjectString = string.Empty;
			midSubjectString = string.Empty;
			lastSubjectString = string.Empty;
		}

		/// <summary>
		/// Runs only in daily mode, so the health lists stay null here. In health mode these daily
		/// lists stay null instead, so NotificationsCount and HealthCheckSummaryOfType need the
		/// same mode the object was built with.
		/// </summary>
		private void InitDailyEmailDigest()
		{
			// new them
			ErrorList = new List<DailyDigestError>();
			SharedList = new List<DailyDigestSharedObject>();
			UpdatedList = new List<DailyDigestUpdatedObject>();
			DeletedList = new List<DailyDigestDeletedObject>();
			PublishedList = new List<DailyDigestPublishedObject>();
			MostPopularList = new List<DailyDigestMostPopularObject>();
		}

		public void AddNotification(
			DateTime eventTime,
			string eventType,
			UserEntity sender,
			string data,
			string recipient)
		{
			// An event with no sender is dropped, and its type is not recorded.
			if (sender == null)
			{
				return;
			}

			// data must be a JSON object; JObject.Parse throws otherwise. Missing keys come back
			// as null strings.
			Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(data);
			string objectType = (string)jObject["object_type"];
			string objectName = (string)jObject["object_name"];
			string databaseName = (string)jObject["database_name"];
			string displayName = (string)jObject["display_name"];

			// ignore database type event
			if (objectType != null && objectType == "DATABASE")
			{
				return;
			}
			switch (eventType)
			{
				// For a snapshot failure the object name comes from "snapshot_name" and the
				// operator is a fixed label, not the sender.
				case "SNAPSHOT_ERROR":
					objectType = "SNAPSHOT";
					DailyDigestError dailyDigestError = new DailyDigestError
					{
						DatabaseName = databaseName,
						ObjectName = (string)jObject["snapshot_name"],
						DisplayName = displayName,
						ObjectType = objectType,
						Operate = "refreshing",
						EventTime = eventTime,
						ErrorDetail = (string)jObject["error_message"],
						Operator = "Intelligence Central"
					};
					ErrorList.Add(dailyDigestError);
					break;
				case "VIEW_ERROR":
					objectType = "VIEW";
					DailyDigestError viewEvent = new DailyDigestError
					{
						DatabaseName = databaseName,
						ObjectName = objectName,
						DisplayName = displayName,
						ObjectType = objectType,
						Operate = "querying",
						EventTime = eventTime,
						ErrorDetail = (string)jObject["error_message"],
						Operator = sender.FullName,
					};
					ErrorList.Add(viewEvent);
					break;
				case "AUTOMATION_SCRIPT_ERROR":
					// The artifact must exist, or the event is dropped without recording a type.
					// For artifact types other than TOR_APP and SCRIPT, objectType keeps its JSON
					// value and scriptName stays empty.
					ArtifactEntity artifact = SpecialArtifactDal.GetSingleForAutomation(databaseName, objectName);
					if (artifact == null)
					{
						return;
					}
					string scriptName = string.Empty;
					
					if ("TOR_APP".EqualsIgnoreCase(artifact.Type))
					{
						objectType = "TOR_APP";
						scriptName = artifact.Name;
					}
					else if ("SCRIPT".EqualsIgnoreCase(artifact.Type))
					{
						objectType = "SCRIPT";
						scriptName = (string)jObject["automation_script_name"];

						// A script event without "automation_script_name" falls back to
						// "object_name".
						if (string.IsNullOrEmpty(scriptName))
						{
							scriptName = (string)jObject["object_name"];
						}
					}

					DailyDigestError dailyDigestError1 = new DailyDigestError
					{
						DatabaseName = databaseName,
						ObjectName = scriptName,
						DisplayName = artifact.DisplayName,
						ObjectType = objectType,
						Operate = "TOR_APP".EqualsIgnoreCase(objectType) ? "running" : "executing",
						EventTime = eventTime,
						ErrorDetail = (string)jObject["error_message"],
						Operator = sender.FullName,
					};
					ErrorList.Add(dailyDigestError1);
					break;
				case "OBJECT_SHARED":
					ArtifactEntity sharedObj = SpecialArtifactDal.GetSingleForAutomation(databaseName, objectName);
					if (sharedObj == null)
					{
						return;
					}

					// Folder path of the shared artifact, resolved from its database and key.
					string folder = BLL.Folder.FolderUtils.GetArtifactFolderFullPath(SpecialFolderDal, sharedObj.Database, sharedObj.Key);
			
					string sharedWith = GetSharedWith(sharedObj);
					string description = sharedObj.Description;

					DailyDigestSharedObject shareObject = new DailyDigestSharedObject
					{
						DatabaseName = databaseName,
						SharedBy = sender,
						ObjectType = objectType,
						ObjectName = objectName,
						DisplayName = displayName,
						SharedWith = sharedWith,
						Folder = folder,
						Description = description,
						EventTime = eventTime,
					};


					// A share cancels an earlier unshare. If UpdatedList holds an OBJECT_UNSHARED
					// entry that Equals this share, that entry is removed and the share is not
					// added, so neither event appears.
					DailyDigestUpdatedObject dailyDigestUpdatedObject = this.UpdatedList.Find(delegate(DailyDigestUpdatedObject x)
						{
							return x.EventType == "OBJECT_UNSHARED" && x.Equals(shareObject);
						});

					if (dailyDigestUpdatedObject == null)
					{
						this.SharedList.Add(shareObject);
					}
					else
					{
						this.UpdatedList.Remove(dailyDigestUpdatedObject);
					}

					break;
				case "OBJECT_UNSHARED":
				case "OBJECT_MOVED":
				case "OBJECT_NAME_CHANGED":
				case "OBJECT_CONTENT_CHANGED":
				case "FOLDER_NAME_CHANGED":
				case "FOLDER_MOVED":
				case "SNAPSHOT_REFRESHED":
				case "OBJECT_OWNER_TRANSFERRED":
				{
					// These events keep the whole JSON payload as EventData, so the template can
					// show the details of each change.
					EventData eventData = (EventData)Newtonsoft.Json.JsonConvert.DeserializeObject(data, typeof(EventData));

					DailyDigestUpdatedObject updatedObj = new DailyDigestUpdatedObject
					{
						DatabaseName = databaseName,
						ObjectName = objectName,
						DisplayName = displayName,
						ObjectType = objectType,
						UpdatedBy = sender,
						EventType = eventType,
						Data = eventData,
						EventTime = eventTime,
					};

					// This is the reverse of the share rule: an unshare removes a matching earlier
					// share instead of being listed. Every other event in this group is always
					// appended.
					if (eventType == "OBJECT_UNSHARED")
					{
						DailyDigestSharedObject targetObj =
							SharedList.Find(
								delegate(DailyDigestSharedObject x)
								{
									return x.Equals(updatedObj);
								});
						if (targetObj == null)
						{
							UpdatedList.Add(updatedObj);
						}
						else
						{
							SharedList.Remove(targetObj);
						}
					}
					else
					{
						UpdatedList.Add(updatedObj);	
					}
					break;
				}
				case "OBJECT_DROPPED":

					DailyDigestDeletedObject deletedObj = new DailyDigestDeletedObject
					{
						DatabaseName = databaseName,
						ObjectName = objectName,
						DeletedBy = sender,
						ObjectType = objectType,
						DisplayName = displayName,
						EventTime = eventTime,
					};

					DeletedList.Add(deletedObj);
					break;
			}

			// Records the type even for event types the switch does not handle, using objectType
			// as rewritten by the cases above, such as SNAPSHOT or VIEW.
			AddObjectType(objectType);
		}

		/// <summary>
		/// most popular, downloads and queries and published addtions
		/// </summary>
		/// <param name="daysPreviousNow"></param>
		/// <param name="mostPopularCount"></param>
		public void AddServerActivites(string daysPreviousNow, string mostPopularCount)
		{
			log.Info("start adding server activites for user: " + Recipient.UserName);

			// downloads and queries
			string daysPreviousDate = DateTime.Now.AddDays(Convert.ToDouble(daysPreviousNow, CultureInfo.CurrentCulture)).ToString(CultureInfo.CurrentCulture);
			DownloadsAndQueries = SpecialReportDal.GetAccessHistorySummaryReportDataTotal(new QueryParamsGetAccessHistorySummary() { Start = daysPreviousDate });

			log.Info("Downloads and queries: " + DownloadsAndQueries.ToString());

			// most popular
			List<ObjectAccessHistory> mostPopularList = SpecialReportDal.GetAccessHistoryByObjectReportDataObjectAccessHistoryList(new QueryParamsGetAccessHistoryByObject() { Start = daysPreviousDate, Top = mostPopularCount, CallingHubUsername = "" });
			
			List<DailyDigestMostPopularObject> tmpMostPopularList = new List<DailyDigestMostPopularObject>();
			foreach (var item in mostPopularList)
			{
				log.Info("The most popular 3: "+ item.DatabaseName + "\\" + item.ObjectName);
				DailyDigestMostPopularObject mostPopular = new DailyDigestMostPopularObject
				{
					DatabaseName = item.DatabaseName,
					ObjectName = item.ObjectName,
					DisplayName = item.ObjectName,
					ObjectType = item.Type,
					IsDeleted = item.IsDeleted,
					Count = item.Count
				};
				// Live objects get their artifact's name as display name, their owner as
				// publisher, and their folder with leading slashes trimmed ("/Sales/Q1" becomes
				// "Sales/Q1"). Deleted ones keep the object name and have no publisher or folder.
				if (!item.IsDeleted)
				{
					ArtifactEntity artifact = SpecialArtifactDal.GetSingleForAutomation(item.DatabaseName, item.ObjectName);

					string fullFolder = BLL.Folder.FolderUtils.GetArtifactFolderFullPath(SpecialFolderDal, artifact.Database, artifact.Key);

					artifact.Folder = fullFolder;
					UserEntity owner = SpecialUserDal.GetSingle(artifact.Owner);
					mostPopular.Publisher = owner;
					mostPopular.DisplayName = artifact.Name;
					mostPopular.Folder = artifact.Folder.TrimStart(new char[] { '/' });
				}
				AddObjectType(item.Type);
				tmpMostPopularList.Add(mostPopular);
			}
			// Replaces any earlier most-popular list rather than appending to it.
			MostPopularList = tmpMostPopularList;

			// added published artifact
			NameValueCollection nameValues = new NameValueCollection();
            // The published window is always the last 24 hours, whatever daysPreviousNow is. The
            // format is ISO-8601 with fractional seconds and a UTC offset, and its colons are
            // escaped so they stay literal.
            nameValues.Add("created_after", DateTime.Now.AddDays(-1).ToString(@"yyyy-MM-ddTHH\:mm\:ss.fffffffzzz", CultureInfo.CurrentCulture));
			nameValues.Add("exclude_associated", "true");

			// Newest modification first, which is the order the published section is listed in.
			IOrderedEnumerable<ArtifactEntity> artifactList = from items in SpecialArtifactDal.ListArtifactsSimple(nameValues)
													  orderby items.ModifiedAt descending
													  select items;

			List<DailyDigestPublishedObject> tmpPublishedList = new List<DailyDigestPublishedObject>();
			foreach (var item in artifactList)
			{
				log.Info("Published object: "+item.ToString());
				
				UserEntity publisher = SpecialUserDal.GetSingle(item.Owner);
				DailyDigestPublishedObject published = new DailyDigestPublishedObject
				{
					ObjectName = item.Key,
					ObjectType = item.Type,
					Publisher = publisher,
					Folder = item.Folder,
					DisplayName = item.Name,
					DatabaseName = item.Database,
				};
				AddObjectType(item.Type);
				tmpPublishedList.Add(published);
			}
			PublishedList = tmpPublishedList;

			log.Info("end adding server activites for user: "+Recipient.UserName);
		}

		/// <summary>
		/// wether the object is deleted
		/// </summary>
		public void PopulateIsDeletedProperty()
		{
			// Checks errors, shares and updates only. Deleted, most-popular and published entries
			// keep the IsDeleted value they already had.
			List<DailyDigestBase> list = new List<DailyDigestBase>();
			list.AddRange(this.ErrorList);
			list.AddRange(this.SharedList);
			list.AddRange(this.UpdatedList);

			foreach (DailyDigestBase item in list)
			{
				item.IsDeleted = false;
				// Entries without an object type stay marked as not deleted. The others ask
				// whether the object existed at the event's time.
				if (!string.IsNullOrEmpty(item.ObjectType))
				{
					item.IsDeleted = !SpecialArtifactDal.ObjectExists(item.DatabaseName, item.ObjectName, item.EventTime);
				}
			}
		}

		public string GetObjectTypeSingularName(string type)
		{
			// Case-insensitive match. It returns null when the type is not in ObjectTypeList,
			// which a string concatenation then renders as empty.
			return (from item in ObjectTypeList where item.Type.Equals(type, StringComparison.OrdinalIgnoreCase) select item.SingularName).FirstOrDefault();
		}

		public bool IsSectionUnsubscribe(string section)
		{
			if (string.IsNullOrEmpty(section))
			{
				return false;
			}

			bool bIsSectionUnsubscribe = false;

			// The section name is upper-cased with the current culture. A missing key leaves the
			// default false, so the section counts as subscribed.
			this.UnsubscribeSections.TryGetValue(section.ToUpper(CultureInfo.CurrentCulture), out bIsSectionUnsubscribe);

			return bIsSectionUnsubscribe;
		}

		/// <summary>
		/// filter the hidden object
		/// </summary>
		public void FilterHiddenObject()
		{
			List<string> showableTypes = new List<string>();
			foreach (ObjectType item in ObjectTypeList)
			{
				showableTypes.Add(item.Type);
			}

			// && binds tighter than ||, so an entry is removed if its name starts with "_" or its
			// non-empty type is not in ObjectTypeList. For example, type "VIEW" is dropped when
			// the list lacks VIEW, while an entry with a null type and name "Sales" is kept. The
			// error, most-popular and published lists are not filtered.
			Predicate<DailyDigestBase> match = o => !string.IsNullOrEmpty(o.ObjectName) && o.ObjectName.StartsWith("_") || !string.IsNullOrEmpty(o.ObjectType) && !showableTypes.Contains(o.ObjectType);

			this.SharedList.RemoveAll(match);
			this.UpdatedList.RemoveAll(match);
			this.DeletedList.RemoveAll(match);
		}

		private void AddObjectType(string objectType)
		{
			// Null types are skipped. Duplicates are caught by searching for the quoted form, so
			// adding 'VIEW', 'SCRIPT', 'VIEW' yields "'VIEW','SCRIPT'".
			if (objectType == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(this.objectTypeString))
			{
				this.objectTypeString = "'" + objectType + "'";
			}
			else
			{
				if (!this.objectTypeString.Contains("'" + objectType + "'"))
				{
					this.objectTypeString = this.objectTypeString + ",'" + objectType + "'";
				}
			}
		}

		private static string GetSharedWith(ArtifactEntity artifact)
		{
			// Only "PUBLIC" visibility reads as shared with anyone. Every other value reads as
			// shared with the recipient.
			if (artifact.Visibility == "PUBLIC")
			{
				return "anyone";
			}
			else
			{
				return "you";
			}
		}

		/// <summary>
		/// generate a token for "unsubscribe" function
		/// </summary>
		private string GenerateToken()
		{
			// The token is made from a fixed header, the user name and the current ticks,
			// separated by "###". The ticks make each token differ. The encrypted text is
			// URL-encoded so it can sit in a query string.
			string plainText = "RALLEREX_EMAIL_UNSUBCRIBE_HEADER";
			plainText += "###" + this.Recipient.UserName;
			//for not repeat token
			plainText += "###" + DateTime.Now.Ticks.ToString();
            return HttpUtility.UrlEncode(SimpleAES.SimpleAesEncrypt(plainText));
		}

		/// <summary>
		/// Populate email subject for error alert
		/// </summary>
		private void PopulateSubjectForErrorAlert()
		{
			// Only the first error names the subject, for example "-  Error Alert for View
			// \"Sales\"" when the singular name of VIEW is "View". With no errors, both parts stay
			// empty.
			if (ErrorList.FirstOrDefault() != null)
			{
				firstSubjectString = "-  Error Alert";
				lastSubjectString = this.GetObjectTypeSingularName(ErrorList[0].ObjectType) + " \"" + ErrorList[0].DisplayName + "\"";
			}
		}
		#endregion

		#region public class methods
		/// <summary>
		/// Constructor
		/// </summary>
		public EmailDigest(IntervalDays interval)
		{
			this.InitBase();
			// Health mode gets only the four anomaly lists. Any other interval gets the daily
			// lists.
			if (IntervalDays.Healthy == interval)
			{
				this.InitHealthCheckEmailDigest();
			}
			else
			{
				this.InitDailyEmailDigest();
			}
		}

		/// <summary>
		/// get the notification count
		/// </summary>
		public int NotificationsCount(IntervalDays interval)
		{
			int count = 0;
			// Counts only the lists of the chosen mode. Passing the other mode reads lists that
			// were never created.
			if (IntervalDays.Healthy == interval)
			{
				count += this.HealthCheckCount();
			}
			else
			{
				count += this.DeletedList.Count();
				count += this.ErrorList.Count();
				count += this.MostPopularList.Count();
				count += this.PublishedList.Count();
				count += this.SharedList.Count();
				count += this.UpdatedList.Count();
			}
			return count;
		}

		/// <summary>
		/// Populate email subject
		/// </summary>
		public void PopulateEmailSubject()
		{
			// With no errors and DaysPreviousNow 0, the subject comes out as " for " because both
			// outer parts stay empty. Otherwise it is the email title, "for", and Today's short
			// date.
			if (this.ExpandProperties.DaysPreviousNow == 0)
			{
				PopulateSubjectForErrorAlert();
			}
			else
			{
				firstSubjectString = this.ExpandProperties.EmailTitle;
				lastSubjectString = this.ExpandProperties.Today.ToShortDateString();
			}

			midSubjectString = "for";
			EmailSubject = String.Format("{0} {1} {2}", firstSubjectString, midSubjectString, lastSubjectString);
		}
		#endregion

		#region Health Ckeck
		/// <summary>
		/// Kind 1
		/// </summary>
		[DataMember(Name = "type1_list")]
		public List<HealthCheckError> HealthType1List
		{
			get;
			set;
		}

		/// <summary>
		/// Kind 2
		/// </summary>
		[DataMember(Name = "type2_list")]
		public List<HealthCheckError> HealthType2List
		{
			get;
			set;
		}

		/// <summary>
		/// Kind 3
		/// </summary>
		[DataMember(Name = "type3_list")]
		public List<HealthCheckError> HealthType3List
		{
			get;
			set;
		}

		/// <summary>
		/// Kind 4
		/// </summary>
		[DataMember(Name = "type4_list")]
		public List<HealthCheckError> HealthType4List
		{
			get;
			set;
		}

		private void InitHealthCheckEmailDigest()
		{
			InitBase();
			// new them
			HealthType1List = new List<HealthCheckError>();
			HealthType2List = new List<HealthCheckError>();
			HealthType3List = new List<HealthCheckError>();
			HealthType4List = new List<HealthCheckError>();
		}

		public void AddNotification(HealthCheckError healthError)
		{
			// Scenario types outside TYPE1 to TYPE4 are ignored. The lists exist only in health
			// mode.
			switch (healthError.ScenarioType)
			{
				case ScenarioType.TYPE1:
					this.HealthType1List.Add(healthError);
					break;
				case ScenarioType.TYPE2:
					this.HealthType2List.Add(healthError);
					break;
				case ScenarioType.TYPE3:
					this.HealthType3List.Add(healthError);
					break;
				case ScenarioType.TYPE4:
					this.HealthType4List.Add(healthError);
					break;
				default:
					return;
			}
		}

		public int HealthCheckCount()
		{
			return this.HealthType1List.Count
				 + this.HealthType2List.Count
				 + this.HealthType3List.Count
				 + this.HealthType4List.Count;
		}

		public string HealthCheckSummaryOfType(int type)
		{
			// An unknown type leaves number at 0 and gives "(0 anomalie)". A count of 0 or 1 uses
			// the singular and larger counts the plural, for example 3 gives "(3 anomalies)". An
			// exception, such as reading the lists of a daily-mode digest, is logged and the
			// default is returned.
			string result = "(0 anomalie)";
			try
			{
				int number = 0;
				switch ((ScenarioType)type)
				{
					case ScenarioType.TYPE1:
						number = HealthType1List.Count;
						break;
					case ScenarioType.TYPE2:
						number = HealthType2List.Count;
						break;
					case ScenarioType.TYPE3:
						number = HealthType3List.Count;
						break;
					case ScenarioType.TYPE4:
						number = HealthType4List.Count;
						break;
				}
				if (number == 0 || number == 1)
				{
					result = string.Format("({0} anomalie)", number);
				}
				else
				{
					result = string.Format("({0} anomalies)", number);
				}
			}
			catch (Exception e)
			{
				log.ErrorFormat("Send health check email error:{0}", e.Message);
			}
			return result;
		}
		#endregion

		#region Logger
		/// <summary>
		/// Logger named after the declaring type, shared by every instance.
		/// </summary>
		private static readonly ILog log =
		LogManager.GetLogger(MR.GetCurrentMethod().DeclaringType);
		#endregion
	}
}
