/*
 * Folder node serialized by data contract, which nests its children in SubFolders to form a tree.
 * It carries ownership, audit strings, visibility, security and sharing state. The constructor
 * fills in defaults: -1 ids, an empty name, empty lists, visible and unsecured flags, and the
 * "Normal" attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using RALLEREXService.Entity.Artifact;

//CODE/SERVICES/RALLEREXService.Entity/Folder/FolderEntity.cs
namespace RALLEREXService.Entity.Folder
{
	[DataContract]
	public class FolderEntity : FolderNameBase
	{
		[DataMember(Name = "folder_id")]
		public int FolderId { get; set; } = -1;

		public FolderEntity()
		{
			SubFolders = new List<FolderEntity>();
			// Repeats the property initializer. Both FolderId and FolderParent start at -1 until
			// they are set.
			this.FolderId = -1;
			this.FolderName = string.Empty;
			this.FolderParent = -1;
			this.CanManage = false;
			this.IsSecured = false;
			this.IsVisibility = true;
			this.IsManager = false;
			// Lists start empty rather than null, so callers can add members and subfolders
			// straight away.
			this.SharedWith = new List<SharedMember>();
			this.Attribute = "Normal";
		}

		[DataMember(Name = "parent_folder_id")]
		public int FolderParent { get; set; }

		[DataMember(Name = "can_manage")]
		public bool CanManage { get; set; }

		[DataMember(Name = "owner")]
		public string Owner { get; set; }

		[DataMember(Name = "created_at")]
		public string CreatedAt { get; set; }

		[DataMember(Name = "modified_by")]
		public string ModifiedBy { get; set; }

		[DataMember(Name = "modified_at")]
		public string ModifiedAt { get; set; }

		[DataMember(Name = "visibility")]
		public string Visibility { get; set; }

		[DataMember(Name = "is_visibility")]
		public bool IsVisibility { get; set; }

		[DataMember(Name = "is_secured")]
		public bool IsSecured { get; set; }

		[DataMember(Name = "is_manager")]
		public bool IsManager { get; set; }

		[DataMember(Name = "is_publisher")]
		public bool IsPublisher { get; set; }

		[DataMember(Name = "shared_with")]
		public List<SharedMember> SharedWith { get; set; }

		[DataMember(Name = "subfolders")]
		public List<FolderEntity> SubFolders { get; set; }

		/// <summary>
		/// AlreadyUsed and FolderPath are marked IgnoreDataMember, so they stay out of the
		/// serialized form.
		/// </summary>
		[IgnoreDataMember]
		public bool AlreadyUsed { get; set; }

		[DataMember(Name = "readonly")]
		public bool Readonly { get; set; }

		[IgnoreDataMember]
		public string FolderPath { get; set; }

		[DataMember(Name = "attribute")]
		public string Attribute { get; set; }
	}
}
