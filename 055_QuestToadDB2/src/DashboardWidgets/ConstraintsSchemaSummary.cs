namespace Quest.Toad.DB2.DashboardWidgets
{
    /// <summary>A schema's share of constraints that are not enforced, for the non-enforced constraints widget.</summary>
    public class ConstraintsSchemaSummary
    {
        public string SchemaName { get; set; }
        public int NonEnforcedConstraintsCount { get; set; }
        public double NonEnforcedConstraintsPercent { get; set; }
    }
}
