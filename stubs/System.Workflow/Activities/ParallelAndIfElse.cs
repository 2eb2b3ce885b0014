// Stand-in for System.Workflow.Activities (WF3, not served): parallel branches and if/else branches.
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
	/// <summary>
	/// Runs all its enabled branches and closes when every branch has closed (WF3 interleaves the
	/// branches on the workflow's one thread; here each branch is scheduled in turn).
	/// </summary>
	public class ParallelActivity : CompositeActivity
	{
		public ParallelActivity() { }
		public ParallelActivity(string name) : base(name) { }

		protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			var branches = EnabledActivities;
			if (branches.Count == 0)
				return ActivityExecutionStatus.Closed;
			int open = branches.Count;
			foreach (Activity branch in branches)
			{
				Activity child = branch;
				EventHandler<ActivityExecutionStatusChangedEventArgs> onClosed = null;
				onClosed = (s, e) =>
				{
					child.Closed -= onClosed;
					if (--open == 0)
						executionContext.CloseActivity();
				};
				child.Closed += onClosed;
				executionContext.ExecuteActivity(child);
			}
			return ActivityExecutionStatus.Executing;
		}
	}

	/// <summary>Runs the first branch whose condition holds (a branch without a condition always does).</summary>
	public class IfElseActivity : CompositeActivity
	{
		public IfElseActivity() { }
		public IfElseActivity(string name) : base(name) { }

		protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			foreach (Activity a in EnabledActivities)
			{
				IfElseBranchActivity branch = a as IfElseBranchActivity;
				if (branch == null || branch.Condition == null || branch.Condition.Evaluate(branch, executionContext))
				{
					Activity child = a;
					EventHandler<ActivityExecutionStatusChangedEventArgs> onClosed = null;
					onClosed = (s, e) =>
					{
						child.Closed -= onClosed;
						executionContext.CloseActivity();
					};
					child.Closed += onClosed;
					executionContext.ExecuteActivity(child);
					return ActivityExecutionStatus.Executing;
				}
			}
			return ActivityExecutionStatus.Closed;
		}
	}

	public class IfElseBranchActivity : SequenceActivity
	{
		public IfElseBranchActivity() { }
		public IfElseBranchActivity(string name) : base(name) { }

		public ActivityCondition Condition { get; set; }
	}
}
