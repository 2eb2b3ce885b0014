namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.PL
{
	/// <summary>What an Agent job does after a step (msdb.dbo.sysjobsteps on_success_action / on_fail_action).</summary>
	public enum StepFinishAction
	{
		Success = 1,
		Failure = 2,
		GoToNextStep = 3,
		GoToStepID = 4
	}
}
