using System;
using Quest.FastData;

namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>
    /// A pureScale member or cluster caching facility (a row of SYSIBMADM.DB2_MEMBER / DB2_CF):
    /// its id, home and current host and whether it has an alert.
    /// </summary>
    public abstract class MemberBase : IAlertable
    {
        public int Id { get; set; }

        public Host HomeHost { get; set; }

        public string CurrentHost { get; set; }

        public bool? HasAlert { get; set; }

        /// <summary>"MEMBER" or "CF".</summary>
        public abstract string MemberType { get; }

        public abstract string StateString { get; }

        /// <summary>Reads ID, HOME_HOST, CURRENT_HOST and ALERT of the row.</summary>
        public virtual void Assign(IFastRow row)
        {
            Id = Convert.ToInt32(row["ID"]);
            HomeHost = new Host { HostName = Convert.ToString(row["HOME_HOST"]) };
            CurrentHost = Convert.ToString(row["CURRENT_HOST"]);
            string alert = Convert.ToString(row["ALERT"]);
            HasAlert = string.IsNullOrEmpty(alert) ? (bool?)null : string.Equals(alert.Trim(), "YES", StringComparison.OrdinalIgnoreCase);
        }
    }
}
