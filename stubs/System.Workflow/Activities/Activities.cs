// Stand-in for System.Workflow.Activities (WF3, not served): sequence, workflow root and calls to host services.
using System;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace System.Workflow.Activities
{
	/// <summary>Runs its enabled children one after another.</summary>
	public class SequenceActivity : CompositeActivity
	{
		public SequenceActivity() { }
		public SequenceActivity(string name) : base(name) { }

		/// <summary>
		/// This stub has no Cancel override, so the base Cancel closes the sequence at once. WF3's
		/// SequenceActivity first cancels the child that is running and closes only when that child
		/// has closed.
		/// </summary>
		protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			return ExecuteNext(executionContext, -1);
		}

		private ActivityExecutionStatus ExecuteNext(ActivityExecutionContext executionContext, int afterIndex)
		{
			var children = EnabledActivities;
			int next = afterIndex + 1;
			if (next >= children.Count)
				return ActivityExecutionStatus.Closed;
			Activity child = children[next];
			EventHandler<ActivityExecutionStatusChangedEventArgs> onClosed = null;
			onClosed = (s, e) =>
			{
				child.Closed -= onClosed;
				if (ExecuteNext(executionContext, next) == ActivityExecutionStatus.Closed)
					executionContext.CloseActivity();
			};
			child.Closed += onClosed;
			executionContext.ExecuteActivity(child);
			return ActivityExecutionStatus.Executing;
		}
	}

	public class SequentialWorkflowActivity : SequenceActivity
	{
		public SequentialWorkflowActivity() { }
		public SequentialWorkflowActivity(string name) : base(name) { }
	}

	[AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
	public sealed class ExternalDataExchangeAttribute : Attribute
	{
	}

	/// <summary>Calls a method of a host service (a runtime service implementing InterfaceType).</summary>
	[ActivityValidator(typeof(CallExternalMethodActivityValidator))]
	public class CallExternalMethodActivity : Activity
	{
		public CallExternalMethodActivity()
		{
			ParameterBindings = new WorkflowParameterBindingCollection(this);
		}

		public CallExternalMethodActivity(string name) : this()
		{
			Name = name;
		}

		public virtual Type InterfaceType { get; set; }
		public virtual string MethodName { get; set; }
		public WorkflowParameterBindingCollection ParameterBindings { get; private set; }

		public event EventHandler MethodInvoking;

		protected virtual void OnMethodInvoking(EventArgs e) { }
		protected virtual void OnMethodInvoked(EventArgs e) { }

		protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			if (InterfaceType == null || string.IsNullOrEmpty(MethodName))
				throw new InvalidOperationException("InterfaceType and MethodName must be set.");
			object service = executionContext.GetService(InterfaceType);
			if (service == null)
				throw new InvalidOperationException("No service implementing '" + InterfaceType.FullName + "' was added to the runtime.");
			if (MethodInvoking != null)
				MethodInvoking(this, EventArgs.Empty);
			OnMethodInvoking(EventArgs.Empty);
			MethodInfo method = InterfaceType.GetMethod(MethodName);
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				WorkflowParameterBinding binding = ParameterBindings.GetItem(parameters[i].Name);
				args[i] = binding != null ? binding.Value : null;
			}
			object result = method.Invoke(service, args);
			for (int i = 0; i < parameters.Length; i++)
			{
				WorkflowParameterBinding binding = ParameterBindings.GetItem(parameters[i].Name);
				if (binding != null && parameters[i].ParameterType.IsByRef)
					binding.Value = args[i];
			}
			if (method.ReturnType != typeof(void))
			{
				WorkflowParameterBinding ret = ParameterBindings.GetItem("(ReturnValue)");
				if (ret == null)
					ParameterBindings.Add(ret = new WorkflowParameterBinding("(ReturnValue)"));
				ret.Value = result;
			}
			OnMethodInvoked(EventArgs.Empty);
			return ActivityExecutionStatus.Closed;
		}
	}

	/// <summary>Checks that the called interface is a data-exchange interface and that the method exists.</summary>
	public class CallExternalMethodActivityValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			ValidationErrorCollection errors = base.Validate(manager, obj);
			CallExternalMethodActivity activity = obj as CallExternalMethodActivity;
			if (activity == null)
				throw new ArgumentException("The object is not a CallExternalMethodActivity.", "obj");
			if (activity.InterfaceType == null)
			{
				errors.Add(new ValidationError("Property 'InterfaceType' is not set.", 0x116, false, "InterfaceType"));
				return errors;
			}
			if (!activity.InterfaceType.IsInterface)
				errors.Add(new ValidationError("'" + activity.InterfaceType.FullName + "' is not an interface.", 0x11A, false, "InterfaceType"));
			else if (activity.InterfaceType.GetCustomAttributes(typeof(ExternalDataExchangeAttribute), false).Length == 0)
				errors.Add(new ValidationError("Interface '" + activity.InterfaceType.FullName + "' is not marked ExternalDataExchange.", 0x11B, false, "InterfaceType"));
			if (string.IsNullOrEmpty(activity.MethodName))
				errors.Add(new ValidationError("Property 'MethodName' is not set.", 0x116, false, "MethodName"));
			else if (activity.InterfaceType.GetMethod(activity.MethodName) == null)
				errors.Add(new ValidationError("Method '" + activity.MethodName + "' does not exist on '" + activity.InterfaceType.FullName + "'.", 0x11C, false, "MethodName"));
			return errors;
		}
	}
}
