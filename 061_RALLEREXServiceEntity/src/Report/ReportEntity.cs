/*
 * Data contracts and plain holders for reports on active users and the artifact actions they took,
 * grouped artifact counts, utilization, and access history both summarised and listed per object
 * and per event. Classes marked [DataContract] are the reply shapes, and each [DataMember] name
 * fixes the JSON key. UserGroupEntity, ArtifactsOwnerDetails, ArtifactsAccessTimeSpanEntity and
 * the AccessHistorySummaryDetail*Entity rows carry no serialization attributes. The QueryParams
 * classes hold request filters as raw strings. Paged reports pair a row list with TotalPages, and
 * the reports that have constructors create their collection up front.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALLEREXService.Common;

namespace RALLEREXService.Entity.Report
{
    /// <summary>
    /// One row of the active-users report; LastLogin and Groups are single strings, not a DateTime
    /// or a list.
    /// </summary>
    [DataContract]
    public class ActiveUser
    {
        [DataMember(Name = "username")]
        public string Username { get; set; }

        [DataMember(Name = "published")]
        public int Published { get; set; }

        [DataMember(Name = "consumed")]
        public int Consumed { get; set; }

        [DataMember(Name = "last_login")]
        public string LastLogin { get; set; }

        [DataMember(Name = "groups")]
        public string Groups { get; set; }
    }

    [DataContract]
    public class ActiveUsersReport
    {
        /// <summary>
        /// Starts with an empty list so rows can be appended without a null check; Count and
        /// TotalPages stay 0 until set.
        /// </summary>
        public ActiveUsersReport()
        {
            this.ActiveUsers = new List<ActiveUser>();
        }

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "users")]
        public List<ActiveUser> ActiveUsers { get; set; }
    }

    /// <summary>
    /// One action a user took on an artifact; Action and ActionTime are plain strings with no
    /// parsing here.
    /// </summary>
    [DataContract]
    public class ActiveUserArtifact
    {
        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }

        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }

        [DataMember(Name = "object_type")]
        public string ObjectType { get; set; }

        [DataMember(Name = "folder")]
        public string Folder { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }

        [DataMember(Name = "action_time")]
        public string ActionTime { get; set; }

    }

    [DataContract]
    public class ActiveUserArtifactsReport
    {
        /// <summary>
        /// Starts with an empty list, like ActiveUsersReport, so rows can be added straight away.
        /// </summary>
        public ActiveUserArtifactsReport()
        {
            this.ActiveUserArtifacts = new List<ActiveUserArtifact>();
        }

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "artifacts")]
        public List<ActiveUserArtifact> ActiveUserArtifacts { get; set; }
    }

    /// <summary>
    /// Wraps a single total so it is returned as an object with a "count" key rather than a bare
    /// number; GroupsCount below has the same shape.
    /// </summary>
    [DataContract]
    public class UsersCount
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }
    }

    [DataContract]
    public class GroupsCount
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }
    }

    /// <summary>
    /// Pairs one user with one group, so a user in several groups needs one instance per group.
    /// </summary>
    public class UserGroupEntity
    {
        public string UserName;
        public string GroupName;
    }

    [DataContract]
    public class ArtifactsDetailsReport {
        /// <summary>
        /// Data is keyed by a string, with one ArtifactsPublisherDetails per key, and starts empty.
        /// </summary>
        public ArtifactsDetailsReport() {
            this.Data = new AjaxDictionary<string, ArtifactsPublisherDetails>();
        }

        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "data")]
        public AjaxDictionary<string, ArtifactsPublisherDetails> Data { get; set; }
    }

    /// <summary>
    /// Total is a long, and Details maps string keys to long counts.
    /// </summary>
    [DataContract]
    public class ArtifactsPublisherDetails {
        [DataMember(Name = "total")]
        public long Total { get; set; }

        [DataMember(Name = "fullname")]
        public string FullName { get; set; }

        [DataMember(Name = "details")]
        public AjaxDictionary<string, long> Details { get; set; }
    }

    /// <summary>
    /// One count row of artifacts for an owner and a visibility value, with no data-contract
    /// attributes.
    /// </summary>
    public class ArtifactsOwnerDetails {
        public string Owner;
        public string Visibility;
        public long ObjectCount;
        public string Fullname;
    }

    [DataContract]
    public class ArtifactsSummaryReportData {
        [DataMember(Name = "code")]
        public string Code { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "count")]
        public long Count { get; set; }
    }


    /// <summary>
    /// GroupBy names the grouping, and Data holds one code, name and count row per group; it starts
    /// empty.
    /// </summary>
    [DataContract]
    public class ArtifactsSummaryReport
    {
        public ArtifactsSummaryReport() {
            this.Data = new List<ArtifactsSummaryReportData>();
        }

        [DataMember(Name = "group_by")]
        public string GroupBy { get; set; }

        [DataMember(Name = "data")]
        public List<ArtifactsSummaryReportData> Data { get; set; }
    }

    /// <summary>
    /// Both bounds of a time span are held as strings, not DateTime values.
    /// </summary>
    public class ArtifactsAccessTimeSpanEntity
    {
        public string MaxDate;
        public string MinDate;
    }

    /// <summary>
    /// Quantity for one calendar day; the week, month and year classes below carry the same
    /// quantity under coarser keys.
    /// </summary>
    public class AccessHistorySummaryDetailDayEntity
    {
        public long Year;
        public long Month;
        public long Day;
        public long Quantity;
    }

    public class AccessHistorySummaryDetailWeekEntity
    {
        public long Yearweek;
        public long Quantity;
    }

    public class AccessHistorySummaryDetailMonthEntity
    {
        public long Year;
        public long Month;
        public long Quantity;
    }

    public class AccessHistorySummaryDetailYearEntity
    {
        public long Year;
        public long Quantity;
    }

    /// <summary>
    /// Used and unused artifact counts as longs.
    /// </summary>
    [DataContract]
    public class ArtifactsUtilizationReport
    {
        [DataMember(Name = "used")]
        public long Used { get; set; }

        [DataMember(Name = "unused")]
        public long Unused { get; set; }
    }

    /// <summary>
    /// Total plus a list of long values in Detail and a RealStartDate; nothing here enforces that
    /// Detail sums to Total.
    /// </summary>
    [DataContract]
    public class AccessHistorySummaryReport
    {
        [DataMember(Name = "total")]
        public long Total { get; set; }

        [DataMember(Name = "detail")]
        public List<long> Detail { get; set; }

        [DataMember(Name = "real_start_date")]
        public DateTime RealStartDate { get; set; }
    }

    [DataContract]
    public class AccessHistoryByObjectReport
    {
        [DataMember(Name = "total")]
        public long Total { get; set; }

        [DataMember(Name = "detail")]
        public List<ObjectAccessHistory> Detail { get; set; }
    }

    /// <summary>
    /// One per-object row of the access report, with a long Count and deleted and visible flags.
    /// </summary>
    [DataContract]
    public class ObjectAccessHistory
    {
        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }

        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }

        [DataMember(Name = "object_type")]
        public string Type { get; set; }

        [DataMember(Name = "count")]
        public long Count { get; set; }

        [DataMember(Name = "is_deleted")]
        public bool IsDeleted { get; set; }

        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "is_visible")]
        public bool IsVisible { get; set; }
    }

    /// <summary>
    /// One access event, with the object, the time, the user as both a login and a name, the folder
    /// and the database.
    /// </summary>
    [DataContract]
    public class AccessHistory
    {
        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }

        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }

        [DataMember(Name = "object_type")]
        public string Type { get; set; }

        [DataMember(Name = "is_deleted")]
        public bool IsDeleted { get; set; }

        [DataMember(Name = "access_time")]
        public DateTime AccessTime { get; set; }

        [DataMember(Name = "access_user")]
        public string AccessUser { get; set; }

        [DataMember(Name = "access_user_name")]
        public string AccessUserName { get; set; }

        [DataMember(Name = "folder")]
        public string Folder { get; set; }

        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "is_removed")]
        public bool IsRemoved { get; set; }

        [DataMember(Name = "is_visible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Has no [DataMember], so data-contract serialization leaves it out of the JSON; it exists
        /// only in code.
        /// </summary>
        public int FolderId { get; set; }
    }

    /// <summary>
    /// Paged list of access events, where TotalPages is the page count, not the row count.
    /// </summary>
    [DataContract]
    public class AccessHistoryDetailReport
    {
        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "detail")]
        public List<AccessHistory> Detail { get; set; }
    }

    /// <summary>
    /// Request filters shared by the report queries; every value, including the paging and the time
    /// zone, is kept as the raw string given, so any parsing or range check must happen where it is
    /// used.
    /// </summary>
    public class QueryParamsBase
    {
        public string Start { get; set; }
        public string End { get; set; }
        public string PageNum { get; set; }
        public string PageSize { get; set; }


        public string TimeZone { get; set; }

        public string Exclude_Associated { get; set; }
    }

    /// <summary>
    /// Adds a Top value and the calling user's name to the base filters, both still as strings.
    /// </summary>
    public class QueryParamsGetAccessHistoryByObject : QueryParamsBase
    {
        public string Top { get; set; }
        public string CallingHubUsername { get; set; }
    }
}
