namespace Quest.Toad.SqlServer.Doe.Enumerations
{
    /// <summary>When a job schedule fires: once, on a recurrence, when the Agent starts, or when the CPUs are idle.</summary>
    public enum EnumScheduleType
    {
        OneTime,
        Recurring,
        StartAutomatically,
        StartWhenIdle
    }

    /// <summary>The recurrence of a recurring schedule.</summary>
    public enum EnumScheduleFrequencyType
    {
        Daily,
        Weekly,
        Monthly
    }

    /// <summary>Whether a recurring schedule runs once on its days or repeatedly within them.</summary>
    public enum EnumDailyFrequencyType
    {
        Once,
        ManyTimes
    }

    /// <summary>The week of the month of a monthly schedule (msdb freq_relative_interval).</summary>
    public enum EnumWeekNumber
    {
        First = 1,
        Second = 2,
        Third = 4,
        Fourth = 8,
        Last = 16
    }
}
