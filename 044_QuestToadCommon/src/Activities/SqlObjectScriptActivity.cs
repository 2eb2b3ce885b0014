/*
 * Workflow activity that carries a scripting source object as a dependency property and, when
 * executed, raises its ScriptObject event so subscribers can script that object. It always
 * finishes in one step.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

using Quest.Toad.Trl;

namespace Quest.Toad.Common.Activities
{
	/// <summary>
	/// One step of a scripting workflow: holds an object loaded by LoadSqlObjectActivity and hands it to
	/// the ScriptObject handlers when it runs.
	/// </summary>
	public class SqlObjectScriptActivity : Activity
	{
		public static readonly DependencyProperty SqlObjectProperty = DependencyProperty.Register("SqlObject", typeof(ITrlSourceAsynchronous), typeof(SqlObjectScriptActivity));

		[Description("Object to script")]
		[Category("General")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ITrlSourceAsynchronous SqlObject
		{
			get { return (ITrlSourceAsynchronous)base.GetValue(SqlObjectProperty); }
			set { base.SetValue(SqlObjectProperty, value); }
		}

		/// <summary>
		/// Handlers live in the activity's dependency property store, not in a delegate field; add
		/// and remove go through AddHandler and RemoveHandler.
		/// </summary>
		public static DependencyProperty ScriptObjectEvent = DependencyProperty.Register("ScriptObject", typeof(EventHandler), typeof(SqlObjectScriptActivity));

		[Description("ScriptObject")]
		[Category("General")]
		public event EventHandler ScriptObject
		{
			add { base.AddHandler(ScriptObjectEvent, value); }
			remove { base.RemoveHandler(ScriptObjectEvent, value); }
		}

		/// <summary>
		/// Handlers run synchronously before Closed is returned. When SqlObject is null no handler
		/// is called, but the activity still closes rather than faulting.
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			if (SqlObject != null)
			{
				this.RaiseEvent(ScriptObjectEvent, this, EventArgs.Empty);
			}
			return ActivityExecutionStatus.Closed;
		}
	}
}
