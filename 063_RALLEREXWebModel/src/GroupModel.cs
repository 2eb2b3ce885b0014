/*
 * Extends the base group with description, notes, full member records and credentials, and derives
 * display text from Win_Domain and Owner. GroupInfo compares groups on name, derived type, email
 * and domain, while GroupComaprer compares only FullName for use in sets and lookups.
 * ConvertToBaseGroup maps a group back to the base shape member by member, and GroupModel bundles
 * a group list with the AD_GRP, IC_GRP and ALL_GRP flags and a selected name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    public class GroupInfo : BaseGroupInfo, IEquatable<GroupInfo>
    {
        /// <summary>
        /// Cache behind GroupOwner; an empty value means not resolved yet, so the getter computes
        /// it again.
        /// </summary>
        private string _grpOwner = string.Empty;

        [XmlElement("description")]
        [JsonProperty("description")]
        public string Description { get; set; }
        [XmlElement("notes")]
        [JsonProperty("notes")]
        public string Notes { get; set; }
        [XmlElement("members")]
        [JsonProperty("members")]
        public List<UserInfo> Members { get; set; }
        [XmlElement("ad_username")]
        [JsonProperty("ad_username")]
        public string ad_username { get; set; }
        [XmlElement("ad_password")]
        [JsonProperty("ad_password")]
        public string ad_password { get; set; }
        [XmlElement("contain_cur_user")]
        [JsonProperty("contain_cur_user")]
        public bool ContainCurUser { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public string GroupType
        {
            get
            {
                // Any non-null Win_Domain, even an empty string, gives the domain label and icon;
                // only null gives the local ones.
                return this.Win_Domain != null ? "Active Directory group" : "Intelligence Central group";
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string Group_Icon_Path
        {
            get
            {
                return this.Win_Domain != null ? "/Content/Images/active-directory-group.png" : "/Content/Images/Local-Group-Icon.png";
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string GroupOwner
        {
            get
            {
                // A null Owner or "root" resolves to "Administrator"; otherwise the first member
                // whose User_Name equals Owner gives text such as "u1 (Ops)". With no match the
                // cache stays empty and the search reruns on each read, while a found value is
                // kept even if Owner or Members change later.
                if (string.IsNullOrEmpty(this._grpOwner))
                {
                    if (this.Owner == null || this.Owner == ("root"))
                    {
                        this._grpOwner = "Administrator";
                    }
                    else
                    {
                        UserInfo user = this.Members != null ? this.Members.Where(c => c.User_Name == this.Owner).FirstOrDefault() : null;

                        if (user != null)
                        {
                            this._grpOwner = user.User_Name + " (" + user.Full_Name + ")";
                        }
                    }
                }

                return this._grpOwner;
            }
            set
            {
                this._grpOwner = value;
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public TreeStructure SharedObjectData { get; set; }

        public bool Equals(GroupInfo other)
        {
            if ((object)other == null) return false;
            if (Object.ReferenceEquals(this, other)) return true;

            // GroupName must be non-null on this side or a NullReferenceException is thrown; Email
            // and Win_Domain go through static string.Equals, so two nulls match.
            return this.GroupName.Equals(other.GroupName) && this.GroupType.Equals(other.GroupType)
                   && string.Equals(this.Email, other.Email) && string.Equals(this.Win_Domain, other.Win_Domain);
        }

        public override int GetHashCode()
        {
            // Uses a subset of the fields Equals compares, so groups that are equal get equal
            // hashes; a null GroupName throws.
            int result = this.GroupName.GetHashCode() ^ this.GroupType.GetHashCode();
            if (this.Win_Domain != null)
            {
                result = result ^ this.Win_Domain.GetHashCode();
            }
            return result;
        }

        public BaseGroupInfo ConvertToBaseGroup()
        {
            BaseGroupInfo baseGroupInfo = new BaseGroupInfo();
            baseGroupInfo.GroupName = this.GroupName;
            baseGroupInfo.FullName = this.FullName;
            baseGroupInfo.Email = this.Email;
            baseGroupInfo.Win_Domain = this.Win_Domain;
            // With Members null, BaseMembers stays null rather than becoming an empty list; each
            // member is converted through its own ConvertToBaseUser.
            if (this.Members != null)
            {
                baseGroupInfo.BaseMembers = new List<BaseUserInfo>();
                foreach (UserInfo user in this.Members)
                {
                    BaseUserInfo baseUserInfo = user.ConvertToBaseUser();
                    baseGroupInfo.BaseMembers.Add(baseUserInfo);
                }
            }

            return baseGroupInfo;
        }
    }

    public class NestedGroupInfo : GroupInfo
    {
        public List<NestedGroupInfo> SubGroups { get; set; }
    }

    /// <summary>
    /// Equates groups by FullName alone; both arguments must be non-null, and GetHashCode needs a
    /// non-null FullName.
    /// </summary>
    public class GroupComaprer : IEqualityComparer<GroupInfo>
    {
        public bool Equals(GroupInfo x, GroupInfo y)
        {
            return x.FullName == y.FullName;
        }

        public int GetHashCode(GroupInfo obj)
        {
            return obj.FullName.GetHashCode();
        }
    }

    public class GroupModel
    {
        public bool AD_GRP { get; set; }
        public bool IC_GRP { get; set; }
        public bool ALL_GRP { get; set; }
        public String SelectedGroup { get; set; }

        public List<GroupInfo> Groups { get; set; }
    }
}
