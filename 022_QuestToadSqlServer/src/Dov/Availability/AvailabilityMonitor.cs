using Quest.Toad.Dov;
using Quest.Toad.SqlServer.Trl.Availability;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Dov.Availability
{
    /// <summary>
    /// The Always On overview of the server: its availability groups with their health and the
    /// local replica's role; a double click opens a group.
    /// </summary>
    public class AvailabilityMonitor : BaseGridViewControl
    {
        private AvailabilityGroupListTrl _groups;

        public AvailabilityMonitor()
        {
            CreateTrlCallback = (parent, row) => _groups == null ? null : _groups.GetTrls().Count > 0 ? FindGroup(row) : null;
        }

        private ITrl FindGroup(Quest.FastData.FastRow row)
        {
            string name = row["Name"] as string;
            foreach (ITrl trl in _groups.GetTrls())
                if (trl.Parser.DatabaseObject == name)
                    return trl;
            return null;
        }

        /// <summary>Shows the availability groups of the node's connection.</summary>
        public override ITrl Trl
        {
            get { return base.Trl; }
            set
            {
                _groups = value == null ? null : AvailabilityGroupListTrl.GetTrl(value.Connection);
                base.Trl = _groups ?? value;
            }
        }
    }
}
