/*
 * Data contracts for directory query results: domain lists, groups, users and group membership.
 * ADGroup and ADUser can copy themselves through Clone. ADUser also defines equality, hashing and
 * ordering, all by ADUserName alone. The list types carry a count, a collection, a status, an auth
 * ticket and a start index. The count is a plain settable value and is not taken from the
 * collection.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.ActiveDirectory
{
    [DataContract]
    public class ADDomainList
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "domains")]
        public List<string> Domains { get; set; }
    }

    [DataContract]
    public class ADGroup : System.ICloneable
    {
        [DataMember(Name = "group_id")]
        public string GroupId { get; set; }

        [DataMember(Name = "group_name")]
        public string GroupName { get; set; }

        [DataMember(Name = "email_address")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Builds a new ADGroup copying all five string properties; strings are immutable, so later
        /// changes to the copy leave the original unchanged.
        /// </summary>
        public object Clone()
        {
            return new ADGroup()
            {
                GroupId = this.GroupId,
                GroupName = this.GroupName,
                Description = this.Description,
                EmailAddress = this.EmailAddress,
                Notes = this.Notes
            };
        }
    }

    [DataContract]
    public class ADGroupList
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "groups")]
        public System.Collections.Generic.ICollection<ADGroup> Groups { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "authticket")]
        public string AuthTicket { get; set; }

        [DataMember(Name = "start_index")]
        public int StartIndex { get; set; }
    }

    [DataContract]
    public class ADGroupMembers
    {
        /// <summary>
        /// These are public fields rather than properties, and DataMember still serializes them
        /// under "members" and "subgroups".
        /// </summary>
        [DataMember(Name = "members")]
        public ADUserList Members;

        [DataMember(Name = "subgroups")]
        public ADGroupList SubGroups;
    }

    [DataContract]
    public class ADUser : System.IComparable<ADUser>, System.ICloneable
    {
        [DataMember(Name = "user_name")]
        public string ADUserName { get; set; }

        [DataMember(Name = "full_name")]
        public string FullName { get; set; }

        [DataMember(Name = "email_address")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "hub_user_name")]
        public string HubUserName { get; set; }

        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Two ADUser objects are equal when their ADUserName strings match by ordinal,
        /// case-sensitive comparison, and the other properties are ignored. For example, "user1"
        /// with two different emails counts as one user, while "User1" and "user1" do not match.
        /// </summary>
        public override bool Equals(object obj)
        {
            ADUser another = obj as ADUser;
            if (another == null)
            {
                return false;
            }

            return ADUserName.Equals(another.ADUserName);
        }

        /// <summary>
        /// Hashes only ADUserName, in line with Equals, so hash sets and dictionary keys collapse
        /// users that share a name.
        /// </summary>
        public override int GetHashCode()
        {
            return ADUserName.GetHashCode();
        }

        /// <summary>
        /// Orders users by ADUserName with string.CompareTo, which compares using the current
        /// culture, so sort order can differ from the ordinal rule Equals uses.
        /// </summary>
        public int CompareTo(ADUser other)
        {
            return this.ADUserName.CompareTo(other.ADUserName);
        }

        /// <summary>
        /// Copies all five properties into a new ADUser; Enabled is read from this instance as
        /// well.
        /// </summary>
        public object Clone()
        {
            return new ADUser()
            {
                ADUserName = this.ADUserName,
                EmailAddress = this.EmailAddress,
                Enabled = Enabled,
                FullName = this.FullName,
                HubUserName = this.HubUserName
            };
        }
    }

    [DataContract]
    public class ADUserList
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "users")]
        public System.Collections.Generic.ICollection<ADUser> Users { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "authticket")]
        public string AuthTicket { get; set; }

        [DataMember(Name = "start_index")]
        public int StartIndex { get; set; }
    }
}
