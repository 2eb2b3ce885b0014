namespace Quest.Toad.SqlServer.Trl.Udfs
{
	/// <summary>The kind of a user-defined function (sys.objects type FN, IF, TF, AF).</summary>
	public enum UdfType
	{
		Unknown,
		Scalar,
		Inline,
		Table,
		Aggregate
	}
}
