/*
 * Holds a user name, a group name and nullable manage and publish flags for one sharing entry.
 */
namespace RALLEREX.Web.Model
{
    public class SharingDetail
    {
        public string user_name { get; set; }
        public string group_name { get; set; }
        public bool? can_manage { get; set; }
        public bool? can_publish { get; set; }

    }

}
