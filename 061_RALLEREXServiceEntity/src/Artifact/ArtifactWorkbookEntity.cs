/*
 * Request entities for publishing a workbook. PublishWorkbookParams bundles the workbook details,
 * tags, sharing, schedule, run credentials, connection mediators and target folder. WorkbookInfo
 * also derives two values that are not data members and so are not exchanged on the wire: a
 * per-owner database name and a fixed object type. The publish constructor creates every nested
 * member up front, so callers can fill fields directly without creating them first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.Entity.Setting;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class WorkbookInfo
    {
        /// <summary>
        /// Built from Owner on each read; Owner "sales" gives "data_sales", and a null or empty
        /// Owner gives an empty string rather than "data_".
        /// </summary>
        public string DatabaseName
        {
            get
            {
                if (string.IsNullOrEmpty(Owner))
                {
                    return string.Empty;
                }
                return "data_" + Owner;
            }
        }
        [DataMember(Name = "over_write")]
        public bool OverWrite { get; set; }

        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }

        [DataMember(Name = "owner")]
        public string Owner { get; set; }

        [DataMember(Name = "workbook_name")]
        public string WorkbookName { get; set; }
        //For workbook publish//
        [DataMember(Name = "description")]
        public string Description { get; set; }
        //For workbook publish//
        [DataMember(Name = "script_location")]
        public string WorkbookLocation { get; set; }
        //For workbook publish//
        [DataMember(Name = "file_bytes")]
        public string FileBytes { get; set; }
        //For workbook publish//
        [DataMember(Name = "product_name")]
        public string ProductName { get; set; }
        //For workbook publish//
        [DataMember(Name = "product_version")]
        public string ProductVersion { get; set; }
        /// <summary>
        /// Always "WORKBOOK"; it has no setter and no DataMember attribute.
        /// </summary>
        public string ObjectType
        {
            get { return "WORKBOOK"; }
        }
    }

    /// <summary>
    /// Target folder for the workbook. ParentFolderId starts at -1 and IsCreateSubFolder starts at
    /// true through property initializers.
    /// </summary>
    [DataContract]
    public class FolderInfo
    {
        //Will be copied to this workbook allocation, null or empty, copy to no folder root dir.
        [DataMember(Name = "parent_folder_id")]
        public int ParentFolderId { get; set; } = -1;
        //If IsCreateSubFolder is false, folder: Name specifies is invalid.
        [DataMember(Name = "is_create_sub_folder")]
        public bool IsCreateSubFolder { get; set; } = true;
    }

    [DataContract]
    public class PublishWorkbookParams
    {
        [DataMember(Name = "workbook_info")]
        public WorkbookInfo WorkbookInfo { get; set; }
        [DataMember(Name = "tags")]
        public List<string> Tags { get; set; }
        [DataMember(Name = "sharing")]
        public Sharing Sharing { get; set; }
        [DataMember(Name = "schedule_info")]
        public EditArtifactSchedules ScheduleInfo { get; set; }
        [DataMember(Name = "run_details")]
        public ArifactAuthentication RunDetails { get; set; }
        [DataMember(Name = "conn_mediators")]
        public List<ConnectMediator> ConnectionMedidators { get; set; }
        [DataMember(Name = "folder")]
        public FolderInfo FolderInfo { get; set; }
        /// <summary>
        /// Each of the seven members gets an empty instance, so WorkbookInfo, Sharing, Tags and the
        /// rest are non-null on a freshly built object.
        /// </summary>
        public PublishWorkbookParams()
        {
            this.WorkbookInfo = new WorkbookInfo();
            this.ScheduleInfo = new EditArtifactSchedules();
            this.Sharing = new Sharing();
            this.Tags = new List<string>();
            this.RunDetails = new ArifactAuthentication();
            this.ConnectionMedidators = new List<ConnectMediator>();
            this.FolderInfo = new FolderInfo();
        }
    }
}
