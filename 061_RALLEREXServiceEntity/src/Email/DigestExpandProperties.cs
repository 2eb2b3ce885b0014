/*
 * Holds settings that shape a personal daily digest email: its title texts, which sections appear,
 * the look-back window, the size of the popular list and whether icon and attachment streams are
 * closed after sending. The constructor fills in working defaults, so a new instance describes a
 * complete one-day digest with all sections shown.
 */
using System;
using System.Runtime.Serialization;
using RALLEREXService.Common;

namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class DigestExpandProperties
    {
        [DataMember(Name = "today")]
        public DateTime Today { get; set; }

        [DataMember(Name = "email_title")]
        public string EmailTitle { get; set; }

        [DataMember(Name = "user_alert_message")]
        public string UserAlertMessage { get; set; }

        [DataMember(Name = "update_title")]
        public string UpdateTitle { get; set; }

        [DataMember(Name = "error_visibility")]
        public bool ErrorVisibility { get; set; }

        [DataMember(Name = "shared_visibility")]
        public bool SharedVisibility { get; set; }

        [DataMember(Name = "updated_visibility")]
        public bool UpdatedVisibility { get; set; }

        [DataMember(Name = "deleted_visibility")]
        public bool DeletedVisibility { get; set; }

        [DataMember(Name = "downloads_visibility")]
        public bool DownloadsVisibility { get; set; }

        [DataMember(Name = "published_visibility")]
        public bool PublishedVisibility { get; set; }

        [DataMember(Name = "days_previous_now")]
        public int DaysPreviousNow { get; set; }

        [DataMember(Name = "most_popular_count")]
        public int MostPopularCount { get; set; }
        // detemine if need close email icons stream after sending email: true
        [DataMember(Name = "close_email_icons_stream")]
        public bool CloseEmailIconsStream {get;set;}

        // detemine if need close email attachments stream after sending email: true
        [DataMember(Name = "close_email_attachs_stream")]
        public bool CloseEmailAttachsStream {get;set;}

        public DigestExpandProperties()
        {
            // Captured once at construction as the local date with the time set to midnight; it
            // does not advance if the object lives past midnight.
            Today = DateTime.Today;
            EmailTitle = "Intelligence Central Personal Daily Digest";
            UpdateTitle = "Your Updates";
            UserAlertMessage = "you have the following updates in the last 24 hours";
            // One day, which matches the "last 24 hours" wording of the default alert message.
            DaysPreviousNow = 1;
            // Three entries in the most-popular list by default.
            MostPopularCount = 3;
            // All six section flags start true, so every section is shown unless a caller turns it
            // off.
            ErrorVisibility = true;
            SharedVisibility = true;
            UpdatedVisibility = true;
            DeletedVisibility = true;
            DownloadsVisibility = true;
            PublishedVisibility = true;
            // Both close flags default to true, matching the defaults in SimpleEmail.
            CloseEmailIconsStream = true;
            CloseEmailAttachsStream = true;
        }
    }
}
