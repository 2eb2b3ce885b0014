// Stand-in for the desktop host's publishing: one object to publish to the hub and its options.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Publishing
{
    public partial class PublishingAction
    {
        public PublishingAction()
        {
            Datasources = new List<PublishingDatasource>();
            UsersCanManage = new List<VisibilityObject>();
        }

        public PublishingAction(Destination destination) : this()
        {
            Destination = destination;
        }

        public Destination Destination { get; set; }
        public IConnection OriginalConnection { get; set; }
        public string DerivedSql { get; set; }
        public string ObjectName { get; set; }
        public string Description { get; set; }
        public FastTable TableToUse { get; set; }
        public FastTable IndexingTable { get; set; }
        public SchedulingType SchedulingType { get; set; }
        public string FileOwner { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int MaxExecutionTime { get; set; }
        public bool OverwriteObject { get; set; }
        public ObjectType ObjectType { get; set; }
        public Visibility ObjectVisibility { get; set; }
        public bool PublicCanManage { get; set; }
        public int? FolderIdentifier { get; set; }
        public List<VisibilityObject> UsersCanManage { get; set; }
        public string DestinationSchema { get; set; }
        public string DefaultSchema { get; set; }
        public string[] Tags { get; set; }
        public DataTable BindVariables { get; set; }
        public List<PublishingDatasource> Datasources { get; set; }
    }
}
