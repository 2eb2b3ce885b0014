/*
 * Fills a pureScale member from one result row, on top of what MemberBase.Assign reads, and
 * reports the member's type and state as text.
 */
using System;
using Quest.FastData;

namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>A pureScale member: its state and database partition number.</summary>
    public class Member : MemberBase
    {
        public virtual MemberStateEnum State { get; set; }

        public int DBPartitionNumber { get; set; }

        public override string MemberType
        {
            get { return "MEMBER"; }
        }

        public override string StateString
        {
            // Gives the enum member's name, for example Started, rather than the upper-case STATE
            // text read in Assign.
            get { return State.ToString(); }
        }

        /// <summary>Reads the common columns, STATE (STARTED, STOPPED, RESTARTING, WAITING_FOR_FAILBACK, ERROR) and DBPARTITIONNUM.</summary>
        public override void Assign(IFastRow row)
        {
            base.Assign(row);
            // Convert.ToString turns a null or DBNull STATE into empty text. After trimming and
            // upper-casing, any text outside the five cases gives Unknown.
            switch (Convert.ToString(row["STATE"]).Trim().ToUpperInvariant())
            {
                case "STARTED": State = MemberStateEnum.Started; break;
                case "STOPPED": State = MemberStateEnum.Stopped; break;
                case "RESTARTING": State = MemberStateEnum.Restating; break;
                case "WAITING_FOR_FAILBACK": State = MemberStateEnum.WaintingForFailBack; break;
                case "ERROR": State = MemberStateEnum.Error; break;
                default: State = MemberStateEnum.Unknown; break;
            }
            object partition = row["DBPARTITIONNUM"];
            // A missing or DBNull partition number falls back to Id.
            DBPartitionNumber = partition == null || Convert.IsDBNull(partition) ? Id : Convert.ToInt32(partition);
        }
    }
}
