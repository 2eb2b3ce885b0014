using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.Publishing;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// How an activity publishes the data set it makes to the hub: the object's name, folder,
	/// visibility and the connection it is published over.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DatasetPublishingOptionsClass
	{
		public DatasetPublishingOptionsClass()
		{
			ObjectName = string.Empty;
			Description = string.Empty;
			UsersCanManage = new List<VisibilityObject>();
			PublishingDatasources = new List<PublishingDatasource>();
		}

		public string ObjectName { get; set; }

		public string Description { get; set; }

		/// <summary>The hub connection (connection mediator XML) the data set is published to.</summary>
		public string ConnectOptionsXml { get; set; }

		public string DestinationSchema { get; set; }

		public int? FolderIdentifier { get; set; }

		/// <summary>The indexing table, Base32-encoded.</summary>
		public string IndexingTable { get; set; }

		/// <summary>The kind of object published (an ObjectType value).</summary>
		public int ObjectType { get; set; }

		public Visibility ObjectVisibility { get; set; }

		public bool OverwriteObject { get; set; }

		public bool PublicCanManage { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<VisibilityObject> UsersCanManage { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<PublishingDatasource> PublishingDatasources { get; set; }

		public string[] Tags { get; set; }

		/// <summary>The SQL the published data set is made from.</summary>
		public string WorkingSql { get; set; }

		public override string ToString()
		{
			return ObjectName ?? string.Empty;
		}
	}
}
