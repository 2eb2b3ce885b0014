/*
 * Payload of an update event, holding before and after values for folders, display names, parents
 * and the owner. Its helpers turn these into display text. Folder names lose their leading slashes
 * or read as a placeholder, and the new owner reads as "you" when it is the recipient.
 */
using System;
using System.Runtime.Serialization;

//CODE/SERVICES/RALLEREXService.Entity/Email/EventData.cs
namespace RALLEREXService.Entity.Email
{
	[DataContract]
	public class EventData
	{
		[DataMember(Name = "database_name")]
		public string DatabaseName { get; set; }

		[DataMember(Name = "object_name")]
		public string ObjectName { get; set; }

		[DataMember(Name = "object_type")]
		public string ObjectType { get; set; }

		[DataMember(Name = "display_name")]
		public string DisplayName { get; set; }

		[DataMember(Name = "old_folder")]
		public Folder OldFolder { get; set; }

		[DataMember(Name = "new_folder")]
		public Folder NewFolder { get; set; }

		[DataMember(Name = "old_display_name")]
		public string OldDisplayName { get; set; }

		[DataMember(Name = "new_display_name")]
		public string NewDisplayName { get; set; }

		[DataMember(Name = "force_update")]
		public string ForceUpdate { get; set; }

		[DataMember(Name = "folder_id")]
		public string FolderId { get; set; }

		[DataMember(Name = "folder_path")]
		public string FolderPath { get; set; }

		[DataMember(Name = "old_folder_name")]
		public string OldFolderName { get; set; }

		[DataMember(Name = "new_folder_name")]
		public string NewFolderName { get; set; }

		[DataMember(Name = "folder_name")]
		public string FolderName { get; set; }

		[DataMember(Name = "old_parent")]
		public Folder OldParent { get; set; }

		[DataMember(Name = "new_parent")]
		public Folder NewParent { get; set; }

		[DataMember(Name = "new_object_owner")]
		public string NewObjectOwner { get; set; }

		[DataMember(Name = "owner_full_name")]
		public string OwnerFullName { get; set; }

		/// <summary>
		/// Uses the folder's own ToString text, then strips leading slashes.
		/// </summary>
		public string GetFolderName(Entity.Email.Folder folder)
		{
			if (folder == null)
			{
				return "No folder assigned";
			}
			return folder.ToString().TrimStart('/');
		}

		/// <summary>
		/// Only null gets the placeholder. An empty string comes back empty, unlike the base digest
		/// Folder getter.
		/// </summary>
		public string GetFolderName(string folder)
		{
			if (folder == null)
			{
				return "No folder assigned";
			}
			return folder.TrimStart('/');
		}

		public string GetNewOwnerName(string recipientName)
		{
			// The match against NewObjectOwner is exact and case-sensitive. Otherwise the full
			// name is preferred, and the raw owner value is used when no full name is set. For
			// example, owner "u1" with no full name reads "u1".
			if(this.NewObjectOwner == recipientName)
			{
				return "you";
			}
			else if (string.IsNullOrEmpty(this.OwnerFullName))
			{
				return this.NewObjectOwner;
			}
			else
			{
				return this.OwnerFullName;
			}
		}
	}
}
