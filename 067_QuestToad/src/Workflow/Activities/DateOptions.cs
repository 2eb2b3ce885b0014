namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Which files a file-mask transfer takes by their change date.</summary>
	public enum DateOptions
	{
		/// <summary>All matching files.</summary>
		None,
		/// <summary>Changed from a week ago to the end of today.</summary>
		LastWeek,
		/// <summary>Changed from a month ago to the end of today.</summary>
		LastMonth,
		/// <summary>Changed between FromDate and ToDate (whole days).</summary>
		Custom
	}
}
