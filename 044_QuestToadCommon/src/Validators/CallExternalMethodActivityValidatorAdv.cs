using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Compiler;

namespace Quest.Toad.Common.Validators
{
	/// <summary>
	/// Validation of CallExternalMethodAdvActivity: the called interface and method must be set and exist,
	/// but the interface need not be marked ExternalDataExchange, so any service interface of the host can be called.
	/// </summary>
	public class CallExternalMethodActivityValidatorAdv : ActivityValidator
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
				errors.Add(new ValidationError(string.Format("'{0}' is not an interface.", activity.InterfaceType.FullName), 0x11A, false, "InterfaceType"));
			if (string.IsNullOrEmpty(activity.MethodName))
				errors.Add(new ValidationError("Property 'MethodName' is not set.", 0x116, false, "MethodName"));
			else if (activity.InterfaceType.GetMethod(activity.MethodName) == null)
				errors.Add(new ValidationError(string.Format("Method '{0}' does not exist on '{1}'.", activity.MethodName, activity.InterfaceType.FullName), 0x11C, false, "MethodName"));
			return errors;
		}
	}
}
